/*
 * Made-to-order sale modes.
 */
namespace GalraRo.Orcamento.Comum.Enum
{
   public enum TipoVendaSobEncomenda
   {
      /// <summary>
      /// Zero is the default, so an unset value reads as no made-to-order sale.
      /// </summary>
      NaoHaEncomenda = 0,
      Automatica = 1,
      Manual = 2,
   }
}
