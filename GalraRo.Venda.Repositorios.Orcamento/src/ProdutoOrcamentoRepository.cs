/*
 * Lists products in the context of a budget (orcamento). ListarProdutosControleLote pages
 * lot-controlled products through an InvokeContext opened on the budget itself. Listar wraps the
 * base product search and makes ProdutoOrcamento its default result type. When the filter names a
 * budget, Listar loads it, forces its sales area into the filter and attaches it to each returned
 * item.
 */
using System.Linq;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Repositorios;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public class ProdutoOrcamentoRepository : ProdutoRepository, IProdutoOrcamentoRepository
    {
        public PageMessage<ProdutoControleLote> ListarProdutosControleLote(Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarProdutosControleLoteContract filtros)
        {
            using (var context = new InvokeContext(orcamento))
            {
                return context.List<ProdutoControleLote>((o, c) => o.ObterListaProdutosComLote(), filtros.TamanhoPagina, filtros.NumeroPagina, true);
            }
        }

        public override PageMessage<Entidades.Produto.Produto> Listar(FiltrosListarProdutosContract pesquisa, System.Type tipoDestino = null)
        {
            Entidades.Venda.Orcamento.Orcamento orcamento = null;

            // The budget has to be loaded before base.Listar runs, so that its sales area already
            // takes part in the search.
            if (!string.IsNullOrEmpty(pesquisa.IdentificadorOrcamento))
            {
                orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(pesquisa.IdentificadorOrcamento);
                pesquisa.AreaVenda = orcamento.AreaVenda;          // sobrescreve área de venda do filtro pela área que já está no orçamento
            }

            // A caller-supplied type is kept as is. If that type is not ProdutoOrcamento, the loop
            // below simply skips those items.
            var page = base.Listar(pesquisa, tipoDestino ?? typeof(ProdutoOrcamento));   // troca o tipo padrão Produto

            // Searches without a budget, and null or empty pages, are returned untouched.
            if (orcamento != null && page?.Entities != null && page.Entities.Any())
            {
                // seta orçamento na instância
                foreach (var produtoOrcamento in page.Entities)
                {
                    if (produtoOrcamento is ProdutoOrcamento po)
                        po.Orcamento = orcamento;
                }
            }

            return page;
        }
    }
}
