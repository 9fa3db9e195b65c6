/*
 * Describes one payment installment of a budget: its document type, value, due date and bank data
 * for cheques.
 */
using GalraRo.Comum.Enum;
using System;

namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
   public class ParcelaContract
   {
      #region "Propriedades"
      public int Codigo { get; set; }

      public int IdTipoDocumento { get; set; }

      /// <summary>
      /// The typed Tipo sits beside the free-text DescricaoTipo, and the two are not kept in step
      /// here.
      /// </summary>
      public TipoParcela Tipo { get; set; }

      public string DescricaoTipo { get; set; }

      public string Documento { get; set; }
      
      public Double Valor { get; set; }
      
      /// <summary>
      /// Nullable, so an installment may have no due date.
      /// </summary>
      public DateTime? Vencimento { get; set; }
      
      public string CodigoCMC7 { get; set; }

      public string NumeroDocumento { get; set; }

      public string NumeroBanco { get; set; }

      public string NumeroAgencia { get; set; }

      public string NumeroConta { get; set; }

      /// <summary>
      /// Nullable, so null means no carrier account is set.
      /// </summary>
      public int? ContaPortadora { get; set; }

      public bool EntregarDocumentoPagamentoNaEntrega { get; set; }

      /// <summary>
      /// Holds a position set by the caller; nothing here numbers installments.
      /// </summary>
      public int Index { get; set; }
      #endregion
   }
}
