/*
 * Severity kinds of a budget inconsistency.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Orcamento.Comum.Enum
{
   public enum TipoInconsistenciaOrcamento
   {
      /// <summary>
      /// Values run implicitly from 0 for Erro to 5 for Validacao, and only labels are given, with
      /// no Value codes.
      /// </summary>
      [StringValue(Description = "Erro")]
      Erro,
      [StringValue(Description = "Pergunta")]
      Pergunta,
      [StringValue(Description = "Advertência")]
      Advertencia,
      [StringValue(Description = "Alerta")]
      Alerta,
      [StringValue(Description = "Pendência")]
      Pendencia,
      [StringValue(Description = "Validação")]
      Validacao
   }
}
