using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Financeiro.Servicos.Parcelamento;
using GalraRo.Repositorios.Financeiro.Parcelamento;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data;

namespace GalraRo.Financeiro.Servicos
{
	/// <summary>
	/// Serviço para Plano de Pagamento
	/// </summary>
	public class PlanoPagamentoService : IPlanoPagamentoService
	{
		/// <summary>
		/// Listar carências da parcela do plano de pagamento
		/// </summary>
		/// <param name="codigoParcela">Código da parcela</param>
		/// <returns>Carências da parcela</returns>
		public IList<CarenciaParcelaPlanoPagamentoContract> ListarCarenciasParcelaPlanoPagamento(int codigoParcela)
		{
			// Grace periods are fetched through the PlanoPagamento repository, keyed by the
			// installment code rather than the plan code.
			IList<CarenciaParcelaPlanoPagamento> carencias =
				DomainBaseNoRules<PlanoPagamento, IPlanoPagamentoRepository>.Repository.ListarCarencias(codigoParcela);

			// A null result from the repository is returned as null, not as an empty list.
			return carencias != null ? carencias.TransformList<CarenciaParcelaPlanoPagamentoContract>() : null;
		}

		/// <summary>
		/// Listar as parcelas do plano de pagamento
		/// </summary>
		/// <param name="codigoPlanoPagamento">Código do plano de pagamento</param>
		/// <returns>Parcelas do plano de pagamento</returns>
		public IList<ParcelaPlanoPagamentoContract> ListarParcelasPlanoPagamento(int codigoPlanoPagamento)
		{
			// The plan code is passed through unchecked, and a code with no installments gives
			// whatever the repository returns.
			IList<ParcelaPlanoPagamento> parcelas =
				DomainBaseNoRules<PlanoPagamento, IPlanoPagamentoRepository>.Repository.ListarParcelas(codigoPlanoPagamento);

			return parcelas != null ? parcelas.TransformList<ParcelaPlanoPagamentoContract>() : null;
		}

		/// <summary>
		/// Listar os planos de pagamento cadastrados no sistema.
		/// </summary>
		/// <returns>Planos de pagamento cadastados no sistema</returns>
		public IList<PlanoPagamentoContract> ListarPlanosPagamento()
		{
			IList<PlanoPagamento> planosPagamento =
				DomainBaseNoRules<PlanoPagamento, IPlanoPagamentoRepository>.Repository.Listar();

			// A null result is returned as null, as in the other listing methods.
			return planosPagamento != null ? planosPagamento.TransformList<PlanoPagamentoContract>() : null;
		}

		/// <summary>
		/// Realiza simulação de financiamento de uma venda sem a gravação de nenhum dado no sistema.
		/// </summary>
		/// <param name="simularFinanciamento">Parâmetros para gerar simulação</param>
		/// <returns>Simulação do financiamento</returns>
		public SimularFinanciamentoContract SimularFinanciamento(SimularFinanciamentoContract simularFinanciamento)
		{
			// The contract goes straight to the repository and its result comes back unchanged, so
			// this method does no validation of its own.
			return DomainBaseNoRules<PlanoPagamento, IPlanoPagamentoRepository>.Repository.SimularFinanciamento(simularFinanciamento);
		}
	}
}
