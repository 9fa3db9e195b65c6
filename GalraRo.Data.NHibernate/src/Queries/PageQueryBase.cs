using GalraRo.Data.Pagging;
using NHibernate;

namespace GalraRo.Data.NHibernate.Queries
{
    /// <summary>
    /// A paged query over T: the subclass's Page adds its conditions, order and projections to
    /// Query, whose root is named by Alias, and reads one page of it.
    /// </summary>
    public abstract class PageQueryBase<T> where T : class
    {
        protected PageQueryBase(ISession session)
        {
            this.Session = session;
            this.Query = session.QueryOver(() => this.Alias);
        }

        protected ISession Session { get; }

        /// <summary>
        /// Only names the query's root in the lambdas; never holds a value.
        /// </summary>
        protected T Alias { get; }

        protected IQueryOver<T, T> Query { get; set; }

        public abstract PageMessage<T> Page();

        protected abstract void AddWhere();

        protected abstract void AddOrder();

        protected abstract void AddProjections();
    }
}
