/*
 * Non-generic repository that offers a distinct count and a paged list over any DetachedCriteria,
 * through Spring's HibernateTemplate and the current session.
 */
using NHibernate.Criterion;
using NHibernate.Transform;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Support;
using System.Collections;
using System.Collections.Generic;
using GalraRo.Data;
using GalraRo.Spring;
using GalraRo.Core;

namespace GalraRo.Spring.Data.NHibernate
{
    public class RepositoryBaseNonGeneric : HibernateDaoSupport
    {
        /// <summary>
        /// Counts distinct _codigo values on a clone, so the caller's criteria stays free of the
        /// projection; the boxed result is parsed back to an int, and a null result counts as 0.
        /// </summary>
        public virtual int Count(DetachedCriteria criteria)
        {
            var criteriaContar = ObjectCloner.Clone<DetachedCriteria>(criteria);
            object retorno = HibernateTemplate.Execute(session => criteriaContar.GetExecutableCriteria(session)
                 .SetProjection(Projections.CountDistinct("_codigo"))
                 .UniqueResult<int>());

            int resultado = 0;
            if (retorno != null)
                int.TryParse(retorno.ToString(), out resultado);

            return resultado;
        }

        /// <summary>
        /// Uses the same window as the generic List: page 3 of 10 with 25 rows fetches rows 20 to
        /// 24. DistinctRootEntityResultTransformer then drops repeated root entities from joined
        /// rows.
        /// </summary>
        public virtual IList List(DetachedCriteria criteria, int actualPage, int entitiesPerPage, int entitiesCount)
        {
            int firstResult = (actualPage - 1) * entitiesPerPage;
            if (entitiesCount > 0)
                entitiesPerPage = (entitiesCount - firstResult) < entitiesPerPage ? entitiesCount - firstResult : entitiesPerPage;

            return criteria.GetExecutableCriteria(Session)
                .SetMaxResults(entitiesPerPage)
                .SetFirstResult(firstResult)
                .SetResultTransformer(new DistinctRootEntityResultTransformer())
                .List();
        }
    }
}
