using System;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorio.Fenix;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    /// <summary>
    /// Reads quote-item products from the external system and ties catalogue product pages to the
    /// quote named in the search.
    /// </summary>
    public class ProdutoOrcamentoRepository : GalraRo.Dominio.Repositorio.Fenix.ProdutoRepository, IProdutoOrcamentoRepository
    {
        public GalraRo.Dominio.Entidades.Produto Obter(ItemOrcamento itemOrcamento)
        {
            using (var context = new InvokeContext(itemOrcamento, true))
            {
                // The raw product object is read once and passed to each later read, so every
                // field comes from the same product.
                var produto = context.Read(i => i.oProduto);

                // Codigo and CodigoProduto/Referencia come from different reads; Referencia
                // repeats the product code read.
                var retorno = new GalraRo.Dominio.Entidades.Produto(produto)
                {
                    Codigo = context.Read(i => i.ObterIdProduto(), i => produto),
                    CodigoProduto = context.Read(i => i.ObterCodigoProduto(), i => produto),
                    Referencia = context.Read(i => i.ObterCodigoProduto(), i => produto),
                    Descricao = context.Read(i => i.ObterDescricaoProduto(), i => produto),
                    Preco = context.Read(i => i.ObterPrecoVenda(), i => produto, 0),
                    Unidade1 = context.Read(i => i.ObterUnidade1(), i => produto),
                    Unidade2 = context.Read(i => i.ObterUnidade2(), i => produto),
                    Classe = new GalraRo.Dominio.Entidades.Classe
                    {
                        Descricao = context.Read(i => i.ObterClasseDoProduto(), i => produto)
                    },
                };
                
                return retorno;
            }
        }

        public override PageMessage<GalraRo.Dominio.Entidades.Produto> ListarProdutos(PesquisaProdutoContract pesquisa, Type tipoDestino = null)
        {
            // The quote is loaded before the page so every product on the page shares this one
            // quote instance; a search without a quote (as ProdutoService allows) carries none.
            var orcamento = string.IsNullOrEmpty(pesquisa.IdentificadorOrcamento) ? null : Entidades.Orcamento.Orcamento.Obter(pesquisa.IdentificadorOrcamento);
            // Without a target type, entities are built as ProdutoOrcamento so they can carry the
            // quote (its prices are the quote's); without a quote, as plain products.
            var pagina = base.ListarProdutos(pesquisa, tipoDestino ?? (orcamento != null ? typeof(ProdutoOrcamento) : null));
            if (pagina?.Entities != null && pagina.Entities.Any())
            {
                foreach (var o in pagina.Entities)
                {
                    // Entities of any other type are left without a quote.
                    if (o is ProdutoOrcamento produto)
                        produto.Orcamento = orcamento;
                }
            }
            return pagina;
        }
    }
}
