using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Empresa;

namespace GalraRo.Repositorios.Empresa
{
    /// <summary>
    /// Resolved through the container by the name given in ObjectMap; adds nothing to the base
    /// repository.
    /// </summary>
    [ObjectMap("EmpresaRepository")]
    public interface IEmpresaRepository : IRepositoryBase<GalraRo.Entidades.Empresa.Empresa>
    {
    }
}
