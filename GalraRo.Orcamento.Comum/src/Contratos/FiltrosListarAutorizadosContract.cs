/*
 * Extends PesquisaPadraoContract with an IdentificadorOrcamento and a Nome filter string.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FiltrosListarAutorizadosContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }
        public string Nome { get; set; }
    }
}
