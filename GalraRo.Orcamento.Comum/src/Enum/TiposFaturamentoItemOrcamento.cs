/*
 * Item billing types, each code matching its number.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Orcamento.Comum.Enum
{
   public enum TiposFaturamentoItemOrcamento
   {
      /// <summary>
      /// The Value string "0" and the number 0 coincide, as do "1" and 1 for DiretoCliente.
      /// </summary>
      [StringValue(Description = "Transferência", Value = "0")]
      Transferencia = 0,
      [StringValue(Description = "Direto para o cliente", Value = "1")]
      DiretoCliente = 1,
   }
}
