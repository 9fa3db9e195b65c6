/*
 * Paging base for the search filters shown: page size and page number.
 */
namespace GalraRo.Comum.Contratos
{
    public class PesquisaPadraoContract
    {
        public int TamanhoPagina { get; set; }

        public int NumeroPagina { get; set; }
    }
}
