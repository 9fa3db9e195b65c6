/*
 * Carries one open financial document of a customer, such as a title with its amounts, dates,
 * origin budget and collection status. Dates are kept as strings and amounts as decimals.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class DocumentoContract
   {
      #region "Propriedades"

      public String CodigoCliente { get; set; }

      public String Numero { get; set; }
      
      /// <summary>
      /// Text, not DateTime, so it is never parsed or validated here.
      /// </summary>
      public string Vencimento { get; set; }
      
      public Decimal Valor { get; set; }
      
      public Decimal Atraso { get; set; }
      
      public Decimal Creditos { get; set; }
      
      public Decimal Encargos { get; set; }
      
      public Decimal Desconto { get; set; }
      
      /// <summary>
      /// Stored independently; it is not derived here from Valor, Encargos, Creditos or Desconto.
      /// </summary>
      public Decimal ValorTotal { get; set; }
      
      public string Descricao { get; set; }
      
      public string Historico { get; set; }
      
      public string DataEmissao { get; set; }
      
      public string NumeroOrcamento { get; set; }
      
      public string Vendedor { get; set; }
      
      public string LocalPortador { get; set; }
      
      public string SituacaoCobranca { get; set; }
      
      public string CartorioProtesto { get; set; }
      
      public int TipoDocumento { get; set; }

       #endregion
   }
}
