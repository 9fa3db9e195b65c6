// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix". ConfiguracaoFenix
// holds the settings shared by every object of the process: the return type of data and the
// default page size of lists.
namespace fenix
{
    public class ConfiguracaoFenix
    {
        internal static string TipoRetornoDados { get; private set; }
        internal static int TamanhoPagina { get; private set; }

        public bool DefinirTipoRetornoDados(string tipoRetornoDados)
        {
            TipoRetornoDados = tipoRetornoDados;
            return true;
        }

        public bool DefinirTamanhoPagina(int tamanho)
        {
            TamanhoPagina = tamanho;
            return true;
        }
    }
}
