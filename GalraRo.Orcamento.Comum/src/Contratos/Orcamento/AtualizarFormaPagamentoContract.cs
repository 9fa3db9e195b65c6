/*
 * Groups installments and budget items sent together when a budget's payment method is updated.
 */
using GalraRo.Comum.Enum;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
   public class AtualizarFormaPagamentoContract
   {
      #region "Propriedades"
      
      /// <summary>
      /// Neither list is created here, so both are null until set.
      /// </summary>
      public IList<ParcelaContract> Parcelas { get; set; }
     
      public IList<ItemOrcamentoContract> ItensOrcamento { get; set; }
     
      #endregion
   }
}
