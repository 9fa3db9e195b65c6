/*
 * Finds a Grid by the pair of its Modulo and Nome columns.
 */
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using NHibernate.Criterion;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Seguranca.Repositorios
{
    public class GridRepository : RepositoryBase<Grid>, IGridRepository
    {
        /// <summary>
        /// Both values must match exactly. If more than one row matches, SingleOrDefault throws,
        /// and none gives null.
        /// </summary>
        public Grid Obter(string modulo, string nomeGrid)
        {
            return Session.QueryOver<Grid>()
                .Where(g => g.Modulo == modulo && g.Nome == nomeGrid)
                .SingleOrDefault();
        }
    }
}
