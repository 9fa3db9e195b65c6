/*
 * Keeps a budget's IPI tax and its saved state in step with a matching object reached through
 * InvokeContext. Both IPI setters write one field on the addressed item, copy rate and value back
 * onto the local item, recompute totals, and then raise any pending user message or error. Saving
 * calls Gravar and, on success, copies status, number and DAV code back; on failure it makes sure
 * some message exists before raising it. FinalizaOrcamento clears messages and drops the budget's
 * session instance.
 */
namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    using GalraRo.Integracao.Fenix;
    using GalraRo.Orcamento.Dominio.MotorRegras;
    using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
    using System;
    using GalraRo.Orcamento.Comum.Contratos;

    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirAliquotaIPIItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, double? aliquota)
        {
            using (var ctx = new InvokeContext(orcamento))
            {
                dynamic item = new object();
                // Fetches the matching item from the oItens collection by the local item's Index,
                // so both sides must share the same ordering.
                item = ctx.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                // A null rate is written as 0.
                ctx.Call(i => i.nAliquotaIPI = aliquota ?? 0, i => item, true, false);
                // Both rate and value are read back after the write, so the local item shows what
                // the item holds rather than the input.
                itemOrcamento.AliquotaIPI = ctx.Call(i => i.nAliquotaIPI, i => item, true, false);
                itemOrcamento.ValorIPI = ctx.Call(i => i.nValorIPI, i => item, true, false);

                AtualizarTotaisOrcamento(orcamento);

                ctx.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                ctx.ThrowErrorsIfExists();
            }
        }

        public void DefinirValorIPIItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, double valor)
        {
            using (var ctx = new InvokeContext(orcamento))
            {
                dynamic item = new object();
                item = ctx.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                ctx.Call(i => i.nValorIPI = valor, i => item, true, false);
                itemOrcamento.AliquotaIPI = ctx.Call(i => i.nAliquotaIPI, i => item, true, false);
                itemOrcamento.ValorIPI = ctx.Call(i => i.nValorIPI, i => item, true, false);

                AtualizarTotaisOrcamento(orcamento);

                ctx.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                ctx.ThrowErrorsIfExists();
            }
        }

        public bool SalvarOrcamento(Orcamento orcamento)
        {
            using (var ctx = new InvokeContext(orcamento))
            {

                // A null result from Gravar counts as a failed save.
                if (((bool?)ctx.Call(i => i.Gravar(), true, false)) ?? false)
                {
                    orcamento.DescricaoSituacao = ctx.Read(i => i.ObterDescricaoSituacao());
                    orcamento.Numero = ctx.Read(i => i.ObterNumeroPedido());

                    if ((bool)ctx.Call(i => i.VerificarSeUtilizaDav(), true, false))
                    {
                        orcamento.CodigoDAV = ctx.Read(i => i.ObterNumeroDav());
                    }
                }
                else
                {
                    // The generic message is added only when nothing else explains the failure.
                    if (!(ctx.HasErrors || ctx.HasUserMessage))
                    {
                        ctx.AddUserMessage("O orçamento não pode ser salvo.\r\n Verifique se existem pendências no cadastro antes de prosseguir.");
                    }

                    ctx.ThrowUserMessageIfExists();
                    ctx.ThrowErrorsIfExists();
                }
            }

            // Reached when no failure was raised, so true is returned.
            return true;
        }

        public void FinalizaOrcamento(Orcamento orcamento)
        {
            orcamento.CleanUserMessage();
            // Removes the session instance keyed by the budget's identifier.
            FenixSession.GetCurrent().RemoverInstanciaSessao(orcamento.IdentificadorOrcamento);
        }
    }
}
