/*
 * Maps product prices per sales area in AREAPRECAD, keyed by sales area code and product together.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Preco
{
    public class ProdutoAreaVendaMap : ClassMap<ProdutoAreaVenda>
    {
        public ProdutoAreaVendaMap()
        {
            Table("AREAPRECAD");
          
            CompositeId()
               .KeyProperty(m => m.Codigo, "AREAVEND" )
               .KeyReference(m => m.Produto, new[] { "CODPRO" });
           

            Map(m => m.Descricao, "DESCR");
            Map(m => m.PrecoVenda, "PRECOVEN");
            Map(m => m.PrecoMinimo, "PRECOMINIMO");

            // AREAVEND is written as part of the key, so this reference only reads it.
            References(m => m.AreaVenda, "AREAVEND").Not.Insert().Not.Update().LazyLoad().Fetch.Select();
        }
    }
}
