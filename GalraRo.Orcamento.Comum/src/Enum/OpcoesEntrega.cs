/*
 * Delivery options, each tagged with a label and a one-letter code.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Orcamento.Comum.Enum
{
   public enum OpcoesEntrega
   {
      /// <summary>
      /// Takes the implicit value 0, while its stored code is "I".
      /// </summary>
      [StringValue(Description = "Imediato", Value = "I")]
      Imediato,
      [StringValue(Description = "Posterior", Value = "P")]
      Posterior
   }
}
