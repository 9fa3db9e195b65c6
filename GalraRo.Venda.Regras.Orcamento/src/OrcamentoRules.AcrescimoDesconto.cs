/*
 * Both methods write a surcharge or discount value for a quote through an InvokeContext built from
 * that quote, then recalculate the quote's totals with AtualizarTotaisOrcamento. The discount path
 * also copies the discount figures it reads back from the context onto the quote itself before
 * recalculating.
 */
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Entidades.Vendedor;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirValorAcrescimoFinanceiro(Entidades.Venda.Orcamento.Orcamento orcamento, double valorAcrescimoFinanceiro)
        {
            using (var context = new InvokeContext(orcamento))
            {
                var nValorAcrescimoFinanceiro = context.Read(_ => _.nValorAcrescimoFinanceiro);

                // Exact double comparison; an unchanged value returns early and skips the totals
                // recalculation.
                if (nValorAcrescimoFinanceiro == valorAcrescimoFinanceiro) return;

                context.Call(_ => _.nValorAcrescimoFinanceiro = valorAcrescimoFinanceiro);

                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirValorDesconto(Entidades.Venda.Orcamento.Orcamento orcamento, double? valorDesconto)
        {
            using (var context = new InvokeContext(orcamento))
            {
                double orcamentoValorDesconto = context.Read(_ => _.nValorDesconto, _ => _.oDesconto);

                // Clearing a positive discount resets the discount's properties first; for
                // example, going from 50 to null or 0 calls LimparPropriedades before the new
                // value is written.
                if (orcamentoValorDesconto > 0 && (!valorDesconto.HasValue || valorDesconto.Value == 0))
                    context.Call(_ => _.LimparPropriedades(), _ => _.oDesconto);

                context.CallWithouException(_ => _.nValorDesconto = valorDesconto, _ => _.oDesconto);

                // The percentage and accumulated figures are read back rather than computed here,
                // so the quote mirrors what the discount derived from the new value.
                orcamento.PercentualDesconto = context.Read(_ => _.nPercentualDesconto, _ => _.oDesconto);
                orcamento.ValorDesconto = context.Read(_ => _.nValorDesconto, _ => _.oDesconto);
                orcamento.DescontoAcumulado = context.Read(_ => _.nValorDescontoAcumulado, _ => _.oDesconto);
                orcamento.PercentualDescontoAcumulado = context.Read(_ => _.nPercentualDescontoAcumulado, _ => _.oDesconto);
                
                // Unlike the surcharge path, this method always recalculates, even when the
                // discount value did not change.
                AtualizarTotaisOrcamento(orcamento);
            }
        }
    }
}
