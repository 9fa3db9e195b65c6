/*
 * Base for the search filters, carrying the page size and page number.
 */
namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaPadraoContract
    {
        public int TamanhoPagina { get; set; }

        public int NumeroPagina { get; set; }
    }
}
