/*
 * Holds a customer's credit limit as text, its credit type and a monthly limit.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class LimiteCreditoContract
   {
      #region "Propriedades"
      
      public string Limite { get; set; }

      public string TipoCredito { get; set; }

      /// <summary>
      /// Decimal, while Limite above is a string.
      /// </summary>
      public decimal LimiteMensal { get; set; }
      #endregion
   }
}
