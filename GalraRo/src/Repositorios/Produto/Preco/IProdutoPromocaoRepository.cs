using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Repositorios.Produto.Preco
{
    /// <summary>
    /// Resolved through the container by the name given in ObjectMap; adds nothing to the base
    /// repository.
    /// </summary>
    [ObjectMap("ProdutoPromocaoRepository")]
    public interface IProdutoPromocaoRepository : IRepositoryBase<ProdutoPromocao>
    {
    }
}
