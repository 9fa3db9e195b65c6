/*
 * Extends PesquisaPadraoContract with CodigoFilial and CodigoProduto, both kept as strings.
 */
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Comum.Pesquisa
{
    public class PesquisaEstoqueDepositoContract : PesquisaPadraoContract
    {
        public string CodigoFilial { get; set; }
        public string CodigoProduto { get; set; }
    }
}
