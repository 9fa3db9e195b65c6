/*
 * Applies changes to an orcamento through an InvokeContext created for it. Each method opens a
 * context, runs calls on the orcamento or on a sub-object picked by the second lambda, and
 * recalculates totals when amounts change. It then checks for user messages and then errors before
 * the context is disposed.
 */
using System;
using System.Linq;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirAutorizado(Entidades.Orcamento.Orcamento orcamento, DefinirAutorizadoEntradaContract definirAutorizado)
        {
            using (var e = new InvokeContext(orcamento))
            {
                // A password, even when no code is given, takes the Autorizar path; an empty
                // string counts as no password and falls to the code.
                if (!string.IsNullOrEmpty(definirAutorizado.Senha))
                {
                    e.Call(i => i.Autorizar(definirAutorizado.Senha), i => i.oClienteAutorizado);
                }
                else
                {
                    e.Call(i => i.DefinirAutorizado(definirAutorizado.CodigoAutorizado), i => i.oClienteAutorizado);
                }

                // The observation is set in both branches, after the authorized client is chosen.
                e.Call(i => i.DefinirObservacao(definirAutorizado.Observacao), i => i.oClienteAutorizado);

                // User messages are checked before errors; the contract type passed differs per
                // method.
                e.ThrowUserMessageIfExists<DefinirAutorizadoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }

        public void RemoverAutorizado(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var e = new InvokeContext(orcamento))
            {
                e.Call(i => i.LimparPropriedades(), i => i.oClienteAutorizado);

                e.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }

        public void DefinirValorAcrescimoFinanceiro(Entidades.Orcamento.Orcamento orcamento, double valorAcrescimoFinanceiro)
        {
           
            using (var e = new InvokeContext(orcamento))
            {
                // Exact double comparison: 10.0 against 10.0 returns early, skipping the
                // recalculation and both checks, while 10.0 against 10.000001 goes on.
                var nValorAcrescimoFinanceiro = e.Read(i => i.nValorAcrescimoFinanceiro);
                if (nValorAcrescimoFinanceiro == valorAcrescimoFinanceiro)
                    return;

                e.Call(i => i.nValorAcrescimoFinanceiro = valorAcrescimoFinanceiro);
                AtualizarTotaisOrcamento(orcamento);

                e.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }

        }

        public void DefinirQuantidadeItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double quantidade)
        {
            using (var e = new InvokeContext(orcamento))
            {
                var item = new object();
                // The item is looked up in oItens by its Index, and the following calls use it as
                // their target.
                item = e.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                e.Call(i => i.nQuantidade = quantidade, i => item);

                // Read after the new quantity is set; an ObterEncomenda of 0 gives false, 3 gives
                // true.
                itemOrcamento.VendaSobEncomenda = e.Call(i => i.ObterEncomenda() > 0, i => item);

                AtualizarTotaisOrcamento(orcamento);

                e.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }

        public void DefinirDespesasInclusasItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool despesasInclusas)
        {
            using (var e = new InvokeContext(orcamento))
            {
                var item = new object();
                item = e.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                e.Call(i => i.lRatearOutrasDespesas = despesasInclusas, i => item);

                // Totals are recalculated because the apportioning flag on the item changed.
                AtualizarTotaisOrcamento(orcamento);

                e.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                e.ThrowErrorsIfExists();
            }
        }
    }
}
