/*
 * Carries the markup, cost, margin and commission figures of a budget, each as a nullable double.
 * It derives from ContractBase. Null marks a value that was not supplied, which is kept apart from
 * a real zero. No figure here is computed from another, so any relation between them, such as
 * between real and gross markup, depends on the code that fills them.
 */
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
   public class ValoresMarkupContract : Core.ContractBase
   {
      /// <summary>
      /// The previous and current markup are both stored so they can be compared.
      /// </summary>
      public Nullable<Double> MarkupAnterior { get; set; }
      public Nullable<Double> MarkupAtual { get; set; }
      public Nullable<Double> CustoOrcamento { get; set; }
      public Nullable<Double> MakupMargemZero { get; set; }
      public Nullable<Double> MarkupReal { get; set; }
      /// <summary>
      /// Present-value and per-ml variants of the real markup are separate values, not derived here
      /// from MarkupReal.
      /// </summary>
      public Nullable<Double> MarkupRealValorPresente { get; set; }
      public Nullable<Double> MarkupRealPorMl { get; set; }
      public Nullable<Double> MarkupBruto { get; set; }
      public Nullable<Double> MarkupBrutoAVista { get; set; }
      public Nullable<Double> CustoUltimaPesquisa { get; set; }
      public Nullable<Double> PrecoVendaLiquida { get; set; }
      public Nullable<Double> TotalValorPresente { get; set; }
      public Nullable<Double> MargemLucro { get; set; }
      public Nullable<Double> MargemLucroReal { get; set; }
      public Nullable<Double> TotalMargemLucroAnterior { get; set; }
      public Nullable<Double> TotalMargemLucroMargemZero { get; set; }
      public Nullable<Double> Contribuicao { get; set; }
      public Nullable<Double> Comissao { get; set; }
   }
}
