/*
 * Serves product lookups made while editing an Orcamento: offer listings, product search, a check
 * for whether a product is already in the quote, and per-branch stock for an item.
 * ListarOfertasProduto replaces the caller's area and branch filters with the quote's values. The
 * GRUPO_OFERTAS parameter then decides whether Promocao or Oferta data is read. PesquisarProdutos
 * takes its branch from the quote when an identifier is given, and otherwise from the logged-in
 * user. The two list methods run in read-only transactions.
 */
using System.Collections.Generic;
using GalraRo.Comum.Contratos;
using Spring.Transaction.Interceptor;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Entidades.Seguranca;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Preco;
using GalraRo.Regras.Seguranca;
using GalraRo.Repositorios.Produto;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.Orcamento.Produto;

namespace GalraRo.Venda.Servicos
{
    public class ProdutoOrcamentoService : IProdutoOrcamentoService
    {
        [Transaction(ReadOnly = true)]
        public PageMessage<OfertaProdutoContract> ListarOfertasProduto(string identificadorOrcamento, FiltrosListarOfertasProdutoContract filtros)
        {
            #region [Regras]
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Any area list or branch the caller put in the filter is replaced by the quote's own,
            // so offers are always searched for the quote's AreaVenda and Filial.
            filtros.CodigosAreaVenda = new List<int> {orcamento.AreaVenda};
            filtros.CodigoFilial = orcamento.Filial.Codigo;
            // When GRUPO_OFERTAS equals "S", offers come from the Promocao repository. Otherwise
            // they come from the Oferta repository. Both branches yield the same contract type.
            var isGrupoOfertas = Parametro.Igual("GRUPO_OFERTAS", "S", false);
            PageMessage<OfertaProdutoContract> ofertaProdutoContract;
            #region [Produtos Promocao]
            if (isGrupoOfertas)
            {
                var retorno = DomainBaseRepository<Promocao, IPromocaoRepository>.Repository.ListarPromocoesProduto(filtros);
                // An empty or null page throws RegisterNotFoundException, so callers never receive
                // an empty offer list.
                if (retorno == null || !retorno.HasEntities)
                    throw new RegisterNotFoundException();
                ofertaProdutoContract = retorno.Transform<PageMessage<OfertaProdutoContract>>();
            }
            #endregion
            #region [Produtos Oferta]
            else
            {
                var retorno = DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ListarOfertasProduto(filtros);
                if (retorno == null || !retorno.HasEntities)
                    throw new RegisterNotFoundException();
                ofertaProdutoContract = retorno.Transform<PageMessage<OfertaProdutoContract>>();
            }
            #endregion


            if (ofertaProdutoContract.HasEntities)
            {
                // Unless LISTA_OFERTA_POR_CONDICAO_PAGAMENTO equals "S", every offer is returned
                // with FormasPagamento set to null.
                if (!Parametro.Igual("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO", "S", false))
                {
                    foreach (var oferta in ofertaProdutoContract.Entities)
                    {
                        oferta.FormasPagamento = null;
                    }
                }
            }
            #endregion

            return ofertaProdutoContract;
        }

        [Transaction(ReadOnly = true)]
        public PageMessage<GalraRo.Produto.Contratos.ProdutoContract> PesquisarProdutos(GalraRo.Produto.Contratos.FiltrosListarProdutosContract pesquisa)
        {

            Entidades.Venda.Orcamento.Orcamento orcamento = null;
            #region [Regras]
            // The branch used to filter the search depends on where it comes from. With a quote
            // identifier it is the quote's Filial; without one it is the logged-in user's Filial,
            // or null when no user is returned.
            if (!string.IsNullOrEmpty(pesquisa.IdentificadorOrcamento))
            {
                orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(pesquisa.IdentificadorOrcamento);
                pesquisa.CodigosFilialOrcamento = orcamento.Filial.Codigo;
            }
            else
            {
                var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();
                pesquisa.CodigosFilialOrcamento = usuario?.Filial.Codigo;
            }
            #endregion

            // The same filter object, now with CodigosFilialOrcamento set, is passed to the
            // repository with null as its second argument.
            var produtos = ProdutoOrcamento.Repository.Listar(pesquisa, null);

            #region [Produtos repetidos no orçamento]
            // Runs only when a quote was loaded, and before Transform. Anything it sets on the
            // entities is therefore carried into the returned contracts.
            orcamento?.VerificarProdutosRepetidos(produtos?.Entities);
            #endregion

            // A null page from the repository is returned as null.
            return produtos?.Transform<PageMessage<GalraRo.Produto.Contratos.ProdutoContract>>();
        }

        public bool ProdutoAdicionadoOrcamento(ProdutoAdicionadoOrcamentoContract produto)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(produto.IdentificadorOrcamento);
            // A null or empty CodigoCorTinta checks by product code alone. Otherwise the check
            // also matches the paint color code.
            return string.IsNullOrEmpty(produto.CodigoCorTinta)
                ? orcamento.ProdutoAdicionado(produto.CodigoProduto)
                : orcamento.ProdutoAdicionado(produto.CodigoProduto, produto.CodigoCorTinta);
        }

        public GalraRo.Produto.Contratos.ProdutoFiliaisContract ListarEstoqueFiliaisProduto(string identificadorOrcamento, int identificador)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The item is looked up by its identifier within this quote. The stock contract comes
            // straight from the item, with no Transform step here.
            var item = orcamento.ObterItem(identificador);
            return item.ListarEstoquesFiliais();
        }

    }
}
