/*
 * Collects a customer's financial summary: credit limit, purchase history, delays, open and
 * overdue amounts and averages. Dates are kept as formatted strings, counts as Int32 and money as
 * Decimal. No property is computed from another, so totals and averages are only as consistent as
 * whoever fills them.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class FichaFinanceiraContract
   {
      #region "Propriedades"
      
      /// <summary>
      /// Text, unlike ValorCredito below, which holds a Decimal amount.
      /// </summary>
      public string Credito { get; set; }
     
      public Int32 QuantidadeDiasAtrasoPago { get; set; }
     
      /// <summary>
      /// Every Data field here is a string, so no ordering or date arithmetic is done on them.
      /// </summary>
      public string DataEmissaoUltimaNotaFiscal { get; set; }
      
      public string DataLimiteCredito { get; set; }
      
      public string DataMaiorAtrasoPago { get; set; }
      
      public string DataMaiorCompra { get; set; }
      
      public string DataMaiorCredito { get; set; }
      
      public string DataPrimeiraCompra { get; set; }
      
      public string DataUltimaCompra { get; set; }
      
      /// <summary>
      /// Stored beside DataLimiteCredito, but no expiry check is made here.
      /// </summary>
      public Decimal ValorLimiteCredito { get; set; }
      
      public Int32 QuantidadeAtrasos { get; set; }
      
      public Int32 QuantidadeComprasAPrazo { get; set; }
      
      public Int32 QuantidadeComprasAVista { get; set; }
      
      public String Observacao { get; set; }
      
      public Decimal ValorCompraPrazo { get; set; }
      
      public Decimal ValorCompraAVista { get; set; }
      
      public Decimal ValorCredito { get; set; }
      
      public Decimal ValorMaiorCompra { get; set; }
      
      public Decimal ValorMaiorAtrasoEmAberto { get; set; }
      
      public Decimal ValorMaiorAtrasoPago { get; set; }
      
      public Decimal ValorMaiorCredito { get; set; }
      
      public Decimal ValorAVencer { get; set; }
      
      public Decimal ValorVencido { get; set; }
      
      public Decimal ValorPedidoAguardandoFaturamento { get; set; }
      
      public Decimal ValorPrimeiraCompra { get; set; }
      
      public Decimal ValorUltimaCompra { get; set; }
      
      public Int32 QuantidadeDiasMaiorAtraso { get; set; }
      
      public Int32 QuantidadePagamentosAtrasados { get; set; }
      
      /// <summary>
      /// MediaAtraso and Pontualidade are supplied values; nothing here divides delays by payments
      /// to produce them.
      /// </summary>
      public Decimal MediaAtraso { get; set; }
      
      public Decimal Pontualidade { get; set; }

      public Int32 NumeroDiasUltimaCompra { get; set; }
      
      public Decimal ValorMedioCompra { get; set; }
      
      public Decimal CompraAtualXMedio { get; set; }
      
      public Int32 QuantidadeTotalCompra { get; set; }

      /// <summary>
      /// Not checked against ValorCompraPrazo plus ValorCompraAVista, nor QuantidadeTotalCompra
      /// against the two purchase counts.
      /// </summary>
      public Decimal ValorTotalCompras { get; set; }

      public Decimal Saldo { get; set; }
      #endregion
   }
}
