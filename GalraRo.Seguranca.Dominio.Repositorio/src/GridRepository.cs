/*
 * Looks up one Grid by module and grid name through the NHibernate session inherited from
 * RepositoryBase, and returns null when no row matches.
 */
using GalraRo.Seguranca.Dominio.Entidades;
using GalraRo.Seguranca.Dominio.Repositorios;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Data;

namespace GalraRo.Seguranca.Dominio.Repositorio
{
    public class GridRepository : RepositoryBase<Grid>, IGridRepository
    {
        #region IGridRepository
        
        public Grid Obter(string modulo, string nomeGrid)
        {
            // SingleOrDefault throws if several Grids share the same module and name, so callers
            // rely on that pair being unique.
            return Session.QueryOver<Grid>()
                .Where(g => g.Modulo == modulo && g.Nome == nomeGrid)
                .SingleOrDefault();
        }

        #endregion
    }
}
