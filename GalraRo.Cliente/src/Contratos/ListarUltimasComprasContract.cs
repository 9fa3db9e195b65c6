/*
 * Paged filter for ListarUltimasCompras, taking only a client code.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Cliente.Contratos
{
    public class ListarUltimasComprasContract : PesquisaPadraoContract
    {
        public int CodigoCliente { get; set; }
    }
}
