/*
 * Interface, registered under PlanoPagamentoOrcamentoService, for building a quote's payment plan
 * step by step. It lists plans, their instalment options, grace periods and down-payment document
 * types, then sets each choice through a Definir operation with its own result contract. It also
 * generates or reads the resulting instalments. The using aliases take precedence over same-named
 * types in the imported namespaces, so the lists return GalraRo.Orcamento.Comum contracts.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Financeiro.Contratos;
using GalraRo.Financeiro.Contratos.Parcelamento;
// The quote's plan contracts (GalraRo.Orcamento.Comum), which PlanoPagamentoOrcamentoContract lists.
using PlanoPagamentoContract = GalraRo.Orcamento.Comum.Contratos.PlanoPagamentoContract;
using ParcelaPlanoPagamentoContract = GalraRo.Orcamento.Comum.Contratos.ParcelaPlanoPagamentoContract;
using CarenciaParcelaPlanoPagamentoContract = GalraRo.Orcamento.Comum.Contratos.CarenciaParcelaPlanoPagamentoContract;
using TipoDocumentoContract = GalraRo.Orcamento.Comum.Contratos.Orcamento.TipoDocumentoContract;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// A quote's payment plan (cut from PlanoPagamentoOrcamentoService).
    /// </summary>
    [ObjectMap("PlanoPagamentoOrcamentoService")]
    public interface IPlanoPagamentoOrcamentoService
    {
        void AtualizarRecalcularParcelas(string identificadorOrcamento, bool recalcular);

        /// <summary>
        /// Each Definir operation sets one choice for the identified quote; the nullable code and
        /// value parameters accept null as well as a value.
        /// </summary>
        DefinirCarenciaPlanoPagamentoContract DefinirCarenciaPlanoPagamento(string identificadorOrcamento, int? codigoCarencia);

        DefinirDocumentoEntradaContract DefinirDocumentoEntrada(string identificadorOrcamento, int? codigoDocumentoEntrada);

        DefinirParcelaPlanoPagamentoContract DefinirParcelaPlanoPagamento(string identificadorOrcamento, int? codigoParcela);

        DefinirPlanoPagamentoContract DefinirPlanoPagamento(string identificadorOrcamento, int codigoPlanoPagamento);

        DefinirPlanoPagamentoComEntradaContract DefinirPlanoPagamentoComEntrada(string identificadorOrcamento, bool comEntrada);

        DefinirValorEntradaPlanoPagamentoContract DefinirValorEntradaPlanoPagamento(string identificadorOrcamento, double? valorEntrada);

        /// <summary>
        /// The only operation that takes a contract instead of the quote identifier; it returns the
        /// same contract type that ObterPlanoPagamento reads.
        /// </summary>
        PlanoPagamentoOrcamentoContract GerarParcelasPlanoPagamento(GerarParcelasContract gerarParcelasContract);

        /// <summary>
        /// Grace periods are listed per instalment option code, and instalment options per plan
        /// code, both within the identified quote.
        /// </summary>
        IList<CarenciaParcelaPlanoPagamentoContract> ListarCarenciasParcelaPlanoPagamento(string identificadorOrcamento, int codigoParcela);

        IList<ParcelaPlanoPagamentoContract> ListarParcelasPlanoPagamento(string identificadorOrcamento, int codigoPlanoPagamento);

        IList<PlanoPagamentoContract> ListarPlanosPagamento(string identificadorOrcamento);

        IList<TipoDocumentoContract> ListarTiposDocumentoEntrada(string identificadorOrcamento);

        DocumentoPlanoPagamentoContract ObterDocumentoPlanoPagamento(string identificadorOrcamento);

        PlanoPagamentoOrcamentoContract ObterPlanoPagamento(string identificadorOrcamento);

        bool ExistePlanoPagamento(string identificadorOrcamento);
    }
}
