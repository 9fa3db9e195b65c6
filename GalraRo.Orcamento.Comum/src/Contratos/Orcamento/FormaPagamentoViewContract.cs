/*
 * Feeds a payment screen with selectable payment methods and document types, the chosen ones and
 * the installments.
 */
using GalraRo.Comum.Contratos;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
   public class FormaPagamentoViewContract
   {
      #region "Propriedades"
      /// <summary>
      /// Nullable, so null means nothing chosen yet.
      /// </summary>
      public int? CodigoFormaPagamento { get; set; }

      public int? CodigoTipoDocumento { get; set; }

      /// <summary>
      /// No list is created here; each stays null until assigned.
      /// </summary>
      public IList<FormaPagamentoContract> FormasPagamento { get; set; }

      public IList<TipoDocumentoContract> TiposDocumento { get; set; }

      public IList<ParcelaContract> Parcelas { get; set; }
      #endregion
   }
}
