/*
 * Persists ConfiguracaoFilial entities through the shared NHibernate repository base and adds
 * nothing of its own.
 */
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.NH
{
    public class ConfiguracaoFilialRepository : GalraRo.Spring.Data.NHibernate.RepositoryBase<Entidades.ConfiguracaoFilial>, IConfiguracaoFilialRepository
    {
     
    }
}
