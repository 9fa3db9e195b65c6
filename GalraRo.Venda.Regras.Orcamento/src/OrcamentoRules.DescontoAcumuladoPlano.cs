/*
 * Applies discount, delivery-insurance and payment-plan choices to a quote. Each method opens an
 * InvokeContext on the quote and writes the value through lambdas, where the second lambda selects
 * the nested object to act on. Results are then copied back onto the quote entity. After a
 * discount or insurance change, AtualizarTotaisOrcamento recomputes totals; after a plan change,
 * the installment data is reloaded from the repository.
 */
using GalraRo.Dominio;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Regras.Orcamento
{
	public partial class OrcamentoRules: IOrcamentoRules
	{
        public void DefinirPercentualDescontoAcumulado(Entidades.Venda.Orcamento.Orcamento orcamento, double? percentualDescontoAcumulado)
        {
            using (var i = new InvokeContext(orcamento))
            {
                // A null percentage is stored as 0, so the casts on the reads below see a number
                // rather than null.
                i.CallWithouException(p => p.nPercentualDescontoAcumulado = percentualDescontoAcumulado == null ? 0 : (double)percentualDescontoAcumulado, p => p.oDesconto);

                // Null and 0 are handled alike: besides storing 0, the discount object's
                // properties are cleared.
                if (percentualDescontoAcumulado == null || percentualDescontoAcumulado == 0)
                    i.Call(p => p.LimparPropriedades(), p => p.oDesconto);

                // All four discount values are read back after the set and the optional clear, so
                // the quote mirrors the discount object rather than the argument.
                orcamento.PercentualDesconto = (double)i.Read(p => p.nPercentualDesconto, p => p.oDesconto);
                orcamento.ValorDesconto = (double)i.Read(p => p.nValorDesconto, p => p.oDesconto);
                orcamento.DescontoAcumulado = (double)i.Read(p => p.nValorDescontoAcumulado, p => p.oDesconto);
                orcamento.PercentualDescontoAcumulado = (double)i.Read(p => p.nPercentualDescontoAcumulado, p => p.oDesconto);

                // Totals are recomputed only after the copied discount values are on the quote.
                this.AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirPercentualSeguroEntrega(Entidades.Venda.Orcamento.Orcamento orcamento, double percentualSeguroEntrega)
        {
            using (var i = new InvokeContext(orcamento))
            {
                i.Call(p => p.nPercSeguro = percentualSeguroEntrega);

                this.AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoPlanoPagamento)
        {
            using (var i = new InvokeContext(orcamento))
            {
                // The plan flag is set before the plan code is given to the nested plan object.
                i.Call(p => p.lUsarPlanoDePagamento = true, p => p.oParcelamento);
                i.Call(p => p.DefinirValor(codigoPlanoPagamento), p => p.oParcelamento.oControlePlanodePagamento.oPlanoDePagamento);

                // Installments are refetched after the plan is set, so they reflect the new plan;
                // the payment-method code is zeroed.
                orcamento.Parcelamento = GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
                orcamento.CodigoFormaPagamento = 0;
                orcamento.UtilizaPlanoPagamento = true;
            }
        }

        public void DefinirPlanoPagamentoComEntrada(Entidades.Venda.Orcamento.Orcamento orcamento, bool comEntrada)
        {
            using (var i = new InvokeContext(orcamento))
            {
                // Installments are refetched here too, after the down-payment flag changes.
                i.Call(p => p.lTemEntrada = comEntrada, p => p.oParcelamento.oControlePlanodePagamento);

                orcamento.Parcelamento = GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
            }
        }
	}
}
