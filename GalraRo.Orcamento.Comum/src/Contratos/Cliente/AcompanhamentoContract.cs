/*
 * Records one follow-up entry for a customer, with its date, note, the user who made it and its
 * kind.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class AcompanhamentoContract
   {
      #region "Propriedades"
      public int Codigo { get; set; }
      public DateTime Data { get; set; }
      public string Observacao { get; set; }
      public string Usuario { get; set; }
      public string Tipo { get; set; }
      #endregion
   }
}
