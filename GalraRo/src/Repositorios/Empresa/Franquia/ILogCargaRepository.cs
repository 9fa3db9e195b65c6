using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Empresa.Franquia;

namespace GalraRo.Repositorios.Empresa.Franquia
{
    /// <summary>
    /// Resolved through the container by the name given in ObjectMap; adds nothing to the base
    /// repository.
    /// </summary>
    [ObjectMap("LogCargaRepository")]
    public interface ILogCargaRepository : IRepositoryBase<LogCarga>
    {
    }
}
