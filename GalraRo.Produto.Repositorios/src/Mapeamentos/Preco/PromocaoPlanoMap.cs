/*
 * Links a promotion to a payment plan and a document type; OID is assigned by the application, not
 * generated.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Preco
{
    public class PromocaoPlanoMap : ClassMap<PromocaoPlano>
    {
        public PromocaoPlanoMap()
        {
            Table("PROMOCAOPLANO");
            // Saving needs Codigo already set, as nothing generates it.
            Id(m=>m.Codigo, "OID").GeneratedBy.Assigned();
            References(m => m.Promocao, "RPROMOCAO").LazyLoad().Fetch.Select();
            References(m => m.FormaPagamento, "RPLANODEPAGAMENTO").LazyLoad().Fetch.Select();
            References(m => m.TipoDocumento, "RTIPODOC").LazyLoad().Fetch.Select();;
        }
    }
}
