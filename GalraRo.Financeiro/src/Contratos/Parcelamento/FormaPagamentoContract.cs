/*
 * Data contract for a payment form as returned by IFormaPagamentoService.Listar, mixing decimal
 * amounts (AreaVenda, TaxaPadrao), integer counts and codes, and a string Avista field.
 */
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class FormaPagamentoContract : ContractBase
    {
        public decimal AreaVenda { get; set; }

        public string Avista { get; set; }

        public int Codigo { get; set; }

        public int Entrada { get; set; }

        public string Nome { get; set; }

        public int QuantidadeParcelasPrazo { get; set; }

        public decimal TaxaPadrao { get; set; }
    }
}
