/*
 * Applies budget changes to an orcamento through InvokeContext: setting the delivery insurance
 * percentage, adding and removing sellers, and adding, removing and updating professionals. Each
 * method opens one context on the orcamento and issues one Call per input item. It then raises
 * pending user messages typed by an operation-specific contract, and only after that raises any
 * remaining errors. The list methods return early on a null or empty list, so no context is opened
 * and nothing is raised. Calls pass a second lambda that picks the object the action runs on, such
 * as the seller or professional list.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// Any double is accepted; the value is stored as given and totals are recomputed in the
        /// same context.
        /// </summary>
        public void DefinirPercentualSeguroEntrega(Entidades.Orcamento.Orcamento orcamento, double percentualSeguroEntrega)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.nPercSeguro = percentualSeguroEntrega);

                // Runs after the percentage is set so the recalculated totals already include it;
                // the checks below then report problems from both steps together.
                this.AtualizarTotaisOrcamento(orcamento);

                context.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);
                // Lançar exceção se o cálculo não funcionou corretamente
                context.ThrowErrorsIfExists();
            }
        }

        /// <summary>
        /// The same senhaVendedor is sent with every seller in the list.
        /// </summary>
        public void AdicionarVendedores(Entidades.Orcamento.Orcamento orcamento, IList<GalraRo.Comum.Contratos.VendedorContract> vendedores, string senhaVendedor)
        {
            if (vendedores == null || !vendedores.Any())
                return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (GalraRo.Comum.Contratos.VendedorContract vendedor in vendedores)
                {
                    // Adding is keyed by CodigoVendedor, while RemoverVendedores uses Codigo.
                    context.Call(i => i.Adicionar(vendedor.CodigoVendedor, senhaVendedor), i => i.oOutroVendedorLista);
                }

                context.ThrowUserMessageIfExists<AdicionarVendedoresContract>(orcamento);
                // Lançar exceção se a operação não funcionou corretamente
                context.ThrowErrorsIfExists();
            }
        }

        public void RemoverVendedores(Entidades.Orcamento.Orcamento orcamento, IList<GalraRo.Comum.Contratos.VendedorContract> vendedores, string senhaVendedor)
        {
            if (vendedores == null || !vendedores.Any())
                return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (GalraRo.Comum.Contratos.VendedorContract vendedor in vendedores)
                {
                    // Each seller is removed from oOutroVendedorLista by Codigo, one call per
                    // item, with the shared password.
                    context.Call(i => i.Remover(vendedor.Codigo, senhaVendedor), i => i.oOutroVendedorLista);
                }

                context.ThrowUserMessageIfExists<RemoverVendedoresContract>(orcamento);
                // Lançar exceção se a operação não funcionou corretamente
                context.ThrowErrorsIfExists();
            }
        }

        public void AdicionarProfissionais(Entidades.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais)
        {
            if (profissionais == null || !profissionais.Any())
                return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (ProfissionalContract profissional in profissionais)
                {
                    // Externo decides which add operation runs; both calls target
                    // oProfissionalLista.
                    if (profissional.Externo)
                        context.Call(i => i.AdicionarExterno(profissional.Codigo), i => i.oProfissionalLista);
                    else
                        context.Call(i => i.AdicionarInterno(profissional.Codigo), i => i.oProfissionalLista);
                }

                context.ThrowUserMessageIfExists<AdicionarProfissionaisContract>(orcamento);
                // Lançar exceção se a operação não funcionou corretamente
                context.ThrowErrorsIfExists();
            }
        }

        public void RemoverProfissionais(Entidades.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais)
        {
            if (profissionais == null || !profissionais.Any())
                return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (ProfissionalContract profissional in profissionais)
                {
                    // Removal uses only Codigo; the Externo flag plays no part here.
                    context.Call(i => i.Remover(profissional.Codigo), i => i.oProfissionalLista);
                }

                context.ThrowUserMessageIfExists<RemoverProfissionaisContract>(orcamento);
                // Lançar exceção se a operação não funcionou corretamente
                context.ThrowErrorsIfExists();
            }
        }

        /// <summary>
        /// Only updates the Externo flag of professionals already in the budget; identifiers that
        /// are not found are skipped, not added.
        /// </summary>
        public void SalvarProfissionais(Entidades.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais)
        {
            if (profissionais == null || !profissionais.Any())
                return;

            using (var context = new InvokeContext(orcamento))
            {
                foreach (ProfissionalContract profissional in profissionais)
                {
                    // Looks up by Identificador rather than Codigo; the result is treated as
                    // absent when it is null or DBNull. When found, it becomes the target of the
                    // following Call, which copies Externo into lExterno.
                    var profissional_local = context.Read(i => i.ObterPorID(profissional.Identificador), i => i.oProfissionalLista);

                    //Verificar se profissional local existe
                    if (!(profissional_local == null || profissional_local is System.DBNull))
                    {
                        //Atualiza o campo Externo do profissional local com o campo externo do profissional enviado
                        context.Call(i => i.lExterno = profissional.Externo, i => profissional_local);
                    }
                }

                // Messages are checked once after the whole loop, so every item is attempted
                // before any problem is reported.
                context.ThrowUserMessageIfExists<SalvarProfissionaisContract>(orcamento);
                // Lançar exceção se a operação não funcionou corretamente
                context.ThrowErrorsIfExists();
            }
        }
    }
}
