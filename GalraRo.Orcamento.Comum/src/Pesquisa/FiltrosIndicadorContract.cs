/*
 * Extends PesquisaPadraoContract with IdentificadorOrcamento, Nome and a
 * SomenteIndicadoresRelacionadosPesquisa flag that is false by default.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class FiltrosIndicadorContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }
        public string Nome { get; set; }
        public bool SomenteIndicadoresRelacionadosPesquisa { get; set; }
    }
}
