/*
 * Holds one label and value line of a customer's credit sheet.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class FichaCrediarioContract
   {
      #region "Propriedades"

      public string Descricao { get; set; }

      /// <summary>
      /// A string, so the value is shown as given.
      /// </summary>
      public String Valor { get; set; }
      #endregion
   }
}
