using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;

namespace GalraRo.Repositorios.Comum
{
    /// <summary>
    /// Resolved through the container by the name given in ObjectMap; adds nothing to the base
    /// repository.
    /// </summary>
    [ObjectMap("PaisRepository")]
    public interface IPaisRepository : IRepositoryBase<Pais>
    {
    }
}
