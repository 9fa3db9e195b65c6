/*
 * Combines IProdutoRepository with IRepositoryBase over Entidades.Produto.Produto, so
 * implementations carry both contracts, and adds one paged ProdutoControleLote listing scoped by
 * an Orcamento and a filter contract.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Produto.Contratos;
using GalraRo.Repositorios.Produto;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("ProdutoOrcamentoRepository")]
    public interface IProdutoOrcamentoRepository: IProdutoRepository, IRepositoryBase<Entidades.Produto.Produto>
    {
        PageMessage<ProdutoControleLote> ListarProdutosControleLote(Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarProdutosControleLoteContract filtros);
    }
}
