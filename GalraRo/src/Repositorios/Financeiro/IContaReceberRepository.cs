using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Financeiro;

namespace GalraRo.Repositorios.Financeiro
{
    /// <summary>
    /// Resolved through the container by the name given in ObjectMap; adds nothing to the base
    /// repository.
    /// </summary>
    [ObjectMap("ContaReceberRepository")]
    public interface IContaReceberRepository : IRepositoryBase<ContaReceber>
    {
    }
}
