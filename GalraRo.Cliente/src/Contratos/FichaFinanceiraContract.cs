/*
 * Financial summary of a client, returned by ConsultarFichaFinanceira. It covers purchase counts
 * and values, delay statistics, credit limits and balances. Money and averages are decimals, while
 * counts and day totals are ints. Every date is a preformatted string, so callers must parse a
 * date before comparing or sorting by it.
 */
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class FichaFinanceiraContract : ContractBase
    {
        public decimal CompraAtualXMedio { get; set; }
        /// <summary>
        /// Credito is text; the credit amount itself is in ValorCredito.
        /// </summary>
        public string Credito { get; set; }
        public string DataEmissaoUltimaNotaFiscal { get; set; }
        public string DataLimiteCredito { get; set; }
        public string DataMaiorAtrasoPago { get; set; }
        public string DataMaiorCompra { get; set; }
        public string DataMaiorCredito { get; set; }
        public string DataPrimeiraCompra { get; set; }
        public string DataUltimaCompra { get; set; }
        public decimal MediaAtraso { get; set; }
        /// <summary>
        /// A day count held apart from the string DataUltimaCompra; the two are not linked by this
        /// type.
        /// </summary>
        public int NumeroDiasUltimaCompra { get; set; }
        public string Observacao { get; set; }
        public decimal Pontualidade { get; set; }
        public int QuantidadeAtrasos { get; set; }
        public int QuantidadeComprasAPrazo { get; set; }
        public int QuantidadeComprasAVista { get; set; }
        public int QuantidadeDiasAtrasoPago { get; set; }
        public int QuantidadeDiasMaiorAtraso { get; set; }
        public int QuantidadePagamentosAtrasados { get; set; }
        public int QuantidadeTotalCompra { get; set; }
        public decimal Saldo { get; set; }
        public decimal ValorAVencer { get; set; }
        public decimal ValorCompraAVista { get; set; }
        public decimal ValorCompraPrazo { get; set; }
        public decimal ValorCredito { get; set; }
        /// <summary>
        /// The limit is a decimal here, while LimiteCreditoContract carries Limite as a double.
        /// </summary>
        public decimal ValorLimiteCredito { get; set; }
        public decimal ValorMaiorAtrasoEmAberto { get; set; }
        public decimal ValorMaiorAtrasoPago { get; set; }
        public decimal ValorMaiorCompra { get; set; }
        public decimal ValorMaiorCredito { get; set; }
        public decimal ValorMedioCompra { get; set; }
        public decimal ValorPedidoAguardandoFaturamento { get; set; }
        public decimal ValorPrimeiraCompra { get; set; }
        public decimal ValorTotalCompras { get; set; }
        public decimal ValorUltimaCompra { get; set; }
        public decimal ValorVencido { get; set; }
    }
}
