/*
 * Finds the highest Codigo among ItemCancelado records by running an NHibernate QueryOver on the
 * repository's Session that reads only that one column.
 */
using System.Linq;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Venda.Repositorios
{
    public class ItemCanceladoRepository : RepositoryBase<ItemCancelado>, IItemCanceladoRepository
    {
        public int ObterUltimoID()
        {
            ItemCancelado itemCanceladoAlias = null;

            // Sorting by Codigo in descending order and taking one row gives the maximum, so codes
            // 3, 9 and 5 return 9; with no rows, SingleOrDefault<int> returns 0.
            return Session.QueryOver(() => itemCanceladoAlias)
                .OrderBy(() => itemCanceladoAlias.Codigo).Desc
                .Select(Projections.Property(() => itemCanceladoAlias.Codigo))
                .Take(1)
                .SingleOrDefault<int>();
        }
    }
}
