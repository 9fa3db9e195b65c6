/*
 * Represents one row of a budget list screen with order data, customer, seller, status and flags
 * for edit and duplicate. It derives from ContractBase and adds one computed property that turns
 * the express delivery number into text.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Orcamento
{
   public class OrcamentoListaContract : ContractBase
   {
      #region Propriedades

      public DateTime DataPedido { get; set; }
      public Nullable<Int32> EntregaExpressa { get; set; }
      /// <summary>
      /// Shows "Sim" only when EntregaExpressa is exactly 1; 0, 2 or null all give "Não", because a
      /// null nullable compared with 1 is false.
      /// </summary>
      public string EntregaExpressaDescricao
      {
         get
         {
            return this.EntregaExpressa == 1 ? "Sim" : "Não";
         }
      }

      public string Filial { get; set; }

      public int NumeroPedido { get; set; }

      public int OidTpO { get; set; }

      public string RazaoSocialCliente { get; set; }

      public string SituacaoMontagem { get; set; }

      public string SituacaoVenda { get; set; }

      public int TemConjunto { get; set; }

      public decimal ValorPedido { get; set; }

      public string Vendedor { get; set; }

      /// <summary>
      /// Each permission comes with a justification string, kept separately and not filled from the
      /// flag here.
      /// </summary>
      public bool PermiteAlterar { get; set; }

      public string JustificativaAlterar { get; set; }

      public bool PermiteDuplicar { get; set; }

      public String JustificativaDuplicar { get; set; }

      public bool selecionado { get; set; }

      #endregion
   }
}
