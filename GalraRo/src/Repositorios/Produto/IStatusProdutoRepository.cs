using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto;

namespace GalraRo.Repositorios.Produto
{
    /// <summary>
    /// Resolved through the container by the name given in ObjectMap; adds nothing to the base
    /// repository.
    /// </summary>
    [ObjectMap("StatusProdutoRepository")]
    public interface IStatusProdutoRepository : IRepositoryBase<StatusProduto>
    {
    }
}
