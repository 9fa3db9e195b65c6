/*
 * Performs budget operations on items, payment form, installments and included expenses by
 * delegating to the budget's underlying instance through an InvokeContext opened over the budget.
 * Most methods follow the same order: make one or more Call invocations, where the second lambda
 * picks the target member (oItens, oParcelamento or its sub-objects) and the first acts on it,
 * then recompute totals with AtualizarTotaisOrcamento, then raise user messages typed by a
 * contract, then raise errors. The using block disposes the context even when those throws fire.
 */
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using Spring.Context.Support;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {

        #region Itens

        public void ExcluirItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento item)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // The item is removed from oItens by its identifier, and totals are recomputed
                // before messages are raised so that they no longer count the removed item.
                context.Call(i => i.RemoverPorID(item.Identificador), i => i.oItens);
                AtualizarTotaisOrcamento(orcamento);
                context.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        #endregion

        #region Cabeçalho

        public void AtualizarFormaPagamentoOrcamento(Entidades.Orcamento.Orcamento orcamento, int codigoFormaPagamento, int? codigoTipoDocumento)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {

                // A payment code above 7 turns off the payment plan on both the installment object
                // and the budget's own UtilizaPlanoPagamento flag before the code is set. A code
                // of 7 or below clears the payment form instead, so 9 is applied while 5 is
                // cleared.
                if (codigoFormaPagamento > 7)
                {
                    context.Call(i => i.lUsarPlanoDePagamento = false, i => i.oParcelamento);
                    context.Call(i => i.DefinirValor(codigoFormaPagamento), i => i.oParcelamento.oFormaDePagamento);
                    orcamento.UtilizaPlanoPagamento = false;
                }
                else
                {
                    context.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oFormaDePagamento);
                }

                // A null document type takes the same path as a code of 7 or below and clears the
                // document type.
                if (codigoTipoDocumento.HasValue && codigoTipoDocumento.Value > 7)
                {
                    context.Call(i => i.DefinirValor(codigoTipoDocumento.Value), i => i.oParcelamento.oTipoDeDocumento);
                }
                else
                {
                    context.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oTipoDeDocumento);
                }

                AtualizarTotaisOrcamento(orcamento);
                
                // Installments are validated only when both codes were applied above. If either
                // one was cleared, validation is skipped, so the pair (9, null) is not validated.
                if (codigoFormaPagamento > 7 && codigoTipoDocumento.HasValue && codigoTipoDocumento.Value > 7)
                {
                    context.Call(i => i.Validar(), i => i.oParcelamento);
                }
                
                context.ThrowUserMessageIfExists<AtualizarFormaPagamentoOrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }

        }

        #endregion

        #region Parcelas

        public void GerarParcelas(Entidades.Orcamento.Orcamento orcamento)
        {
            // When the payment form code is 0, the method returns before opening a context, and no
            // installments or totals change.
            if (orcamento.CodigoFormaPagamento == 0)
                return;

            using (InvokeContext context = new InvokeContext(orcamento))
            {
                context.Call(i => i.GerarParcelas(), i => i.oParcelamento);
                AtualizarTotaisOrcamento(orcamento);
                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        #endregion
        

        public void Sair(Entidades.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // The session instance keyed by the budget identifier is removed before the root
                // instance's properties are cleared. Unlike the other operations, this one does
                // not recompute totals.
                FenixSession.GetCurrent().RemoverInstanciaSessao(orcamento.IdentificadorOrcamento);
                context.Call(i => i.LimparPropriedades());
                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }
        
        public void AtualizaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamentoContract item)
        {
            dynamic dynamicOrcamento = orcamento.DynamicInstance;
            var itens = dynamicOrcamento.oItens;
        }
        
        public void DefinirDespesasInclusas(Entidades.Orcamento.Orcamento orcamento, double valorDespesasInclusas)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // Included expenses are set directly on the root instance because no selector is
                // given, and the totals that follow pick up the new value.
                context.Call(i => i.nValorDespesasInclusas = valorDespesasInclusas);
                AtualizarTotaisOrcamento(orcamento);
                context.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }
    }
}
