/*
 * Paged filter for ListarHistoricoLimiteCredito, taking a single client code.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Cliente.Contratos
{
    public class ListarHistoricoLimiteCreditoContract : PesquisaPadraoContract
    {
        public int CodigoCliente { get; set; }
    }
}
