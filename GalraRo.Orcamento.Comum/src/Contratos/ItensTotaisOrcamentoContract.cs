/*
 * Bundles fourteen double totals with an ItemOrcamentoContract list; each total is a plain double,
 * so a missing figure reads 0 rather than null.
 */
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ItensTotaisOrcamentoContract : Core.ContractBase
    {
        public double ValorIPI { get; set; }
        public double ValorTotalMercadorias { get; set; }
        public double ValorDespesasInclusas { get; set; }
        public double PercentualDesconto { get; set; }
        public double ValorDesconto { get; set; }
        public double DescontoAcumulado { get; set; }
        public double PercentualDescontoAcumulado { get; set; }
        public double ValorAcrescimoFinanceiro { get; set; }
        public double ValorFrete { get; set; }
        /// <summary>
        /// SubTotal and ValorTotal are stored, not computed here, so they agree with the other
        /// figures only if the sender fills them that way.
        /// </summary>
        public double SubTotal { get; set; }
        public double ValorTotal { get; set; }
        public double ValorSubstituicao { get; set; }
        public double ValorSeguroEntrega { get; set; }
        public double PercentualSeguroEntrega { get; set; }
        public IList<ItemOrcamentoContract> ItensOrcamento { get; set; }
    }
}
