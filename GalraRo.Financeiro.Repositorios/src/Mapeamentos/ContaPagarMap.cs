/*
 * Maps ContaPagar onto the CONTAAPAGAR_R table. Each property is paired with a legacy column, and
 * the branch, document type and status are linked as lazy references.
 */
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Mapping;
using GalraRo.Entidades;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda;

namespace GalraRo.Financeiro.Repositorios.Mapeamentos
{
    public class ContaPagarMap : ClassMap<ContaPagar>
    {
        public ContaPagarMap()
        {
            Table("CONTAAPAGAR_R");
            Id(m => m.Codigo).Column("OID");
            // NHibernate adds this SQL fragment to the selects it issues for ContaPagar, so the
            // row whose OID is 7 is filtered out of query results.
            Where(@"OID <> 7");

            Map(m => m.CodigoDocumentoOrigem).Column("RDOCDEORIGEM");
            // Numero reads CODIGO while the identifier Codigo reads OID. Callers that confuse the
            // two will look up the wrong value.
            Map(m => m.Numero).Column("CODIGO");
            Map(m => m.Valor).Column("VALORNAMOEDA1");
            Map(m => m.DataPagamento).Column("PAGAMENTO");
            Map(m => m.DataVencimento).Column("VENCIMENTO");
            Map(m => m.ValorPago).Column("CREDITOACUMULADO");


            // REMITENTE holds the Filial key. Each reference is fetched by a separate select the
            // first time it is touched.
            References(m => m.Filial).LazyLoad().Column("REMITENTE").Fetch.Select();
            References(m => m.TipoDocumento).LazyLoad().Column("RTIPO").Fetch.Select();
            References(m => m.Situacao).LazyLoad().Column("RSITUACAO").Fetch.Select();
        }
    }
}
