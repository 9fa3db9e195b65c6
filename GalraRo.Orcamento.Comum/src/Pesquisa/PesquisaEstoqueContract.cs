/*
 * Stock search filter with paging, a branch, an item code and a flag for returning every branch.
 */
namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaEstoqueContract : PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }

        public string Codigo { get; set; }

        public bool RetornaTodasAsFiliais { get; set; }

        public int FilialValidaRetiradaTransferencia { get; set; }
    }
}
