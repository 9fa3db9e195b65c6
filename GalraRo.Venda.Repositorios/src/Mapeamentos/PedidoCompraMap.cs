/*
 * Fluent NHibernate mappings for purchase orders and for the table linking a purchase order to a
 * sales order item. Both keys are assigned by the application, so they must be set before saving.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Compra;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class PedidoCompraMap : ClassMap<PedidoCompra>
    {
        public PedidoCompraMap()
        {
            Table("PEDIDOCOMPRA");

            Id(m => m.Codigo, "NUMPED").GeneratedBy.Assigned();
        }
    }

    /// <summary>A purchase order bought for an item of a sales order (a special order, "encomenda").</summary>
    public class PedidoCompraRelacionadoPedidoVendaMap : ClassMap<PedidoCompraRelacionadoPedidoVenda>
    {
        public PedidoCompraRelacionadoPedidoVendaMap()
        {
            Table("PEDIDOCOMPRAITEMVENDA");

            Id(m => m.Codigo, "ID").GeneratedBy.Assigned();

            // Both references load lazily and, when touched, through a separate select rather than
            // a join.
            References(m => m.Pedido, "NUMPEDCOMPRA").LazyLoad().Fetch.Select();
            References(m => m.ItemPedido, "ITEM").LazyLoad().Fetch.Select();
        }
    }
}
