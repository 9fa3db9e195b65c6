/*
 * Maps transport bill items, each holding its bill number, list number and freight value, with
 * lazy links to the order and the billed item.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Transporte;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Venda.Faturamento;

namespace GalraRo.Transporte.Repositorios.NH.Mapeamentos
{
    public class ItemConhecimentoTransporteMap : ClassMap<ItemConhecimentoTransporte>
    {
        public ItemConhecimentoTransporteMap()
        {
            Table("ItemConhecimentoTransporte");
            Id(m => m.Codigo, "ID");
            Map(m => m.NumeroConhecimento, "NUMEROCONHECIMENTO");
            Map(m => m.NumeroLista, "NUMEROLISTA");
            Map(m => m.ValorFrete, "VALORFRETE");

            References(m => m.Pedido, "NUMPED").LazyLoad().Fetch.Select();
            // RITEM is matched against ItemFaturado's ItemPedido property, not against its primary
            // key.
            References(m => m.ItemFaturado, "RITEM").PropertyRef("ItemPedido").LazyLoad().Fetch.Select();
        }
    }
}
