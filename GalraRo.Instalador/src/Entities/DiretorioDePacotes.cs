/*
 * Fixed root folder for installer packages and a path length limit of 259 characters.
 */
namespace GalraRo.Instalador.Entities
{
    public static class DiretorioDePacotes
    {
        public const string Raiz = @"C:\galraroWeb\pacotes-instalador";
        public const int LimiteDeCaminhoDoWindows = 259;
    }
}
