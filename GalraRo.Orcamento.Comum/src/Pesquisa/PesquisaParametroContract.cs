/*
 * Extends PesquisaPadraoContract with a single NomeInterno string filter.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaParametroContract : PesquisaPadraoContract
    {
        public string NomeInterno { get; set; }
    }
}
