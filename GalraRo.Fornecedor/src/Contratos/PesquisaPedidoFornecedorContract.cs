/*
 * Search filter for ConsultarPedidoFornecedor, adding branch and product codes to the shared
 * search contract.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Fornecedor.Contratos
{
    public class PesquisaPedidoFornecedorContract : PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }

        public string CodigoProduto { get; set; }
    }
}
