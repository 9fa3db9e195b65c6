/*
 * Fetches an Item by its CodigoItem text. It returns the first match, or null when no Item has
 * that code.
 */
using System.Linq;

using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorios
{
    public class ItemRepository : RepositoryBase<Item>, IItemRepository
    {
        #region IItemRepository Members

        public Item ObterPorCodigoItem(string codigoItem)
        {
            return
                Session.QueryOver<Item>()
                    .Where(q => q.CodigoItem == codigoItem)
                    .Take(1)
                    .SingleOrDefault();
        }

        #endregion
    }
}
