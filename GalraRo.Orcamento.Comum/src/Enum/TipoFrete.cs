/*
 * Freight types whose numbers match their StringValue codes.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Orcamento.Comum.Enum
{
   public enum TipoFrete
   {
      /// <summary>
      /// Every Value equals its member's number as text, for example "9" for SemFrete = 9.
      /// </summary>
      [StringValue(Value = "1", Description = "Por conta do emitente")]
      PorContaEmitente = 1,
      [StringValue(Value = "2", Description = "Por conta do destinatário")]
      PorContaDestinatario = 2,
      [StringValue(Value = "3", Description = "Por conta de terceiros")]
      PorContaTerceiros = 3,
      /// <summary>
      /// The numbering skips 4 to 8 and goes to 9.
      /// </summary>
      [StringValue(Value = "9", Description = "Sem frete")]
      SemFrete = 9
   }
}
