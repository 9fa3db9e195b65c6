/*
 * Maps outgoing invoices for NHibernate onto the NFSAIDACAD table keyed by NUMORD, with two extra
 * values computed by SQL subqueries on each load. Related entities load lazily through separate
 * selects. The four child collections cascade every operation and delete rows removed from them.
 * Two complement tables sharing the NUMORD key are outer-joined into the same query, so their
 * columns read as plain properties of the invoice.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Mapping;
using GalraRo.Comum;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Fiscal;
using GalraRo.Entidades.Fiscal.NotaFiscal.Entrada;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Transporte;
using GalraRo.Entidades.Venda;

namespace GalraRo.Fiscal.Repositorios.NH.Mapeamentos.NotaFiscal.Saida
{
    public class NotaFiscalSaidaMap : ClassMap<NotaFiscalSaida>
    {
        public NotaFiscalSaidaMap()
        {
            this.Table("NFSAIDACAD");
            this.Id(m => m.Codigo, "NUMORD");
            this.Map(m => m.CodigoDocumentoOrigem, "OIDDOCDEORIGEM");
            this.Map(m => m.DataCancelamento, "DTCANCEL").Nullable();
            this.Map(m => m.DataEmissao, "DTEMIS").Nullable();
            // A read-only value computed at load: the latest DTPREVENT among this invoice's
            // HISTENTCAD rows with TIPOHIST '4', or NULL when there is none. NHibernate qualifies
            // the bare NUMORD with the invoice's alias.
            this.Map(m => m.DataEntrega)
                .Formula(@"(SELECT MAX(HE.DTPREVENT) 
                                               FROM HISTENTCAD HE
                                               WHERE HE.NUMORD = NUMORD AND HE.TIPOHIST = '4')");
            this.Map(m => m.Numero, "NUMNOTA");
            this.Map(m => m.Serie, "SERIE");
            this.Map(m => m.NumeroCupom, "NUMNFECF");
            this.Map(m => m.SerieCupom, "NUMECF");
            this.Map(m => m.Atualizada, "ATUALIZ");
            this.Map(m => m.Tipo, "ESPDOC").CustomType<TypeUserType<TipoNotaFiscal>>();
            // Also computed, not stored: the highest TIPOENTR of the ITEMCLICAD items linked
            // through this invoice's ITNFSAICAD rows. When items differ, the largest code wins.
            this.Map(m => m.TipoEntrega)
                .Formula(@"(SELECT MAX(IP.TIPOENTR) 
                                               FROM ITEMCLICAD IP
                                               JOIN ITNFSAICAD INS ON INS.ITEMPEDIDO=IP.ITEM 
                                               WHERE INS.NUMORD = NUMORD)")
                .CustomType<TypeUserType<GalraRo.Comum.TipoEntrega>>();
            this.Map(m => m.ValorDesconto, "DESCONTO");
            this.Map(m => m.ValorFrete, "VALFRETE");
            this.Map(m => m.ValorSeguro, "VALSEGURO");
            this.Map(m => m.ValorTotal, "VALCONTAB");
            // NUMPED is also the Pedido reference's column, so this copy is kept out of INSERT and
            // UPDATE and the column is not written twice.
            this.Map(m => m.NumeroPedido, "NUMPED").Not.Insert().Not.Update();
            
            // Each reference below is loaded by its own SELECT when first accessed.
            this.References(m => m.Cfop, "CFO").LazyLoad().Fetch.Select();
            this.References(m => m.Cliente, "CODCLIE").LazyLoad().Fetch.Select();
            this.References(m => m.Pedido, "NUMPED").LazyLoad().Fetch.Select();
            // Reuses the key NUMORD as the foreign key, linking the entry invoice with the same
            // number. It is write-excluded because NUMORD is already written as the id.
            this.References(m => m.NotaFiscalEntrada, "NUMORD").Not.Insert().Not.Update().LazyLoad().Fetch.Select();
            this.References(m => m.Venda, "NORDVEN").LazyLoad().Fetch.Select();
            // FILIAL is matched against Filial.Codigo rather than Filial's id; TPO likewise
            // matches TipoOperacao.HierarquiaNumero.
            this.References(m => m.Filial, "FILIAL").PropertyRef("Codigo").LazyLoad().Fetch.Select();
            this.References(m => m.RoteiroEntrega, "CODROTE").LazyLoad().Fetch.Select();
            this.References(m => m.Transportadora, "CODTRAN").LazyLoad().Fetch.Select();
            this.References(m => m.TransportadoraRedespacho, "CODTRAN2").LazyLoad().Fetch.Select();
            this.References(m => m.TipoOperacao, "TPO").PropertyRef("HierarquiaNumero").LazyLoad().Fetch.Select();

            // Receivables link by RDOCDEORIGEM to CodigoDocumentoOrigem rather than NUMORD, and
            // rows with OID 7 are left out of the collection.
            this.HasMany(m => m.ContasReceber)
                .KeyColumn("RDOCDEORIGEM")
                .PropertyRef("CodigoDocumentoOrigem")
                .Where("OID <> 7")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();
            
            // Removing an element from this collection or the next two deletes its row on flush.
            this.HasMany(m => m.HistoricoExpedicoes)
                .KeyColumn("NUMORD")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            this.HasMany(m => m.Itens)
                .KeyColumn("NUMORD")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            this.HasMany(m => m.Volumes)
                .KeyColumn("NUMORD")
                .LazyLoad()
                .Fetch.Select()
                .Cascade.AllDeleteOrphan();

            // Optional means an outer join: the invoice loads even without a COMPLNFFAT row, and
            // NHibernate writes no row when every joined property is null.
            this.Join("COMPLNFFAT", j =>
            {
                j.Fetch.Join().Optional();
                j.KeyColumn("NUMORD");
                j.Map(m => m.BairroEntrega, "BAIRENTR").Nullable();
                j.Map(m => m.CepEntrega, "CEPENTR").Nullable();
                j.Map(m => m.CidadeEntrega, "CIDENTR").Nullable();
                j.Map(m => m.CpfCnpj, "CGC").Nullable();
                j.Map(m => m.DataSaida, "DTSAI").Nullable();
                j.Map(m => m.LogradouroEntrega, "ENDENTR").Nullable();
                j.Map(m => m.NomeCliente, "RAZSOC").Nullable();
                j.Map(m => m.Observacao, "OBSERV").Nullable();
                j.Map(m => m.ObservacaoPedido, "OBSPED").Nullable();
                j.Map(m => m.TipoFrete, "TIPOFRETE").CustomType<TypeUserType<GalraRo.Comum.TipoFrete>>().Nullable();
                j.Map(m => m.UfEntrega, "ESTENTR").Nullable();
            });

            // A second optional complement on the same key, holding the NFe access key and status.
            this.Join("COMPLEMENTONFSAIDA", j =>
            {
                j.Fetch.Join().Optional();
                j.KeyColumn("NUMORD");
                j.Map(m => m.ChaveNFe, "CHAVEDEACESSONFE").Nullable();
                j.Map(m => m.SituacaoNFe, "SITUACAONFE").CustomType<TypeUserType<SituacaoNFe>>();
            });
        }
    }
}
