/*
 * Pushes budget changes into an InvokeContext built on the budget and reads the results back.
 * AtualizarAmbiente looks up the item at the given Index, clears its error identifier, then sets
 * cAmbiente on that item. DefinirPercentualDesconto clears the discount object when a positive
 * discount is being removed, sets the new percentage, copies four discount figures back to the
 * budget and recomputes totals. It then raises any pending user message or errors.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Comum;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Servicos;
using System;
using System.Linq;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AtualizarAmbiente(Dominio.Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string ambiente)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // Being dynamic, the item's members in the later Call lambda are resolved at run
                // time.
                dynamic item = new object();

                item = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens, true);

                itemOrcamento.IdentificadorErro = string.Empty;

                context.Call(i => i.cAmbiente = ambiente, i => item, true, false, null);
            }
        }

        public void DefinirPercentualDesconto(Dominio.Entidades.Orcamento.Orcamento orcamento, double? percentualDesconto)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // Example: a stored 10 with a new null or 0 triggers LimparPropriedades before the
                // assignment. A new 5 only overwrites.
                if ((double)context.Read(i => i.nPercentualDesconto, i => i.oDesconto) > 0)
                {
                    if (!percentualDesconto.HasValue || percentualDesconto.Value == 0)
                        context.Call(i => i.LimparPropriedades(), i => i.oDesconto, true, false, null);
                }

                context.Call(i => i.nPercentualDesconto = percentualDesconto, i => i.oDesconto, true, false, null);

                // These are read after the assignment, so they hold the discount object's values
                // after it.
                orcamento.PercentualDesconto = context.Read(i => i.nPercentualDesconto, i => i.oDesconto);
                orcamento.ValorDesconto = context.Read(i => i.nValorDesconto, i => i.oDesconto);
                orcamento.DescontoAcumulado = context.Read(i => i.nValorDescontoAcumulado, i => i.oDesconto);
                orcamento.PercentualDescontoAcumulado = context.Read(i => i.nPercentualDescontoAcumulado, i => i.oDesconto);

                // This runs after the four discount fields are copied, so the totals see the new
                // values.
                AtualizarTotaisOrcamento(orcamento);

                context.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);

                context.ThrowErrorsIfExists();
            }
        }
    }
}
