/*
 * Stock search filter: branch code, a code, an all-branches switch and the integer
 * FilialValidaRetiradaTransferencia, plus inherited paging.
 */
namespace GalraRo.Comum.Contratos
{
    public class PesquisaEstoqueContract : PesquisaPadraoContract    
    {
        public string CodigoFilial { get; set; }

        public string Codigo { get; set; }

        public bool RetornaTodasAsFiliais { get; set; }

        public int FilialValidaRetiradaTransferencia { get; set; }
    }
}
