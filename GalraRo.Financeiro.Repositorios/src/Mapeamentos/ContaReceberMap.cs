/*
 * Maps ContaReceber onto the CONTAARECEBER_R table. It uses the same columns as ContaPagar, and
 * adds a forecast status converted by a custom user type plus lazy links to the due-date type and
 * the receivables bordero.
 */
using System.Data;
using FluentNHibernate.Mapping;
using GalraRo.Comum;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;

namespace GalraRo.Financeiro.Repositorios.Mapeamentos
{
    public class ContaReceberMap : ClassMap<ContaReceber>
    {
        public ContaReceberMap()
        {
            Table("CONTAARECEBER_R");
            Id(m => m.Codigo).Column("OID");
            // This fragment is appended to the SQL NHibernate generates for ContaReceber, so the
            // row with OID 7 is excluded from query results.
            Where(@"OID <> 7");

            Map(m => m.CodigoDocumentoOrigem).Column("RDOCDEORIGEM");
            Map(m => m.Numero).Column("CODIGO");
            Map(m => m.Valor).Column("VALORNAMOEDA1");
            Map(m => m.DataPagamento).Column("PAGAMENTO");
            Map(m => m.DataVencimento).Column("VENCIMENTO");
            Map(m => m.ValorPago).Column("CREDITOACUMULADO");
            // SituacaoPrevisao is not stored with the default mapping. Values pass through
            // TypeUserType<SituacaoPrevisao> in both directions, so that type decides the column
            // format.
            Map(m => m.SituacaoPrevisao).Column("SituacaoPrevisao").CustomType<TypeUserType<SituacaoPrevisao>>();

            References(m => m.Filial).LazyLoad().Column("REMITENTE").Fetch.Select();
            References(m => m.TipoDocumento).LazyLoad().Column("RTIPO").Fetch.Select();
            References(m => m.Situacao).LazyLoad().Column("RSITUACAO").Fetch.Select();
            // Like the other references here, these load lazily with their own select.
            // RBORDEROARECEBER points to a BorderoAReceber row mapped by OID.
            References(m => m.TipoVencimento).LazyLoad().Column("RTIPODEVENCIMENTO").Fetch.Select();
            References(m => m.BorderoAReceber).LazyLoad().Column("RBORDEROARECEBER").Fetch.Select();
        }
    }
}
