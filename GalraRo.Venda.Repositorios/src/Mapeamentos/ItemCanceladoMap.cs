/*
 * Maps cancelled order items to the ITEMCANCELADO table with observation, quantity, price and
 * product code columns. The order, order item and cancelled order references load lazily, each by
 * its own select.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class ItemCanceladoMap : ClassMap<ItemCancelado>
    {
        public ItemCanceladoMap()
        {
            this.Table("ITEMCANCELADO");
            // The identifier is assigned, so Codigo must be set before saving because NHibernate
            // will not generate it.
            this.Id(m => m.Codigo, "IDENTIFICADOR")
                .GeneratedBy.Assigned();
            this.Map(m => m.Observacao, "OBSERVACAO");
            this.Map(m => m.Quantidade, "QUANTIDADE");
            this.Map(m => m.Preco, "PRECO");
            this.Map(m => m.CodigoProduto, "CODPRO");

            this.References(m => m.Pedido, "NUMPED")
                .LazyLoad()
                .Fetch.Select();
            this.References(m => m.ItemPedido, "RITEMCLI")
                .LazyLoad()
                .Fetch.Select();
            this.References(m => m.PedidoCancelado, "RIDENTIFICADOR")
                .LazyLoad()
                .Fetch.Select();
        }
    }
}
