/*
 * Seller-list filter by IdentificadorOrcamento, code and name, inheriting page size and number
 * from PesquisaPadraoContract.
 */
namespace GalraRo.Comum.Contratos
{
    public class FiltrosListarVendedoresContract : PesquisaPadraoContract
    {
        public string IdentificadorOrcamento { get; set; }

        public string Codigo { get; set; }

        public string Nome { get; set; }
    }
}
