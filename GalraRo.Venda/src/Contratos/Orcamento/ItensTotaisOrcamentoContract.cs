/*
 * Carries a quote's computed totals together with its item list and its PerdaCotacao entries, with
 * no behaviour of its own. Every value is a plain settable property, so nothing here keeps
 * SubTotal, the discounts, freight, taxes and ValorTotal consistent with one another or with the
 * items.
 */
using GalraRo.Venda.Contratos.Orcamento.PerdaCotacao;
using GalraRo.Core;
using GalraRo.Venda.Contratos.Orcamento.Produto;
using System;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// Totals of a quote with its items; the fields are doubles, so sums can show rounding drift.
    /// </summary>
    public class ItensTotaisOrcamentoContract : ContractBase
    {
        public double DescontoAcumulado { get; set; }
        public IList<ItemOrcamentoContract> ItensOrcamento { get; set; }
        /// <summary>
        /// Percentages and values are non-nullable doubles, so an unset discount reads as 0 rather
        /// than absent, unlike the nullable inputs of CriarOrcamentoContract.
        /// </summary>
        public Double PercentualDesconto { get; set; }
        public Double PercentualDescontoAcumulado { get; set; }
        public Double PercentualSeguroEntrega { get; set; }
        public double SubTotal { get; set; }
        public double ValorAcrescimoFinanceiro { get; set; }
        public double ValorDesconto { get; set; }
        public double ValorDespesasInclusas { get; set; }
        public double ValorFrete { get; set; }
        public double ValorIPI { get; set; }
        public double ValorSeguroEntrega { get; set; }
        public double ValorSubstituicao { get; set; }
        public double ValorTotal { get; set; }
        public double ValorTotalMercadorias { get; set; }
        public IList<PerdaCotacaoContract> PerdaCotacao { get; set; }
    }
}
