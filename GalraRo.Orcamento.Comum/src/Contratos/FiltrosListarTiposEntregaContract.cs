/*
 * Extends PesquisaPadraoContract with just an IdentificadorOrcamento string.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FiltrosListarTiposEntregaContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }
    }
}
