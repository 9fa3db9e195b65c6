/*
 * Extends PesquisaPadraoContract with IdentificadorOrcamento and an int CodigoObjetoItemOrcamento,
 * which is 0 when unset.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class FiltrosListarLotesProdutoContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }
        public int CodigoObjetoItemOrcamento { get; set; }
    }
}
