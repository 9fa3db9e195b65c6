/*
 * Paged filter for customer orders by branch and product code.
 */
namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaPedidoClienteContract : PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }

        public string CodigoProduto { get; set; }
    }
}
