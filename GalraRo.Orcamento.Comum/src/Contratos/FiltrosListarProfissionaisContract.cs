/*
 * Extends PesquisaPadraoContract with IdentificadorOrcamento plus Codigo and Nome, all kept as
 * strings.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FiltrosListarProfissionaisContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}
