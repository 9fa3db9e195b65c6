/*
 * Holds the money totals of a quote as plain doubles, the same set of fields that
 * OrcamentoContract carries.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class TotaisOrcamentoContract
    {
        public double ValorIPI { get; set; }

        public double ValorTotalMercadorias { get; set; }

        public double ValorDespesasInclusas { get; set; }

        public double PercentualDesconto { get; set; }

        public double ValorDesconto { get; set; }

        /// <summary>
        /// Amounts and percentages are stored side by side; nothing here derives one from the
        /// other.
        /// </summary>
        public double DescontoAcumulado { get; set; }

        public double PercentualDescontoAcumulado { get; set; }

        public double ValorAcrescimoFinanceiro { get; set; }

        public double ValorFrete { get; set; }

        public double SubTotal { get; set; }

        public double ValorTotal { get; set; }

        public double ValorSubstituicao { get; set; }

        public double ValorSeguroEntrega { get; set; }

        public double PercentualSeguroEntrega { get; set; }
    }
}
