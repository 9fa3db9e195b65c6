/*
 * Identifies one branch by internal number, code, name and identifier.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
   public class FilialContract
   {
      #region "Propriedades"

      /// <summary>
      /// An int key, separate from the string Codigo.
      /// </summary>
      public int Oid { get; set; }

      public string Codigo { get; set; }

      public string Nome { get; set; }

      public string Identificador { get; set; }
      #endregion
   }
}
