/*
 * Adds paging to QueryOver queries. Each Page overload counts the matching rows on a clone of the
 * query, computes the row window for the requested page, applies it to the original query, and
 * wraps the listed rows and the count in a new PageMessage. The second overload differs only in
 * listing rows as T, such as a projected or transformed type, instead of the entity. Both also
 * write the row count back into the PageMessage passed in.
 */
using GalraRo.Data.Pagging;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Spring.Data.NHibernate
{
    /// <summary>
    /// Extension methods to the querying interfaces
    /// </summary>
    public static class QueryOverExtensions
    {
        public static PageMessage<TEntity> Page<TEntity>(this IQueryOver<TEntity, TEntity> query, PageMessage pageMessage,
    Func<QueryOverProjectionBuilder<TEntity>, QueryOverProjectionBuilder<TEntity>> uniqueProjections = null)
        {
            // The count runs on a clone with its orders cleared, so ordering is not sent with the
            // count and the original query keeps its orders for listing.
            IQueryOver<TEntity, TEntity> queryCount = query.Clone();
            queryCount.ClearOrders();

            pageMessage.RowsCount = uniqueProjections != null ? queryCount.SelectList(uniqueProjections).SingleOrDefault<int>() : queryCount.RowCount();

            // Example: ActualPage 3, PageSize 10 and RowsCount 25 give firstResult 20 and
            // maxResults 5; with RowsCount 0 the full PageSize is kept. Take and Skip below change
            // the caller's query itself.
            int firstResult = (pageMessage.ActualPage - 1) * pageMessage.PageSize;
            int maxResults = pageMessage.PageSize;
            if (pageMessage.RowsCount > 0)
                maxResults = ((pageMessage.RowsCount - firstResult) < pageMessage.PageSize ? pageMessage.RowsCount - firstResult : pageMessage.PageSize);

            query.Take(maxResults).Skip(firstResult);

            var lista = query.List();

            return new PageMessage<TEntity>(pageMessage.StartIndex, pageMessage.PageSize, pageMessage.RowsCount, lista, pageMessage.ActualPage);
        }

        public static PageMessage<T> Page<T, TEntity>(this IQueryOver<TEntity, TEntity> query, PageMessage pageMessage,
            Func<QueryOverProjectionBuilder<TEntity>, QueryOverProjectionBuilder<TEntity>> uniqueProjections = null)
        {
            IQueryOver<TEntity, TEntity> queryCount = query.Clone();
            queryCount.ClearOrders();

            pageMessage.RowsCount = uniqueProjections != null ? queryCount.SelectList(uniqueProjections).SingleOrDefault<int>() : queryCount.RowCount();

            int firstResult = (pageMessage.ActualPage - 1) * pageMessage.PageSize;
            int maxResults = pageMessage.PageSize;
            if (pageMessage.RowsCount > 0)
                maxResults = ((pageMessage.RowsCount - firstResult) < pageMessage.PageSize ? pageMessage.RowsCount - firstResult : pageMessage.PageSize);

            query.Take(maxResults).Skip(firstResult);

            IList<T> lista = query.List<T>();

            return new PageMessage<T>(pageMessage.StartIndex, pageMessage.PageSize, pageMessage.RowsCount, lista, pageMessage.ActualPage);
        }
    }
}
