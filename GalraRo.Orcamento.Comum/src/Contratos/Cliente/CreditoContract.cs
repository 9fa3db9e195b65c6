/*
 * Describes one credit document held by a customer, with its number, series, due date and amounts.
 */
using System;
using GalraRo.Core;


namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class CreditoContract
   {
      #region Propriedades

      public int Codigo { get; set; }
      
      public string Numero { get; set; }
      
      public string Serie { get; set; }
      
      public DateTime DataVencimento { get; set; }
      
      public Decimal CreditoTotal { get; set; }
      
      public Decimal CreditoUtilizado { get; set; }
      
      /// <summary>
      /// Stored as given; it is not computed here as CreditoTotal minus CreditoUtilizado.
      /// </summary>
      public Decimal CreditoDisponivel { get; set; }

      #endregion
   }
}
