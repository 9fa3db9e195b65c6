/*
 * Recomputes a budget's totals by running a read-only call inside an invoke context built around
 * that budget, then copying each figure of the returned totals contract back onto the same budget
 * object. The copy happens while the context is still open, and the context is disposed when the
 * using block ends.
 */
using GalraRo.Core;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AtualizarTotaisOrcamento(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var ctx = new InvokeContext
                (
                    orcamento,
                    true
                )
            )
            {
                // Only the first lambda parameter is used, and it returns the result of
                // ObterTotais; the flags mark the call as read-only and required by the domain
                // layer.
                var valores = ctx.Execute<TotaisOrcamentoContract>
                (
                    action: (o, c) => o.ObterTotais(),
                    requeridoPelaCamadaDominio: true,
                    isReadOnly: true
                );

                // Each field is copied by name with no conversion or rounding, overwriting the
                // budget's previous totals; a null valores would throw here on the first access.
                orcamento.ValorTotalMercadorias             = valores.ValorTotalMercadorias;
                orcamento.ValorFrete                        = valores.ValorFrete;
                orcamento.ValorIPI                          = valores.ValorIPI;
                orcamento.SubTotal                          = valores.SubTotal;
                orcamento.ValorTotal                        = valores.ValorTotal;
                orcamento.ValorDespesasInclusas             = valores.ValorDespesasInclusas;
                orcamento.ValorDesconto                     = valores.ValorDesconto;
                orcamento.PercentualDesconto                = valores.PercentualDesconto;
                orcamento.DescontoAcumulado                 = valores.DescontoAcumulado;
                orcamento.PercentualDescontoAcumulado       = valores.PercentualDescontoAcumulado;
                orcamento.ValorAcrescimoFinanceiro          = valores.ValorAcrescimoFinanceiro;
                orcamento.ValorSeguroEntrega                = valores.ValorSeguroEntrega;
                orcamento.PercentualSeguroEntrega           = valores.PercentualSeguroEntrega;
                orcamento.ValorSubstituicao                 = valores.ValorSubstituicao;
            }
        }
    }
}
