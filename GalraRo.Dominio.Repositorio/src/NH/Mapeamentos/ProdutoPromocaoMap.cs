/*
 * Maps ProdutoPromocao, a product's price and discount within a promotion, onto PRODUTOPROMOCAO
 * keyed by OID.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class ProdutoPromocaoMap : FluentNHibernate.Mapping.ClassMap<ProdutoPromocao>
    {
        public ProdutoPromocaoMap()
        {
            this.Table("PRODUTOPROMOCAO");

           this.Id(m => m.Codigo, "OID");
           this.Map(m => m.Preco, "PRECO");
           this.Map(m => m.Desconto, "DESCONTO");

           this.References(m => m.Promocao, "RPROMOCAO").LazyLoad().Fetch.Select();
           // Produto is found through CODIGOEXTERNO1, and both references load lazily with
           // separate selects.
           this.References(m => m.Produto, "CODIGOEXTERNO1").LazyLoad().Fetch.Select();
         }
    }
}
