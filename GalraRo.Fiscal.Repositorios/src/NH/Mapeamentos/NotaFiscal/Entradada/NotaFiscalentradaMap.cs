/*
 * Maps an incoming invoice to NFENTRACAD, adding columns from two optional side tables that share
 * its NUMORD key. Payable and receivable entries attach through CodigoDocumentoOrigem, and items
 * attach through NUMORD. Items, payables and receivables are all cascaded, so saving or deleting
 * the invoice carries through to them.
 */
using System;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Entidades.Fiscal;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Financeiro;

namespace GalraRo.Fiscal.Repositorios.NH.Mapeamentos.NotaFiscal.Entradada
{
    public class NotaFiscalentradaMap : ClassMap<NotaFiscalEntrada>
    {
        public NotaFiscalentradaMap()
        {
            this.Table("NFENTRACAD");

            Id(m => m.Codigo, "NUMORD");

            Map(m => m.Confirmada, "ATUALIZ");
            Map(m => m.CodigoDocumentoOrigem, "OIDDOCDEORIGEM");
            Map(m => m.DataCancelamento, "DTCANCEL").Nullable();
            Map(m => m.DataEmissao, "DTEMIS").Nullable();
            Map(m => m.DataChegada, "DTCHEG").Nullable();
            Map(m => m.Numero, "NUMNOTA");
            Map(m => m.Serie, "SERIE");
            Map(m => m.Tipo, "ESPDOC").CustomType<TypeUserType<TipoNotaFiscal>>();
            Map(m => m.ValorDesconto, "DESCONTO");
            Map(m => m.ValorFrete, "VALFRETE");
            Map(m => m.ValorTotal, "VALCONTAB");
            Map(m => m.ValorDespesaInclusa, "DESPINCL");
            Map(m => m.SituacaoDevolucao, "SITUACAODEVOLUCAO").CustomType<TypeUserType<SituacaoDevolucao>>();

            References(m => m.Cfop, "CFO").LazyLoad().Fetch.Select();
            References(m => m.Fornecedor, "CODFOR").LazyLoad().Fetch.Select();
            // Cliente reads the same CODFOR column as Fornecedor, so it is read-only to avoid
            // writing the column twice. If no matching client row exists, it stays null instead of
            // failing. It is fetched eagerly by join.
            References(m => m.Cliente, "CODFOR").NotFound.Ignore().Not.Insert().Not.Update().Fetch.Join();
            References(m => m.Filial, "FILIAL").PropertyRef("Codigo").LazyLoad().Fetch.Select();
            References(m => m.TipoOperacao, "TPO").PropertyRef("HierarquiaNumero").LazyLoad().Fetch.Select();
            // RDOCDEORIGEM is compared with CodigoDocumentoOrigem rather than the NUMORD id. Rows
            // with OID 7 are filtered out. Entries removed from the collection are deleted.
            HasMany(m => m.ContasPagar)
                .KeyColumn("RDOCDEORIGEM")
                .PropertyRef("CodigoDocumentoOrigem")
            .Where("OID <> 7").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            HasMany(m => m.ContasReceber)
                .KeyColumn("RDOCDEORIGEM")
                .PropertyRef("CodigoDocumentoOrigem")
            .Where("OID <> 7").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            // Item rows whose NUMORD equals this invoice's Codigo.
            HasMany(m => m.Itens).KeyColumn("NUMORD").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            
            Join("COMPLNFFAT", j =>
            {
                // Optional makes the load an outer join, so invoices without a COMPLNFFAT row
                // still load.
                j.Fetch.Join().Optional();
                j.KeyColumn("NUMORD");
                j.Map(m => m.Observacao, "OBSERV").Nullable();
                j.Map(m => m.TipoFrete, "TIPOFRETE").CustomType<TypeUserType<TipoFrete>>().Nullable();
            });
            Join("COMPLEMENTONFENTRA", j =>
            {
                j.Fetch.Join().Optional();
                j.KeyColumn("NUMORD");
                j.Map(m => m.ChaveNFe, "CHAVEDEACESSONFE").Nullable();
                j.Map(m => m.SituacaoNFe, "SITUACAONFE").CustomType<TypeUserType<SituacaoNFe>>();
                j.Map(m => m.ObservacaoNFEntrada, "OBSERVACAO").Nullable();
                
             });
        }
    }
}
