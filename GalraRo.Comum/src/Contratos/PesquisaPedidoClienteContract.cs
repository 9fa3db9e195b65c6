/*
 * Customer order search by branch code and product code, with inherited paging.
 */
namespace GalraRo.Comum.Contratos
{
    public class PesquisaPedidoClienteContract : PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }

        public string CodigoProduto { get; set; }
    }
}
