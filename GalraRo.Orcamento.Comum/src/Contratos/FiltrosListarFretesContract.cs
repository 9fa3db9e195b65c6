/*
 * Extends PesquisaPadraoContract with only an IdentificadorOrcamento string.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FiltrosListarFretesContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }
    }
}
