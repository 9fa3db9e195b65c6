/*
 * Sets a budget's accumulated discount percentage through an invocation context on its discount
 * object, copies the resulting discount figures back into the budget, recalculates totals, then
 * raises pending user messages and errors.
 */
using GalraRo.Integracao;
using GalraRo.Integracao.Fenix;
using Spring.Data;
using GalraRo.Orcamento.Dominio.MotorRegras;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirPercentualDescontoAcumulado(Entidades.Orcamento.Orcamento orcamento, double? percentualDescontoAcumulado)
        {
            using (InvokeContext ctx = new InvokeContext(orcamento))
            {
                // A null percentage is written as 0.
                ctx.Call(i => i.nPercentualDescontoAcumulado = percentualDescontoAcumulado ?? 0, i => i.oDesconto);

                // Null and zero both take this branch, so removing the percentage also calls
                // LimparPropriedades on the discount object.
                if (percentualDescontoAcumulado == null || percentualDescontoAcumulado == 0)
                {
                    ctx.Call(i => i.LimparPropriedades(), i => i.oDesconto);
                }

                // All four values are read from the context rather than the argument, so they
                // reflect the discount object's state after the calls above.
                orcamento.PercentualDesconto = ctx.Read(i => i.nPercentualDesconto, i => i.oDesconto);
                orcamento.ValorDesconto = ctx.Read(i => i.nValorDesconto, i => i.oDesconto);
                orcamento.DescontoAcumulado = ctx.Read(i => i.nValorDescontoAcumulado, i => i.oDesconto);
                orcamento.PercentualDescontoAcumulado = ctx.Read(i => i.nPercentualDescontoAcumulado, i => i.oDesconto);

                AtualizarTotaisOrcamento(orcamento);

                // Messages and errors surface only after the budget's fields and totals are
                // already updated.
                ctx.ThrowUserMessageIfExists<Comum.Contratos.ParcelasItensTotaisOrcamentoContract>(orcamento);
                ctx.ThrowErrorsIfExists();
            }
        }
    }
}
