/*
 * Open document filter kinds numbered 1 to 3, with no zero member.
 */
namespace GalraRo.Comum
{
    public enum TipoDocumentoAberto
    {
        ApenasAberto = 1,
        EmProtesto = 2,
        TituloVencido  =3
    }
}
