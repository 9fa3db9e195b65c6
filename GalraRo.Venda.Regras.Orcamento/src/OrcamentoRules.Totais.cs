/*
 * Keeps a quote entity in step with the object reached through InvokeContext. Each method opens a
 * context on the quote and applies one change to a member: the installment plan, an item, or the
 * authorized client. The item methods first find the item by its Index and apply the change to it.
 * They then call AtualizarTotaisOrcamento, which takes a fresh ObterTotais result and overwrites
 * fourteen total fields on the entity. The entity's own item fields are updated only after those
 * calls return.
 */
using System;

using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Comum;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// Sets only the recalculation flag on the installment-plan member; this method does not
        /// recalculate anything itself.
        /// </summary>
        public void AtualizarRecalcularParcelas(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, bool recalcular)
        {
            using (InvokeContext invoke = new InvokeContext(orcamento))
            {
                invoke.Call(i => i.lRecalcularParcelas = recalcular, i => i.oParcelamento, true, false, null, true);
            }
        }

        public void AtualizarTotaisOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext invoke = new InvokeContext(orcamento, true))
            {
                // The totals come from ObterTotais in one call, so every field below reflects the
                // same snapshot.
                TotaisOrcamentoContract totaisOrcamento = invoke.Execute<TotaisOrcamentoContract>((o, c) => o.ObterTotais(), true, true);
                // Each of the fourteen assignments below overwrites the entity's value, so any
                // totals set earlier on the entity are replaced.
                orcamento.ValorTotalMercadorias = totaisOrcamento.ValorTotalMercadorias;
                orcamento.ValorFrete = totaisOrcamento.ValorFrete;
                orcamento.ValorIPI = totaisOrcamento.ValorIPI;
                orcamento.SubTotal = totaisOrcamento.SubTotal;
                orcamento.ValorTotal = totaisOrcamento.ValorTotal;
                orcamento.ValorDespesasInclusas = totaisOrcamento.ValorDespesasInclusas;
                orcamento.ValorDesconto = totaisOrcamento.ValorDesconto;
                orcamento.PercentualDesconto = totaisOrcamento.PercentualDesconto;
                orcamento.DescontoAcumulado = totaisOrcamento.DescontoAcumulado;
                orcamento.PercentualDescontoAcumulado = totaisOrcamento.PercentualDescontoAcumulado;
                orcamento.ValorAcrescimoFinanceiro = totaisOrcamento.ValorAcrescimoFinanceiro;
                orcamento.ValorSeguroEntrega = totaisOrcamento.ValorSeguroEntrega;
                orcamento.PercentualSeguroEntrega = totaisOrcamento.PercentualSeguroEntrega;
                orcamento.ValorSubstituicao = totaisOrcamento.ValorSubstituicao;
            }
        }

        public void DefinirAdquirirQuantidadeTotalItemOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool adquirirQuantidadeTotal)
        {
            using (InvokeContext invoke = new InvokeContext(orcamento))
            {
                object itemRead = new Object();
                // The item is found by the entity's Index, so that Index must match the item's
                // position in the context's item collection.
                itemRead = invoke.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                // The flag is written as an integer: true becomes 1 and false becomes 0.
                invoke.CallWithouException(i => i.nComprarTotal = (adquirirQuantidadeTotal ? 1 : 0), i => itemRead);
                // When the TRATAR_VENDAS_SOB_ENCOMENDA parameter is anything other than "1",
                // including empty, the item also gets DefinirEncomenda(1).
                if (DomainBase<Parametro, IParametroRepository, IParametroRules>.Repository.ObterParametro("TRATAR_VENDAS_SOB_ENCOMENDA") != "1")
                    invoke.CallWithouException(i => i.DefinirEncomenda(1), i => itemRead);
                // Totals are refreshed before the entity's flag is set, so the new totals are in
                // place even if the rest of the method does not run.
                AtualizarTotaisOrcamento(orcamento);
                itemOrcamento.AdquirirQuantidadeTotal = adquirirQuantidadeTotal;
            }
        }

        public void DefinirAliquotaIPIItemOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, Double? aliquota)
        {
            using (InvokeContext invoke = new InvokeContext(orcamento))
            {
                object itemRead = new Object();
                itemRead = invoke.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                // A null rate is sent as 0.
                invoke.CallWithouException(i => i.nAliquotaIPI = aliquota ?? 0, i => itemRead);
                // The rate and IPI value are read back from the item rather than copied from the
                // argument. For example, a null argument leaves AliquotaIPI holding whatever the
                // item reports after receiving 0.
                itemOrcamento.AliquotaIPI = invoke.Read(i => i.nAliquotaIPI, i => itemRead);
                itemOrcamento.ValorIPI = invoke.Read(i => i.nValorIPI, i => itemRead);
                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirAutorizado(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, DefinirAutorizadoEntradaContract definirAutorizado)
        {
            using (InvokeContext invoke = new InvokeContext(orcamento))
            {
                // A non-empty password takes the Autorizar path and CodigoAutorizado is ignored. A
                // null or empty password sets the authorized client by code.
                if (!String.IsNullOrEmpty(definirAutorizado.Senha))
                    invoke.Call(i => i.Autorizar(definirAutorizado.Senha), i => i.oClienteAutorizado, true, false, null, true);
                else
                {
                    invoke.Call(i => i.DefinirAutorizado(definirAutorizado.CodigoAutorizado), i => i.oClienteAutorizado, true, false, null, true);
                }
                // The observation is applied on both paths, after the authorization step.
                invoke.Call(i => i.DefinirObservacao(definirAutorizado.Observacao), i => i.oClienteAutorizado, true, false, null, true);
            }
        }
    }
}
