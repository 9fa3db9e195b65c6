/*
 * Generic repository over NHibernate that runs criteria queries, lookups, writes and paging for
 * the entity type T through Spring's HibernateTemplate. Most Get and List overloads forward to one
 * fully parameterised version, passing a null transformer, a null lock map or 0 for no row limit.
 * Paging methods first count rows on a cloned criteria and store that count in the caller's
 * PageMessage, then set first-row and max-row limits on the original criteria before listing it.
 * For equality lookups, CreateAlias turns dotted property paths into chains of criteria aliases.
 */
using NHibernate;
using NHibernate.Transform;
using Spring.Data.Common;
using Spring.Data.NHibernate.Generic;
using Spring.Data.NHibernate.Generic.Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NHibernate.Type;
using NHibernate.Criterion;
using NHibernate.Metadata;
using NHibernate.Util;
using GalraRo.Data;
using GalraRo.Spring;
using GalraRo.Data.Pagging;
using GalraRo.Core;
using GalraRo.Data.NHibernate;

namespace GalraRo.Spring.Data.NHibernate
{
    public class RepositoryBase<T> : HibernateDaoSupport, IRepositoryBase<T>
    {
        /// <summary>
        /// Counts every row of T with a RowCount projection and no restrictions.
        /// </summary>
        public int Count()
        {
            return HibernateTemplate.Execute(session => session.CreateCriteria(typeof(T))
                .SetProjection(Projections.RowCount())
                .UniqueResult<int>());
        }

        /// <summary>
        /// Counts distinct values of the Id property over the rows the criteria matches.
        /// </summary>
        public int Count(DetachedCriteria criteria)
        {
            return Count(criteria, "Id");
        }

        /// <summary>
        /// Uses CountDistinct, so rows that share a field value, such as duplicates produced by
        /// joins, count once.
        /// </summary>
        public int Count(DetachedCriteria criteria, string field)
        {
            return HibernateTemplate.Execute(session => criteria.GetExecutableCriteria(session)
                .SetProjection(Projections.CountDistinct(field))
                .UniqueResult<int>());
        }

        public T Get(object id)
        {
            // Uses the type ObjectFactory returns for T when it is not null, otherwise T itself,
            // and loads the entity by that type.
            Type t = ObjectFactory.GetType<T>() ?? typeof(T);

            return Get(t, id);
        }

        public T Get(Type entityType, object id)
        {
            return HibernateTemplate.Execute(session => (T)session.Get(entityType, id));
        }

        public T Get(DetachedCriteria criteria)
        {
            return Get(criteria, (IResultTransformer)null);
        }

        public T Get(DetachedCriteria criteria, int maxResults)
        {
            return Get(criteria, (IResultTransformer)null, maxResults);
        }

        public T Get(DetachedCriteria criteria, IResultTransformer resultTransformer)
        {
            return Get(criteria, resultTransformer, 0);
        }

        /// <summary>
        /// A maxResults of 0 leaves the row limit unset; any other value caps the rows before
        /// UniqueResult, which expects at most one row.
        /// </summary>
        public T Get(DetachedCriteria criteria, IResultTransformer resultTransformer, int maxResults)
        {
            return HibernateTemplate.Execute<T>(session =>
            {
                var executableCriteria = criteria.GetExecutableCriteria(session);
                if (resultTransformer != null) executableCriteria.SetResultTransformer(resultTransformer);
                if (maxResults != 0) executableCriteria.SetMaxResults(maxResults);
                return executableCriteria.UniqueResult<T>();
            });
        }

        /// <summary>
        /// Unlike the overloads above, returns the unique result as TX, so a projected criteria can
        /// return a scalar or another type.
        /// </summary>
        public TX Get<TX>(DetachedCriteria criteria)
        {
            return HibernateTemplate.Execute(session =>
            {
                var executableCriteria = criteria.GetExecutableCriteria(session);
                return executableCriteria.UniqueResult<TX>();
            });
        }

        /// <summary>
        /// Returns the criteria's single result untyped through Execute&lt;object&gt;.
        /// </summary>
        public object Execute(DetachedCriteria criteria)
        {
            return this.Execute<object>(criteria);
        }

        public TV Execute<TV>(DetachedCriteria criteria)
        {
            return HibernateTemplate.Execute(session => criteria.GetExecutableCriteria(session).UniqueResult<TV>());
        }

        public virtual void Load(T entity, object id)
        {
            HibernateTemplate.Load(entity, id);
        }

        public virtual IList<T> LoadAll()
        {
            return HibernateTemplate.LoadAll<T>();
        }


        public IList<TV> List<TV>(DetachedCriteria criteria)
        {
            return HibernateTemplate.Execute(session => criteria.GetExecutableCriteria(session).List<TV>());
        }

        public IList<T> List(DetachedCriteria criteria)
        {
            return List(criteria, (IResultTransformer)null, null);
        }

        public IList<T> List(DetachedCriteria criteria, Dictionary<string, LockMode> locks)
        {
            return List(criteria, (IResultTransformer)null, locks);
        }

        public IList<T> List(DetachedCriteria criteria, IResultTransformer resultTransformer)
        {
            return List(criteria, resultTransformer, null);
        }

        /// <summary>
        /// Each entry in locks sets the lock mode for the alias named by its key; a null or empty
        /// map leaves locking as the criteria already has it.
        /// </summary>
        public IList<T> List(DetachedCriteria criteria, IResultTransformer resultTransformer, Dictionary<string, LockMode> locks)
        {
            return HibernateTemplate.ExecuteFind(session =>
            {
                var executableCriteria = criteria.GetExecutableCriteria(session);
                if (resultTransformer != null) executableCriteria.SetResultTransformer(resultTransformer);
                if (locks != null && locks.Count > 0)
                {
                    foreach (var kv in locks)
                    {
                        executableCriteria.SetLockMode(kv.Key, kv.Value);
                    }
                }
                return executableCriteria.List<T>();
            });
        }

        public IList<T> List(string property, object key)
        {
            return List<T>(property, key);
        }

        /// <summary>
        /// Builds the criteria on T, not TEntity, adds aliases for dotted paths, then matches the
        /// property against key with an equality restriction; TEntity only sets the type the
        /// results are returned as.
        /// </summary>
        public IList<TEntity> List<TEntity>(string property, object key)
        {
            DetachedCriteria criteria = DetachedCriteria.For<T>();
            CreateAlias(ref property, criteria);
            return List<TEntity>(criteria.Add(Restrictions.Eq(property, key)));
        }

        /// <summary>
        /// Runs on the current Session directly rather than through HibernateTemplate. Example:
        /// actualPage 2, entitiesPerPage 10 and entitiesCount 15 give firstResult 10 and a limit of
        /// 5; with entitiesCount 0 the limit stays 10.
        /// </summary>
        public IList List(DetachedCriteria criteria, int actualPage, int entitiesPerPage, int entitiesCount)
        {
            int firstResult = (actualPage - 1) * entitiesPerPage;
            if (entitiesCount > 0)
                entitiesPerPage = (entitiesCount - firstResult) < entitiesPerPage ? entitiesCount - firstResult : entitiesPerPage;

            return criteria.GetExecutableCriteria(Session)
                .SetMaxResults(entitiesPerPage)
                .SetFirstResult(firstResult)
                .List();
        }

        /// <summary>
        /// Rewrites pathField in place so that every segment except the last is reached through a
        /// numbered alias. Example: a.b.c first creates alias A1 for a, giving A1.b.c, then alias
        /// A2 for A1.b, giving A2.c. Paths with at most one dot are left untouched and add no
        /// alias.
        /// </summary>
        private static void CreateAlias(ref string pathField, DetachedCriteria criteria)
        {

            if (pathField.Count(i => i == '.') <= 1)
                return;

            int cont = 0;

            string aliasOrigem, aliasElemento;
            aliasOrigem = string.Format("A{0}", cont);

            string[] complexProperty = pathField.Split('.');
            for (int i = 0; i < complexProperty.Length - 1; i++)
            {

                aliasElemento = cont > 0 ? string.Format("{0}.{1}", aliasOrigem, complexProperty[i]) : complexProperty[i];
                aliasOrigem = string.Format("A{0}", ++cont);
                criteria.CreateAlias(aliasElemento, aliasOrigem);

                // Only the leading segment text is rewritten; later segments are left as they are.
                pathField = aliasOrigem + pathField.Substring(aliasElemento.Length);

            }
        }

        public void Update(T entity)
        {
            HibernateTemplate.Update(entity);
        }

        public void SaveOrUpdate(T entity)
        {
            HibernateTemplate.SaveOrUpdate(entity);
        }

        public void Flush()
        {
            HibernateTemplate.Flush();
        }

        public void Delete(T entity)
        {
            HibernateTemplate.Delete(entity);
        }

        /// <summary>
        /// Passes the query string to HibernateTemplate.Delete, which deletes the objects that
        /// query returns.
        /// </summary>
        protected void Delete(string query)
        {
            HibernateTemplate.Delete(query);
        }

        /// <summary>
        /// These overloads forward to Page&lt;TEntity&gt; with T as the result type; a null
        /// fieldCount means the distinct count on Id, and a null order means no order is added.
        /// </summary>
        public PageMessage<T> Page(DetachedCriteria criteria, PageMessage pageMessage, Order order)
        {
            return this.Page<T>(criteria, pageMessage, null, order);
        }

        public PageMessage<T> Page(DetachedCriteria criteria, PageMessage pageMessage, string fieldCount)
        {
            return this.Page<T>(criteria, pageMessage, fieldCount, null);
        }

        public PageMessage<T> Page(DetachedCriteria criteria, PageMessage pageMessage, string fieldCount, Order order)
        {
            return this.Page<T>(criteria, pageMessage, fieldCount, order);
        }

        public PageMessage<TEntity> Page<TEntity>(DetachedCriteria criteria, PageMessage pageMessage, string fieldCount)
        {
            return this.Page<TEntity>(criteria, pageMessage, fieldCount, null);
        }

        /// <summary>
        /// Counting runs on a clone, so the count projection stays off the criteria that is then
        /// limited, ordered and listed. Example: ActualPage 2, PageSize 20 and RowsCount 30 give
        /// firstResult 20 and maxResults 10. The order and limits are added to the caller's
        /// criteria and stay on it after the call.
        /// </summary>
        public PageMessage<TEntity> Page<TEntity>(DetachedCriteria criteria, PageMessage pageMessage, string fieldCount, Order order)
        {
            pageMessage.RowsCount = string.IsNullOrEmpty(fieldCount) ? this.Count(ObjectCloner.Clone<DetachedCriteria>(criteria)) : this.Count(ObjectCloner.Clone<DetachedCriteria>(criteria), fieldCount);


            int firstResult = (pageMessage.ActualPage - 1) * pageMessage.PageSize;
            int maxResults = pageMessage.PageSize;
            if (pageMessage.RowsCount > 0)
                maxResults = ((pageMessage.RowsCount - firstResult) < pageMessage.PageSize ? pageMessage.RowsCount - firstResult : pageMessage.PageSize);

            criteria.SetMaxResults(maxResults).SetFirstResult(firstResult);

            if (order != null)
                criteria.AddOrder(order);

            // Lists through List(criteria), so rows come back typed as T before the conversion
            // below.
            var collections = this.List(criteria);

            List<TEntity> result;

            // TransformList is used only when TEntity is neither T nor a direct subclass of T.
            // Otherwise the list is used as is, or its items are cast when it is not a List<TEntity>.
            if (typeof(T) != typeof(TEntity) && typeof(TEntity).BaseType != typeof(T))
                result = collections.TransformList<TEntity>() as List<TEntity>;
            else
                result = collections as List<TEntity> ?? collections.Cast<TEntity>().ToList();

            return new PageMessage<TEntity>(pageMessage.StartIndex, pageMessage.PageSize, pageMessage.RowsCount, result, pageMessage.ActualPage);
        }

        /// <summary>
        /// Runs a native SQL page. Types whose base type is a constructed DomainBaseRepository are
        /// added as entities; any other type gets an alias-to-bean transformer that fills its
        /// properties by column alias.
        /// </summary>
        public PageMessage<TypeTransformer> Page<TypeTransformer>(ISQLQuery sqlQuery, ISQLQuery sqlQueryCount, PageMessage pageMessage)
        {
            Type type = typeof(TypeTransformer);

            if(type.BaseType != null && type.BaseType.IsGenericType && 
                type.BaseType.GetGenericTypeDefinition() != null && type.BaseType.GetGenericTypeDefinition() == typeof(DomainBaseRepository<object, IRepositoryBase<object>>).GetGenericTypeDefinition())
                sqlQuery.AddEntity(type);
            else
                sqlQuery.SetResultTransformer(new AliasToBeanResultTransformer(type));

            // Every public property of the type is declared as a scalar column named after it;
            // enum properties use TypeUserType built for that enum, and other properties use the
            // type NHibernate guesses from the CLR type.
            PropertyInfo[] propertyInfos = type.GetProperties();

            foreach (PropertyInfo property in propertyInfos)
                sqlQuery.AddScalar(property.Name, property.PropertyType.IsEnum ? NHibernateUtil.GuessType(typeof(GalraRo.Data.NHibernate.Mapping.EnumMapper.TypeUserType<>).MakeGenericType(new Type[] { property.PropertyType })) : NHibernateUtil.GuessType(property.PropertyType));

            // Paging uses StartIndex directly, not ActualPage.
            IQuery query = sqlQuery.SetMaxResults(pageMessage.PageSize).SetFirstResult(pageMessage.StartIndex);

            // The count query runs only when RowsCount is 0, so a count the caller has already set
            // is reused across pages.
            if (pageMessage.RowsCount == 0)
                pageMessage.RowsCount = sqlQueryCount.UniqueResult<int>();

            return new PageMessage<TypeTransformer>(pageMessage.StartIndex, pageMessage.PageSize, pageMessage.RowsCount, query.List<TypeTransformer>()
                as List<TypeTransformer>, pageMessage.ActualPage
                );
        }

        /// <summary>
        /// Same count reuse as the SQL overload: Count runs on a clone only while RowsCount is 0,
        /// and the row window comes from StartIndex and PageSize.
        /// </summary>
        public PageMessage<T> Page(DetachedCriteria criteria, PageMessage pageMessage)
        {
            if (pageMessage.RowsCount == 0)
                pageMessage.RowsCount = this.Count(ObjectCloner.Clone<DetachedCriteria>(criteria));

            criteria.SetMaxResults(pageMessage.PageSize)
                    .SetFirstResult(pageMessage.StartIndex);
            return new PageMessage<T>(pageMessage.StartIndex, pageMessage.PageSize, pageMessage.RowsCount, this.List<T>(criteria) as List<T>, pageMessage.ActualPage);
        }
    }
}
