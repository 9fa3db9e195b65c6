/*
 * Same shape as the customer-order filter, for supplier orders, with paging.
 */
namespace GalraRo.Comum.Contratos
{
    public class PesquisaPedidoFornecedorContract : PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }

        public string CodigoProduto { get; set; }
    }
}
