/*
 * Exposes the payment-plan steps of an Orcamento: plan, parcel, grace period, down payment and
 * entry document. Every method loads the Orcamento by identifier through Obter and calls the
 * domain method of the same purpose. It then converts either the whole Orcamento or the returned
 * list into a contract. The service keeps no state of its own, so each call works only on the
 * Orcamento it loads. ObterPlanoPagamento combines several of the list methods into one view, and
 * ExistePlanoPagamento reuses the same transform to answer a yes/no question.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Financeiro.Contratos;
// The quote's plan contracts (GalraRo.Orcamento.Comum), which PlanoPagamentoOrcamentoContract lists.
using PlanoPagamentoContract = GalraRo.Orcamento.Comum.Contratos.PlanoPagamentoContract;
using ParcelaPlanoPagamentoContract = GalraRo.Orcamento.Comum.Contratos.ParcelaPlanoPagamentoContract;
using CarenciaParcelaPlanoPagamentoContract = GalraRo.Orcamento.Comum.Contratos.CarenciaParcelaPlanoPagamentoContract;
using TipoDocumentoContract = GalraRo.Orcamento.Comum.Contratos.Orcamento.TipoDocumentoContract;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// Each method's result comes from the domain call on a freshly loaded Orcamento. What a
    /// response contains depends on what that call left on the object.
    /// </summary>
    public class PlanoPagamentoOrcamentoService : IPlanoPagamentoOrcamentoService
    {
        #region [Métodos]
        /// <summary>
        /// Returns nothing, so a caller that needs the updated parcels must read them again, for
        /// example with ObterPlanoPagamento.
        /// </summary>
        public void AtualizarRecalcularParcelas(string identificadorOrcamento, bool recalcular)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AtualizarRecalcularParcelas(recalcular);
        }

        /// <summary>
        /// A null codigoCarencia is passed to the domain method unchanged. The Orcamento is
        /// transformed after the call, so the contract shows the state that call left behind.
        /// </summary>
        public DefinirCarenciaPlanoPagamentoContract DefinirCarenciaPlanoPagamento(string identificadorOrcamento, int? codigoCarencia)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirCarenciaPlanoPagamento(codigoCarencia);
            return orcamento.Transform<DefinirCarenciaPlanoPagamentoContract>();
        }

        /// <summary>
        /// Follows the same pattern as DefinirCarenciaPlanoPagamento. The nullable code goes
        /// through as-is and the response is built after the change.
        /// </summary>
        public DefinirDocumentoEntradaContract DefinirDocumentoEntrada(string identificadorOrcamento, int? codigoDocumentoEntrada)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirDocumentoEntrada(codigoDocumentoEntrada);
            return orcamento.Transform<DefinirDocumentoEntradaContract>();
        }

        /// <summary>
        /// Follows the same pattern. A null codigoParcela reaches DefinirParcelaPlanoPagamento
        /// unchanged.
        /// </summary>
        public DefinirParcelaPlanoPagamentoContract DefinirParcelaPlanoPagamento(string identificadorOrcamento, int? codigoParcela)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirParcelaPlanoPagamento(codigoParcela);
            return orcamento.Transform<DefinirParcelaPlanoPagamentoContract>();
        }

        /// <summary>
        /// Unlike the other setters, the plan code here is a plain int, so a caller cannot pass
        /// null.
        /// </summary>
        public DefinirPlanoPagamentoContract DefinirPlanoPagamento(string identificadorOrcamento, int codigoPlanoPagamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirPlanoPagamento(codigoPlanoPagamento);
            return orcamento.Transform<DefinirPlanoPagamentoContract>();
        }

        /// <summary>
        /// The comEntrada flag set here is what ObterPlanoPagamento later checks before it lists
        /// the entry document types.
        /// </summary>
        public DefinirPlanoPagamentoComEntradaContract DefinirPlanoPagamentoComEntrada(string identificadorOrcamento, bool comEntrada)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirPlanoPagamentoComEntrada(comEntrada);
            return orcamento.Transform<DefinirPlanoPagamentoComEntradaContract>();
        }

        /// <summary>
        /// A null valorEntrada reaches the domain method as null. It is not turned into zero here.
        /// </summary>
        public DefinirValorEntradaPlanoPagamentoContract DefinirValorEntradaPlanoPagamento(string identificadorOrcamento, double? valorEntrada)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirValorEntradaPlanoPagamento(valorEntrada);
            return orcamento.Transform<DefinirValorEntradaPlanoPagamentoContract>();
        }

        /// <summary>
        /// The lambda returns the Orcamento itself and not a contract. Producing the
        /// PlanoPagamentoOrcamentoContract is left to FluentExecution.Execute.
        /// </summary>
        public PlanoPagamentoOrcamentoContract GerarParcelasPlanoPagamento(GerarParcelasContract gerarParcelasContract)
        {
            return FluentExecution<PlanoPagamentoOrcamentoContract>.Execute(() =>
            {
                var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(gerarParcelasContract.IdentificadorOrcamento);
                orcamento.GerarParcelasPlanoPagamento(gerarParcelasContract);
                return orcamento;
            });
        }

        /// <summary>
        /// Obter is chained straight into the call. A null list from the domain becomes null here
        /// and not an empty list.
        /// </summary>
        public IList<CarenciaParcelaPlanoPagamentoContract> ListarCarenciasParcelaPlanoPagamento(string identificadorOrcamento, int codigoParcela)
        {
            var result = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarCarenciasParcelaPlanoPagamento(codigoParcela);
            return result != null ? result.TransformList<CarenciaParcelaPlanoPagamentoContract>() : null;
        }

        /// <summary>
        /// Same pattern. The parcels listed depend on the codigoPlanoPagamento passed in, not on
        /// the plan already set on the quote.
        /// </summary>
        public IList<ParcelaPlanoPagamentoContract> ListarParcelasPlanoPagamento(string identificadorOrcamento, int codigoPlanoPagamento)
        {
            var result = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarParcelasPlanoPagamento(codigoPlanoPagamento);
            return result != null ? result.TransformList<ParcelaPlanoPagamentoContract>() : null;
        }

        /// <summary>
        /// Same pattern, with no filter argument, so the domain decides which plans to offer for
        /// this quote.
        /// </summary>
        public IList<PlanoPagamentoContract> ListarPlanosPagamento(string identificadorOrcamento)
        {
            var result = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarPlanosPagamento();
            return result != null ? result.TransformList<PlanoPagamentoContract>() : null;
        }

        /// <summary>
        /// Same pattern. ObterPlanoPagamento calls the same domain method only when ComEntrada is
        /// true.
        /// </summary>
        public IList<TipoDocumentoContract> ListarTiposDocumentoEntrada(string identificadorOrcamento)
        {
            var result = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarTiposDocumentoEntrada();
            return result != null ? result.TransformList<TipoDocumentoContract>() : null;
        }

        /// <summary>
        /// Returns a single contract, or null when the domain returns no document.
        /// </summary>
        public DocumentoPlanoPagamentoContract ObterDocumentoPlanoPagamento(string identificadorOrcamento)
        {
            var result = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento).ObterDocumentoPlanoPagamento();
            return result != null ? result.Transform<DocumentoPlanoPagamentoContract>() : null;
        }

        /// <summary>
        /// Builds the whole payment view. It starts from the base transform and then fills each
        /// option list only when the current choices call for it. Lists it skips keep whatever
        /// Transform put there.
        /// </summary>
        public PlanoPagamentoOrcamentoContract ObterPlanoPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var result = orcamento.Transform<PlanoPagamentoOrcamentoContract>();          
            result.PlanosPagamento = orcamento.ListarPlanosPagamento()?.TransformList<PlanoPagamentoContract>();
            // Parcels are fetched only when a plan code above 7 is set. For example, 8 fetches the
            // list, while 7, 0 or null leave ParcelasPlanoPagamento as transformed.
            if (result.CodigoPlanoPagamento.HasValue && result.CodigoPlanoPagamento.Value > 7)
                result.ParcelasPlanoPagamento = orcamento.ListarParcelasPlanoPagamento(result.CodigoPlanoPagamento.Value)?.TransformList<ParcelaPlanoPagamentoContract>();
            // The same threshold applies to the parcel code: Carencias are listed only for a
            // CodigoParcela above 7.
            if (result.CodigoParcela.HasValue && result.CodigoParcela.Value > 7)
                result.Carencias = orcamento.ListarCarenciasParcelaPlanoPagamento(result.CodigoParcela.Value)?.TransformList<CarenciaParcelaPlanoPagamentoContract>();
            // Entry document types are listed only when the quote is set to have a down payment.
            if (result.ComEntrada)
                result.TiposDocumentoEntrada = orcamento.ListarTiposDocumentoEntrada()?.TransformList<TipoDocumentoContract>();
            return result;
        }

        public bool ExistePlanoPagamento(string identificadorOrcamento)
        {
            var result = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento).Transform<PlanoPagamentoOrcamentoContract>();
            // Comparing a nullable int with > 0 gives false when it is null, so a missing plan, 0
            // or a negative code all return false.
            return result.CodigoPlanoPagamento > 0;
        }
        #endregion
    }
}
