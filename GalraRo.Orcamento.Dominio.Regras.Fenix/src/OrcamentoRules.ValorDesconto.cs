/*
 * Applies a new discount value to a budget: when a positive discount is removed it first clears
 * the discount state, then stores the value, copies the resulting discount figures back onto the
 * budget, recalculates totals and raises any pending messages.
 */
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Integracao.Fenix;
using Spring.Transaction;
using GalraRo.Comum;
using Spring.Context;
using GalraRo.Core;


namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
	public partial class OrcamentoRules : IOrcamentoRules
	{
		#region Desconto

		/// <summary>
		/// Verifica se é necessário limpar as propriedades referente a desconto acrescimo, caso o usuário retire o valor
		/// </summary>
		/// <param name="orcamento">Class Orcamento</param>
		/// <param name="valorDesconto">(double/null)valorDesconto</param>
		public void DefinirValorDesconto(Entidades.Orcamento.Orcamento orcamento, double? valorDesconto)
		{
			using (InvokeContext logger = new InvokeContext(orcamento))
			{
				// Clearing runs only when a positive discount existed and the new value is null or
				// zero, so 50 then null clears but 0 then null does not.
				if (logger.Read(i => i.nValorDesconto, i => i.oDesconto) > 0 && (!valorDesconto.HasValue || valorDesconto.Value == 0))
				{
					logger.Call(i => i.LimparPropriedades(), i => i.oDesconto, true);
				}
				// Runs even after clearing, so a null or zero value is still stored.
				logger.Call(i => i.nValorDesconto = valorDesconto, i => i.oDesconto, true);

				// These are read back rather than taken from valorDesconto, so the budget also
				// gets the percentage and accumulated figures.
				orcamento.PercentualDesconto = logger.Read(i => i.nPercentualDesconto, i => i.oDesconto);
				orcamento.ValorDesconto = logger.Read(i => i.nValorDesconto, i => i.oDesconto);
				orcamento.DescontoAcumulado = logger.Read(i => i.nValorDescontoAcumulado, i => i.oDesconto);
				orcamento.PercentualDescontoAcumulado = logger.Read(i => i.nPercentualDescontoAcumulado, i => i.oDesconto);

				// Totals are recalculated only after all four discount fields are copied back.
				AtualizarTotaisOrcamento(orcamento);

				// User messages are checked before general errors.
				logger.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);
				logger.ThrowErrorsIfExists();
			}
		}

		#endregion

	}
}
