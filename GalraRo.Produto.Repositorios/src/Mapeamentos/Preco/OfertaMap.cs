/*
 * Maps price offers in OFERTASEST to Oferta, reaching product, item, sales area, branch prices and
 * payment terms through lazy selects. Available quantity is derived in SQL, and both collections
 * cascade, so saving or deleting an offer also writes their rows.
 */
using FluentNHibernate.Mapping;
using GalraRo.Comum;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Preco
{
    public class OfertaMap : ClassMap<Oferta>
    {
        public OfertaMap()
        {
            Table("OFERTASEST");
            Id(m => m.Codigo, "ID");
            Map(m => m.Descricao, "DESCR");
            Map(m => m.Unidade, "UNIDADE");
            Map(m => m.DataInicial, "DTVALIDINI");
            Map(m => m.DataFinal, "DTVALIDFIN");
            Map(m => m.Preco, "PRECOUNIT");
            Map(m => m.QuantidadeOfertada, "QUANTOFER");
            Map(m => m.QuantidadeVendida, "QUANTVENDIDAOFERTA");
            Map(m => m.QuantidadeReserva, "QUANTRESERVADAOFERTA");
            // Example: 10 offered, 3 sold and a null reserve give 10 - 3 - 0 = 7.
            Map(m => m.QuantidadeDisponivel)
                .Formula("QUANTOFER - isnull(QUANTVENDIDAOFERTA, 0) - isnull(QUANTRESERVADAOFERTA, 0)");
            // ITEM and CODPRO are written through Item and Produto, so these copies only read.
            Map(m => m.CodigoItem, "ITEM").Not.Update().Not.Insert();
            Map(m => m.CodigoProduto, "CODPRO").Not.Insert().Not.Update(); ;

            References(m => m.Produto, "CODPRO").LazyLoad().Fetch.Select();
            // The sales area is keyed by area and product together; a missing row yields null
            // instead of an error. CODPRO is written through Produto, so this reference only reads.
            References(m => m.AreaVenda).Columns("AREAVENDA", "CODPRO").NotFound.Ignore().Not.Insert().Not.Update().LazyLoad().Fetch.Select();
            References(m => m.Item, "ITEM").LazyLoad().Fetch.Select();


            // Joined on CODPRO against CodigoProduto rather than ID, so it holds every branch
            // offer for the product.
            HasMany(m => m.OfertasFiliais)
                .KeyColumn("CODPRO")
                .PropertyRef("CodigoProduto")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            // Uses AGRUPAMENTO rows whose RGRUPO equals CodigoItem and whose RPAPEL matches the
            // offer-condition constant; RITEM identifies each payment form.
            HasManyToMany(m => m.FormasPagamento)
               .Table("AGRUPAMENTO")
               .ParentKeyColumn("RGRUPO")
               .PropertyRef("CodigoItem")
               .ChildKeyColumn("RITEM")
               .Where(string.Format("RPAPEL = {0}", Constantes.PapelCondicaoParaOferta))
               .LazyLoad()
               .Fetch.Select()
               .Cascade.AllDeleteOrphan();
        }
    }
}
