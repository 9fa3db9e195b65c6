/*
 * Reads the purchase-order code linked to a sales-order item using an NHibernate QueryOver on the
 * link entity.
 */
using GalraRo.Entidades.Compra;
using GalraRo.Repositorios.Compra;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Venda.Repositorios
{
    public class PedidoCompraRepository : RepositoryBase<PedidoCompra>, IPedidoCompraRepository
    {
        /// <summary>
        /// Take(1) keeps SingleOrDefault from throwing when an item has several links.
        /// </summary>
        public int ObterNumeroPedidoCompraPorItem(int codigoItem)
        {
            // Never assigned; the lambdas use it only to name properties.
            PedidoCompraRelacionadoPedidoVenda relacionadoAlias = null;

            // The purchase order tied to the sales order's item, or 0 when it has none.
            return Session.QueryOver(() => relacionadoAlias)
                .Where(() => relacionadoAlias.ItemPedido.Codigo == codigoItem)
                .Select(Projections.Property(() => relacionadoAlias.Pedido.Codigo))
                .Take(1)
                .SingleOrDefault<int>();
        }
    }
}
