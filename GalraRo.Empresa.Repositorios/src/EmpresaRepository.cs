/*
 * Repository for company entities that adds nothing to RepositoryBase.
 */
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Empresa.Repositorios
{
    public class EmpresaRepository : RepositoryBase<GalraRo.Entidades.Empresa.Empresa>, IEmpresaRepository
    {
    }
}
