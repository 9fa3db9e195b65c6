/*
 * Extends PesquisaPadraoContract with a single IdentificadorOrcamento string field.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FiltrosListarProdutosControleLoteContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }
    }
}
