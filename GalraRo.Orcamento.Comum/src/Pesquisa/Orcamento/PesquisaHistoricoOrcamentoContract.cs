/*
 * Extends PesquisaPadraoContract with CodigoFilial, SenhaVendedor and an int NumeroPedido that
 * reads 0 when unset.
 */
namespace GalraRo.Orcamento.Comum.Pesquisa.Orcamento
{
    public class PesquisaHistoricoOrcamentoContract : GalraRo.Comum.Contratos.PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }
        public string SenhaVendedor { get; set; }
        public int NumeroPedido { get; set; }
    }
}
