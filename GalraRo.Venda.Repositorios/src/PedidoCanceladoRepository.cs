/*
 * Finds the highest Codigo among cancelled orders by sorting descending and reading one projected
 * value.
 */
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Venda.Repositorios
{
    public class PedidoCanceladoRepository : RepositoryBase<PedidoCancelado>, IPedidoCanceladoRepository
    {
        public int ObterUltimoID()
        {
            PedidoCancelado pedidoCanceladoAlias = null;
            var query =
                Session.QueryOver(() => pedidoCanceladoAlias)
                       .OrderBy(() => pedidoCanceladoAlias.Codigo).Desc
                       .Select(Projections.Property(() => pedidoCanceladoAlias.Codigo))
                       .Take(1);

            // An empty table gives 0, the int default, instead of an exception.
            return query.SingleOrDefault<int>();
        }
    }
}
