/*
 * Maps products in a promotion to PRODUTOPROMOCAO, with the application assigning OID before
 * saving.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Preco
{
    public class ProdutoPromocaoMap : ClassMap<ProdutoPromocao>
    {
        public ProdutoPromocaoMap()
        {
            Table("PRODUTOPROMOCAO");
            Id(m=>m.Codigo, "OID").GeneratedBy.Assigned();
            Map(m => m.Preco, "PRECO");
            Map(m => m.Desconto, "DESCONTO");
            Map(m => m.QuantidadeOfertada, "QTDEOFERTADA");
            Map(m => m.QuantidadeVendida, "QTDEVENDIDA");
            Map(m => m.QuantidadeReserva, "QTDERESERVADA");
            // Example: 20 offered, 5 sold, 2 reserved give 13 available; null sold or reserved
            // counts as 0.
            Map(m => m.QuantidadeDisponivel)
                .Formula("QTDEOFERTADA - isnull(QTDEVENDIDA, 0) - isnull(QTDERESERVADA, 0)");


            References(m => m.Promocao, "RPROMOCAO").LazyLoad().Fetch.Select() ;
            // The product is keyed by CODIGOEXTERNO1, which also pairs with AREAVEND to find the
            // area price.
            References(m => m.Produto, "CODIGOEXTERNO1").LazyLoad().Fetch.Select();
            // A missing area row yields null instead of an error.
            References(m => m.AreaVenda).Columns("AREAVEND", "CODIGOEXTERNO1").NotFound.Ignore().LazyLoad().Fetch.Select().Not.Insert().Not.Update(); ;
          
        }
    }
}
