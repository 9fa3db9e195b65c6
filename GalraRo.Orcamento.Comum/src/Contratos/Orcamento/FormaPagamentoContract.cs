/*
 * Payment method data: code, name, default rate, sales area, the Avista text, the entry count and
 * the number of instalments.
 */
namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
    public class FormaPagamentoContract
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public decimal TaxaPadrao { get; set; }

        public decimal AreaVenda { get; set; }

        public string Avista { get; set; }

        public int Entrada { get; set; }

        public int QuantidadeParcelasPrazo { get; set; }
    }
}
