using GalraRo.Core.Enums;

namespace GalraRo.Orcamento.Comum.Enum
{
   /// <summary>
   /// No explicit values are given, so the numbers follow declaration order; inserting a member
   /// shifts every later value.
   /// </summary>
   public enum TipoInconsistenciaOrcamento
   {
      [StringValue(Description = "Erro")]
      ERRO,
      [StringValue(Description = "Pergunta")]
      PERGUNTA,
      [StringValue(Description = "Advertência")]
      ADVERTENCIA,
      [StringValue(Description = "Alerta")]
      ALERTA,
      [StringValue(Description = "Pendência")]
      PENDENCIA
   }
}
