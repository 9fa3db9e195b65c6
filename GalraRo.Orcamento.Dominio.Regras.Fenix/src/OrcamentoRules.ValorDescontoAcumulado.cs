/*
 * Both methods drive an external discount or installment object through an InvokeContext bound to
 * the budget, then copy the resulting values back onto the entity. Accumulated discount goes in on
 * the oDesconto path, is read back along with related fields, and the budget totals are
 * recomputed. A payment plan code goes in on the oParcelamento path, and installments are reloaded
 * from the repository. Each method ends by checking the context for user messages and then errors.
 */
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Spring.Context;
using Spring.Context.Support;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirValorDescontoAcumulado(Entidades.Orcamento.Orcamento orcamento, double? valorDescontoAcumulado)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // A null value is written as 0, so a missing discount and an explicit zero take
                // the same path below.
                context.Call(i => i.nValorDescontoAcumulado = valorDescontoAcumulado.HasValue ? valorDescontoAcumulado.Value : 0, i => i.oDesconto);

                // For null or 0 the discount object is cleared after the assignment, so the reads
                // below see the cleared state.
                if (!valorDescontoAcumulado.HasValue || valorDescontoAcumulado.Value == 0)
                {
                    context.Call(i => i.LimparPropriedades(), i => i.oDesconto);
                }

                // The reads come after the writes so the entity receives the values the discount
                // object holds after them.
                orcamento.PercentualDesconto = context.Read(i => i.nPercentualDesconto, i => i.oDesconto);

                orcamento.ValorDesconto = context.Read(i => i.nValorDesconto, i => i.oDesconto);

                orcamento.DescontoAcumulado = context.Read(i => i.nValorDescontoAcumulado, i => i.oDesconto);

                orcamento.PercentualDescontoAcumulado = context.Read(i => i.nPercentualDescontoAcumulado, i => i.oDesconto);

                // Totals are recomputed only once all four discount fields are on the entity.
                AtualizarTotaisOrcamento(orcamento);

                // User messages are checked before the general error check.
                context.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void DefinirPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int codigoPlanoPagamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.lUsarPlanoDePagamento = true, i => i.oParcelamento);

                // The plan code is applied only after plan use is switched on for the installment
                // object.
                context.Call(i => i.DefinirValor(codigoPlanoPagamento), i => i.oParcelamento.oControlePlanodePagamento.oPlanoDePagamento);

                // Installments are fetched after the plan is set, so they reflect the new plan.
                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);

                // Choosing a plan resets the payment form code to 0.
                orcamento.CodigoFormaPagamento = 0;

                orcamento.UtilizaPlanoPagamento = true;

                context.ThrowUserMessageIfExists<DefinirPlanoPagamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }
    }
}
