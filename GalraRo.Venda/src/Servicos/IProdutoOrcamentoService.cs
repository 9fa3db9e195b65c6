/*
 * Declares the product operations that a quote uses: two paged searches, a yes-or-no check on a
 * product added to a quote, and a stock listing by branch.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Produto.Contratos.Preco;
using GalraRo.Venda.Contratos.Orcamento.Produto;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// Products and offers searched for a quote (cut from ProdutoOrcamentoService).
    /// </summary>
    [ObjectMap("ProdutoOrcamentoService")]
    public interface IProdutoOrcamentoService
    {
        PageMessage<OfertaProdutoContract> ListarOfertasProduto(string identificadorOrcamento, FiltrosListarOfertasProdutoContract filtros);

        PageMessage<GalraRo.Produto.Contratos.ProdutoContract> PesquisarProdutos(GalraRo.Produto.Contratos.FiltrosListarProdutosContract pesquisa);

        bool ProdutoAdicionadoOrcamento(ProdutoAdicionadoOrcamentoContract produto);

        /// <summary>
        /// Takes both the quote's string identifier and an int identifier, and returns one contract
        /// rather than a page.
        /// </summary>
        GalraRo.Produto.Contratos.ProdutoFiliaisContract ListarEstoqueFiliaisProduto(string identificadorOrcamento, int identificador);
    }
}
