/*
 * Maps each item of an incoming invoice to table ITNFENTCAD, identified by its parent invoice and
 * item number, with product, branch and returned-invoice references loaded lazily.
 */
using System.Linq;
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;

namespace GalraRo.Fiscal.Repositorios.NH.Mapeamentos.NotaFiscal.Entrada
{
    public class ItemNotaFiscalEntradaMap : ClassMap<ItemNotaFiscalEntrada>
    {
        public ItemNotaFiscalEntradaMap()
        {
            Table("ITNFENTCAD");
            // The NUMORD part of the key is the same column the parent map's Itens collection
            // joins on.
            CompositeId().KeyReference(m => m.NotaFiscal, "NUMORD").KeyProperty(m => m.Codigo, "ITEM");
            Map(m => m.DescontoTotal, "VALDESC");
            Map(m => m.Preco, "PRECO");
            Map(m => m.Quantidade, "QUANT");
            Map(m => m.PrecoTotal, "PRECOTOTAL");
            Map(m => m.UnidadeMedida, "UNIDADE");
            Map(m => m.ValorIPI, "VALORIPI");
            // FILIAL is matched against the branch's Codigo property, not its identifier.
            References(m => m.Filial, "FILIAL").PropertyRef("Codigo").LazyLoad().Fetch.Select();
            References(m => m.Produto, "CODPRO").LazyLoad().Fetch.Select();
            References(m => m.NotaDevolvida, "NumordDev").LazyLoad().Fetch.Select();
            
        }
    }
}
