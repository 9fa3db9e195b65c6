/*
 * Lists one budget still open for a customer, with branch, number, date, value and seller.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class OrcamentoAbertoContract
   {
      #region "Propriedades"
      public string Filial { get; set; }

      public Int32 NumeroPedido { get; set; }
      public DateTime DataPedido { get; set; }
      public decimal ValorPedido { get; set; }

      /// <summary>
      /// Seller code and name are both strings.
      /// </summary>
      public string CodigoVendedor { get; set; }

      public string NomeVendedor { get; set; }
      #endregion
   }
}
