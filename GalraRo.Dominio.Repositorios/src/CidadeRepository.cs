/*
 * Returns the cities of one state, sorted by the name of each city's Item. Spring's CacheResult
 * caches the results for each state code.
 */
using System.Collections.Generic;
using System.Linq;

using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;
using Spring.Caching;

namespace GalraRo.Dominio.Repositorios
{
    public class CidadeRepository : RepositoryBase<Cidade>, GalraRo.Repositorios.Comum.ICidadeRepository
    {
        #region ICidadeRepository Members

        /// <summary>
        /// Lista as cidades a partir do código do estado
        /// </summary>
        /// <param name="codigoEstado">Código do Estado</param>
        /// <returns>Lista de cidades</returns>
        [CacheResult("ListarCidadesPorEstadoCache", "'codigoEstado=' + #codigoEstado")]
        public IList<Cidade> ListarCidadesPorEstado(int codigoEstado)
        {
            // Results are kept in ListarCidadesPorEstadoCache under the key 'codigoEstado=<n>', so
            // a repeated call for the same state returns the cached list without running the
            // query.
            Cidade cidadeAlias = null;
            Item itemAlias = null;

            // The join to Item is needed because the sort key is the Item's Nome, not a column of
            // Cidade.
            return Session.QueryOver(() => cidadeAlias)
                .JoinAlias(() => cidadeAlias.Item, () => itemAlias)
                .Where(() => cidadeAlias.Estado.Codigo == codigoEstado)
                .OrderBy(() => itemAlias.Nome).Asc
                .List();
        }

        #endregion
    }
}
