/*
 * Maps ItemFaturado entities onto the ItemFaturado table. Every reference is a lazy proxy that is
 * loaded by its own select when first touched.
 */
using FluentNHibernate.Mapping;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Entidades.Venda.Faturamento;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class ItemFaturadoMap : ClassMap<ItemFaturado>
    {
        public ItemFaturadoMap()
        {
            Table("ItemFaturado");

            Id(m => m.Codigo, "ID");

            Map(m => m.NumeroLista, "NUMEROLISTA");
            Map(m => m.DataCancelamento, "CANCELADO");

            References(m => m.ItemPedido, "ITEM").LazyLoad().Fetch.Select();
            References(m => m.Pedido, "PEDIDO").LazyLoad().Fetch.Select();
            // Uses the PEDIDO column that the Pedido reference already writes, but joins on the
            // target's NumeroPedido instead of its key. It is read-only, so the column is never
            // written twice.
            References(m => m.NotaFiscalSaida, "PEDIDO").PropertyRef("NumeroPedido").LazyLoad().Not.Update().Not.Insert().Fetch.Select();
         

            References(m => m.Filial, "FILIAL").PropertyRef(m=>m.Codigo).LazyLoad().Fetch.Select();
        }
    }
}
