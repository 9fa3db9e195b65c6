/*
 * Maps PedidoCancelado records to PEDIDOCANCELADO. Each record holds commission, financial and
 * fiscal situations with their dates and notes, and has lazy links to the order, reason and
 * seller.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Mapeamentos
{
    public class PedidoCanceladoMap : ClassMap<PedidoCancelado>
    {
        public PedidoCanceladoMap()
        {
            Table("PEDIDOCANCELADO");
            // The identifier is assigned by the application rather than generated.
            Id(m => m.Codigo, "IDENTIFICADOR").GeneratedBy.Assigned();

            Map(m => m.Data, "DATA");
            Map(m => m.CodigoUsuario, "USUARIO");
            Map(m => m.SituacaoComissao, "SITCOMISSAO");
            Map(m => m.SituacaoFinanceira, "SITFINANCEIRA");
            Map(m => m.SituacaoFiscal, "SITFISCAL");

            Map(m => m.ObservacaoFinanceira, "OBSFINANCEIRA");
            Map(m => m.ObservacaoFiscal, "OBSFISCAL");

            Map(m => m.DataSituacaoFinanceira, "DTSITFINANCEIRA");
            Map(m => m.DataSituacaoFiscal, "DTSITFISCAL");
            Map(m => m.DataSituacaoComissao, "DTSITCOMISSAO");

            References(m => m.Pedido, "NUMPED").LazyLoad().Fetch.Select();
            References(m => m.Motivo, "MOTIVO").LazyLoad().Fetch.Select();
            References(m => m.Vendedor, "CODVEND").LazyLoad().Fetch.Select();
            // Cancelled items are keyed by RIDENTIFICADOR and are saved and deleted together with
            // this record. An item dropped from the collection is deleted.
            HasMany(m => m.ItensCancelados).KeyColumn("RIDENTIFICADOR").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
        }
    }
}
