/*
 * Applies payment-plan choices (installment, grace period and down payment) to a budget through an
 * InvokeContext opened on it. Each method runs one action on an object reached through
 * oParcelamento.oControlePlanodePagamento. It then reloads orcamento.Parcelamento from the
 * repository. Finally it asks the context to raise any user message under a method-specific
 * contract type, and then any errors. The reload comes before both checks, so the orcamento they
 * receive already carries the refreshed installment data.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void DefinirParcelaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int? codigoParcela)
        {
            using (var invocar = new InvokeContext(orcamento))
            {
                // A null code clears the installment selection's properties instead of setting a
                // value on it.
                if (codigoParcela.HasValue)
                    invocar.Call(i => i.DefinirValor(codigoParcela), i => i.oParcelamento.oControlePlanodePagamento.oParcelaPlano, true, false);
                else
                    invocar.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oControlePlanodePagamento.oParcelaPlano, true, false);
                // Uses the repository exposed statically by DomainBase; the returned installment
                // data replaces the budget's current Parcelamento.
                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
                invocar.ThrowUserMessageIfExists<DefinirParcelaPlanoPagamentoContract>(orcamento);
                // Errors are checked only after the user-message check has run.
                invocar.ThrowErrorsIfExists();
            }
        }

        public void DefinirCarenciaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int? codigoCarencia)
        {
            using (var invocar = new InvokeContext(orcamento))
            {
                // Same pattern as the installment method: a null code clears the grace-period
                // selection, and a value sets it.
                if (codigoCarencia.HasValue)
                    invocar.Call(i => i.DefinirValor(codigoCarencia), i => i.oParcelamento.oControlePlanodePagamento.oCarenciaParcela, true, false);
                else
                    invocar.Call(i => i.LimparPropriedades(), i => i.oParcelamento.oControlePlanodePagamento.oCarenciaParcela, true, false);
                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
                invocar.ThrowUserMessageIfExists<DefinirCarenciaPlanoPagamentoContract>(orcamento);
                invocar.ThrowErrorsIfExists();
            }
        }

        public void DefinirValorEntradaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, double? valorEntrada)
        {
            using (var invocar = new InvokeContext(orcamento))
            {
                // A null entry is stored as 0 rather than clearing anything. The value is set on
                // the plan controller itself, not on a child selection object.
                invocar.Call(i => i.nValorParcelaEntrada = valorEntrada ?? 0, i => i.oParcelamento.oControlePlanodePagamento, true, false);
                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
                invocar.ThrowUserMessageIfExists<DefinirValorEntradaPlanoPagamentoContract>(orcamento);
                invocar.ThrowErrorsIfExists();
            }
        }
    }
}
