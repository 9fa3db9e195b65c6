/*
 * Repository for branch configuration that declares no members of its own and relies entirely on
 * what RepositoryBase provides.
 */
using GalraRo.Data;
using GalraRo.Entidades.Empresa;
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Empresa.Repositorios
{
    public class ConfiguracaoFilialRepository : RepositoryBase<ConfiguracaoFilial>, IConfiguracaoFilialRepository, IRepositoryBase<ConfiguracaoFilial>
    {
    }
}
