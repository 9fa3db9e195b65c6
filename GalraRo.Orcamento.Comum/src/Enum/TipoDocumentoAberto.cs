/*
 * Kinds of open documents, starting at 1.
 */
namespace GalraRo.Orcamento.Comum.Enum
{
   public enum TipoDocumentoAberto
   {
      /// <summary>
      /// Zero names no member, so default(TipoDocumentoAberto) matches none.
      /// </summary>
      ApenasAberto = 1,
      EmProtesto = 2,
      TituloVencido = 3,
   }
}
