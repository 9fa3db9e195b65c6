/*
 * Standard search contract extended with a single NomeInterno filter string.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class PesquisaParametroContract : PesquisaPadraoContract
    {
        public string NomeInterno { get; set; }
    }
}
