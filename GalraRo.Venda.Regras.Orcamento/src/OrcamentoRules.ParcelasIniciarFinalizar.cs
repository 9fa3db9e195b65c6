/*
 * Runs the lifecycle of a budget (orcamento) held in the Fenix session. IniciarOrcamento builds a
 * budget from a session instance, loads it through the repository, refreshes its totals and stores
 * it in the session under IdentificadorOrcamento. FinalizaOrcamento removes that same entry. In
 * between, item removal, installment removal and installment generation each run inside an
 * InvokeContext wrapped around the budget, and item removal and plain installment generation then
 * recompute totals.
 */
using GalraRo.Entidades.Vendedor;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : GalraRo.Regras.Venda.Orcamento.IOrcamentoRules
    {
        public void ExcluirItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento item)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // The removal acts on the member picked by the second lambda, oItens. Totals are
                // refreshed afterwards so they no longer count the removed item.
                context.CallWithouException(
                  i =>
                      i.RemoverPorID(item.Identificador),
                  i =>
                      i.oItens);

                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void ExcluirParcela(Entidades.Venda.Orcamento.Orcamento orcamento, int codigo)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // This removes the installment with identifier codigo from oParcelamento. Unlike
                // item removal, it does not recompute totals.
                context.Call(
                   i =>
                       i.RemoverPorID(codigo),
                   i =>
                       i.oParcelamento);
            }
        }

        public void FinalizaOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            // This uses the same session key that IniciarOrcamento registered the budget under, so
            // after this call the session no longer holds the budget.
            orcamento.CleanUserMessage();

            FenixContext context = FenixSession.GetCurrent(true);
            context.RemoverInstanciaSessao(orcamento.IdentificadorOrcamento);
        }

        public void GerarParcelas(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            // When CodigoFormaPagamento is 0, the method returns before any context is created, so
            // neither installments nor totals change.
            if (orcamento.CodigoFormaPagamento == 0) return;

            using (InvokeContext context = new InvokeContext(orcamento))
            {
                context.Call(
                    i =>
                        i.GerarParcelas(),
                    i =>
                        i.oParcelamento);

                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void GerarParcelasPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, GerarParcelasContract gerarParcelasContract)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // The entry flag, and the entry document type and value when ComEntrada is true,
                // are all set on the plan control before its GerarParcelas runs.
                context.Call(
                    i => i.lTemEntrada = gerarParcelasContract.ComEntrada,
                    i => i.oParcelamento.oControlePlanodePagamento);

                if (gerarParcelasContract.ComEntrada)
                {
                    context.Call(
                                 i => i.DefinirValor(gerarParcelasContract.CodigoDocumentoEntrada),
                                 i => i.oParcelamento.oControlePlanodePagamento.oTipoDeDocumentoEntrada);
                    context.Call(
                                 i => i.nValorParcelaEntrada = gerarParcelasContract.ValorEntrada,
                                 i => i.oParcelamento.oControlePlanodePagamento);
                }
                context.Call(
                    i =>
                        i.GerarParcelas(),
                    i =>
                        i.oParcelamento.oControlePlanodePagamento);

                // After generation, Parcelamento is replaced with the repository's result for this
                // budget rather than kept as it was.
                orcamento.Parcelamento = GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
            }
        }

        public Entidades.Venda.Orcamento.Orcamento IniciarOrcamento(int oidFilial, string codigoVendedor)
        {
            // If the context reports errors, ThrowErrorsIfExists stops here, before any budget
            // object is built.
            InvokeContext context = new InvokeContext(FenixSession.GetCurrent(true), OrcamentoClasse, false);
            context.ThrowErrorsIfExists();

            Entidades.Venda.Orcamento.Orcamento orcamento = new Entidades.Venda.Orcamento.Orcamento(context.DynamicInstance);
            AdicionarParametrosBasicos(orcamento, oidFilial, codigoVendedor);

            // Parameters are added, the budget is loaded and totals are refreshed before session
            // registration, so the stored budget already holds all three.
            GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.CarregarOrcamento(orcamento);
            AtualizarTotaisOrcamento(orcamento);

            context.Context.AdicionarInstanciaSessao(orcamento.IdentificadorOrcamento, orcamento);

            return orcamento;
        }

        public bool LiberarPendencias(Entidades.Venda.Orcamento.Orcamento orcamento, string senhaLiberacaoPendencia, string motivoLiberacaoPendencia)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // The release result is returned only after Validar(orcamento, false) has run, so
                // validation happens whatever the result is.
                var result = context.Call(
                   i =>
                       i.LiberarPendencias(senhaLiberacaoPendencia, motivoLiberacaoPendencia),
                   true, true, false, true);

                Validar(orcamento, false);

                return result;
            }
        }
    }
}
