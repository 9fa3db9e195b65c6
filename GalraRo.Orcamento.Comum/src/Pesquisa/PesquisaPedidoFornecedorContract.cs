/*
 * Paged filter for supplier orders by branch and product code.
 */
namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaPedidoFornecedorContract : PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }

        public string CodigoProduto { get; set; }
    }
}
