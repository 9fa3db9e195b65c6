/*
 * Applies edits to an Orcamento's payment plan and to single items (pickup branch, transfer
 * branch, billing type, product description) by forwarding each edit to an internal counterpart
 * inside an InvokeContext opened over the Orcamento. Each item method first reads the internal
 * item from oItens by the item's Index, then calls a setter on that item or on its oProduto. The
 * branch and billing methods then recalculate totals through AtualizarTotaisOrcamento, while the
 * description methods do not. Every method ends, still inside its context, by raising any pending
 * user message typed by a contract and then any errors.
 */
using System;
using System.Linq;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Dominio;
using GalraRo.Orcamento.Comum.Enum;
using System.Dynamic;
using GalraRo.Core;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    using Orcamento = GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento;

    public partial class OrcamentoRules : IOrcamentoRules
    {
        [RegraFenix]
        public void RemoverPlanoPagamento(Orcamento orcamento)
        {
            using (InvokeContext c = new InvokeContext(orcamento))
            {
                // The second lambda selects the internal object,
                // oParcelamento.oControlePlanodePagamento, on which the first lambda's
                // LimparPropriedades runs; no totals recalculation follows the clearing.
                c.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oControlePlanodePagamento);
                        
                // User messages are checked before errors, and both checks sit inside the using
                // block so they run before the context is disposed.
                c.ThrowUserMessageIfExists<RemoverPlanoPagamentoContract>(orcamento);
                c.ThrowErrorsIfExists();
            }
        }

        [RegraFenix]
        [RegraFenixSignal(PropagarAlteracoes = true)]
        public void DefinirFilialRetiradaItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoFilialRetirada)
        {
            using (InvokeContext e = new InvokeContext(orcamento))
            {
                dynamic itemOrcamentoInternal = new object();

                // The internal item is found by position through itemOrcamento.Index, so that
                // index must match the item's place in oItens.
                itemOrcamentoInternal = e.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                e.Call(i => i.DefinirFilialRetirada(codigoFilialRetirada), i => itemOrcamentoInternal);

                if (string.IsNullOrEmpty(codigoFilialRetirada))
                {
                    // An empty or null pickup branch falls back to direct billing; this nested rule
                    // runs its own context and recalculates totals before this method recalculates
                    // them again.
                    DefinirTipoFaturamentoItemOrcamento(orcamento, itemOrcamento, TiposFaturamentoItemOrcamento.DiretoCliente);
                }

                // Totals are recomputed after the branch change and after any billing fallback, so
                // the ItensTotaisOrcamentoContract message below reflects both.
                this.AtualizarTotaisOrcamento(orcamento);

                e.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }
        
        [RegraFenix]
        [RegraFenixSignal(PropagarAlteracoes = true)]
        public void DefinirFilialTransferenciaItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoFilialTransferencia)
        {
            using (InvokeContext e = new InvokeContext(orcamento))
            {
                dynamic itemOrcamentoInternal = new object();

                itemOrcamentoInternal = e.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                // Unlike the pickup branch, an empty or null transfer branch triggers no
                // billing-type fallback; the value is passed through as given.
                e.Call(i => i.DefinirFilialTransferencia(codigoFilialTransferencia), i => itemOrcamentoInternal);

                this.AtualizarTotaisOrcamento(orcamento);
                
                e.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }

        [RegraFenix]
        [RegraFenixSignal(PropagarAlteracoes = true)]
        public void DefinirTipoFaturamentoItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, Nullable<TiposFaturamentoItemOrcamento> tipoFaturamento)
        {
            using (InvokeContext e = new InvokeContext(orcamento))
            {
                dynamic itemOrcamentoInternal = new object();

                itemOrcamentoInternal = e.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                // A null tipoFaturamento is sent as 1; otherwise the enum value is converted with
                // ToInt32.
                e.Call(i => i.DefinirTipoFaturamento(tipoFaturamento.HasValue ? tipoFaturamento.Value.ToInt32() : 1), i => itemOrcamentoInternal);

                AtualizarTotaisOrcamento(orcamento);

                e.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }

        [RegraFenix]
        public void DefinirDescricaoProdutoForaEstoqueItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao)
        {
            using (InvokeContext e = new InvokeContext(orcamento))
            {
                dynamic itemOrcamentoInterno = new object();

                itemOrcamentoInterno = e.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                // The description goes to DefinirNovaDescricao on the internal item's oProduto,
                // and the passed ItemOrcamento is not updated here.
                e.Call(i => i.DefinirNovaDescricao(descricao), i => itemOrcamentoInterno.oProduto);

                // No totals are recalculated for a description change, but messages are still
                // reported under ItensTotaisOrcamentoContract.
                e.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }

        [RegraFenix]
        public void DefinirDescricaoProdutoItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao)
        {
            using (InvokeContext e = new InvokeContext(orcamento))
            {
                dynamic itemOrcamentoInterno = new object();

                itemOrcamentoInterno = e.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                // Here the internal product receives the text through DefinirDescricaoTemporaria
                // instead of DefinirNovaDescricao.
                e.Call(i => i.DefinirDescricaoTemporaria(descricao), i => itemOrcamentoInterno.oProduto);

                // The same text is copied onto the caller's ItemOrcamento so the domain item and
                // the internal product carry the same description; messages are then reported
                // under OrcamentoContract.
                itemOrcamento.DescricaoProduto = descricao;

                e.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }
    }
}
