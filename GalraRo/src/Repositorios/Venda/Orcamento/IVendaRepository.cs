using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Venda;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    /// <summary>
    /// Resolved through the container by the name given in ObjectMap; adds nothing to the base
    /// repository.
    /// </summary>
    [ObjectMap("VendaRepository")]
    public interface IVendaRepository : IRepositoryBase<GalraRo.Entidades.Venda.Venda>
    {
    }
}
