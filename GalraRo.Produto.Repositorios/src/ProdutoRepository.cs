/*
 * Answers product queries from two sources: NHibernate QueryOver on Session for images,
 * references, statuses and single products, and InvokeContext objects opened over
 * FenixSession.GetCurrent(true) with a class name for stock, colours, classes and similar lookups.
 * Each InvokeContext method opens its own context in a using block, sets any filter fields or
 * setup calls on it before the query runs, and disposes it before returning. Paged methods pass
 * the contract's page size and page number straight to contexto.List. Three list methods are
 * cached through Spring's CacheResult attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Integracao.Fenix;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Estoque;
using GalraRo.Produto.Repositorios.Queries;
using GalraRo.Repositorios.Produto;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Estoque;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using Spring.Caching;

namespace GalraRo.Produto.Repositorios
{
    public class ProdutoRepository : RepositoryBase<Entidades.Produto.Produto>, IProdutoRepository
    {
        #region Constantes

        /// <summary>
        /// Class names handed to the InvokeContext constructor, choosing which class each context
        /// invokes; the strings are passed exactly as written, including the ones that start in
        /// lowercase.
        /// </summary>
        private const string ConsultarProdutosClasse = "CtrClassConsultaProdutos";
        private const string ConsultarEstoqueClasse = "CtrClassConsultaEstoque";
        private const string ConsultarAgregadosClasse = "CtrClassConsultaAgregados";
        private const string ConsultarSimilaresClasse = "CtrClassConsultaSimilares";
        private const string ConsultarReservasProdutoClasse = "CtrClassConsultaReserva";
        private const string ConsultarClasseProdutoClasse = "CtrClassPesquisarClasseProduto";
        private const string ConsultarPedidoClienteClasse = "CtrClassConsultaOrcamentosPendentes";
        private const string ConsultarEstoqueDepositoClasse = "CtrClassConsultaEstoqueDepositos";
        private const string ConsultarSistemaTintometricoClasse = "ctrClassConsultarSistemaTintometrico";
        private const string ConsultarDisponibilidadeClasse = "ctrClassConsultaDisponibilidade";
        private const string ConsultarTextoTecnicoClasse = "CtrClassConsultaTextoTecnico";
        private const string ConsultarProdutosForaEstoqueClasse = "ctrClassConsultaServico";
        private const string ProdutoTintaClasse = "ProdutoTinta";
        #endregion

        #region IProdutoRepository

        /// <summary>
        /// Returns one page of aggregates for the product code in pesquisa.Codigo, using the
        /// contract's page size and number.
        /// </summary>
        public PageMessage<ProdutoAgregado> ConsultarAgregados(FiltrosListarProdutosContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarAgregadosClasse, false))
            {
                return contexto.List<ProdutoAgregado>((x, c) => x.ConsultaAgregados(pesquisa.Codigo), pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }

        /// <summary>
        /// The three calls share one context and run in order: the product code is set through
        /// DefinirValor before the legend and the colour page are read. The same filtros object is
        /// filled in and returned.
        /// </summary>
        public GalraRo.Produto.Contratos.PesquisarCorContract ConsultarCores(GalraRo.Produto.Contratos.PesquisarCorContract filtros)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ProdutoTintaClasse, false))
            {
                contexto.Call(x => x.DefinirValor(filtros.CodigoProduto), true, false, null, true);

                filtros.Legenda = contexto.Read(x => x.ObterLegendaColunaAuxililarCor());

                var paginaCores = contexto.List<CorProduto>((x, c) => x.ConsultarCor(filtros.CodigoCorFabricante, filtros.DescricaoCor), filtros.TamanhoPagina, filtros.NumeroPagina, true);
                // A null page leaves CoresProduto null; otherwise the page is transformed into the
                // contract page type.
                filtros.CoresProduto = paginaCores == null ? null : paginaCores.Transform<PageMessage<GalraRo.Produto.Contratos.CorProdutoContract>>();

                return filtros;
            }
        }

        /// <summary>
        /// The cache key is a constant string and the method takes no arguments, so every call
        /// shares one cache entry.
        /// </summary>
        [CacheResult("ConsultarDisponibilidadeCache", "'ConsultarDisponibilidade'")]
        public IList<Disponibilidade> ConsultarDisponibilidade()
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarDisponibilidadeClasse, false))
            {
                return contexto.Execute<List<Disponibilidade>>((x, c) => x.Consultar(), true, true);
            }
        }

        public PageMessage<Entidades.Produto.Estoque.Estoque> ConsultarEstoque(FiltrosConsultarEstoqueContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarEstoqueClasse, false))
            {
                // Filters are set on the invoked object inside the callback before Consultar runs.
                // Filial and the all-filiais flag are always assigned, but product code and
                // internal code are only assigned when non-empty, so an empty value leaves that
                // field as it was instead of filtering on "".
                var retorno = contexto.List<Entidades.Produto.Estoque.Estoque>((x, c) =>
                {
                    x.cFiltroCodigoFilial = pesquisa.CodigoFilial;
                    if (!string.IsNullOrEmpty(pesquisa.Codigo))
                        x.cFiltroCodigoProduto = pesquisa.Codigo;
                    if (!string.IsNullOrEmpty(pesquisa.CodigoInterno))
                        x.cFiltroCodigoInternoProduto = pesquisa.CodigoInterno;
                    x.lRetornaTodasAsFiliais = pesquisa.RetornaTodasAsFiliais;

                    return x.Consultar();
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);

                return retorno;
            }
        }

        public double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarEstoqueDepositoClasse, false))
            {
                // Page size 100 and page number 1 are set on the context before the query, so only
                // that first page is read.
                contexto.Context.DefinirTamanhoPagina(100);
                contexto.Call(x => x.nNumeroDaPagina = 1, true, false, null, true);
                var retorno = contexto.Execute<List<EstoqueDeposito>>((x, c) => x.ConsultaEstoque(codigoProduto, codigoFilial), true, true);
                // A null or empty list yields 0; otherwise only the first entry's Quantidade is
                // returned. For example, three depot rows of 5, 2 and 7 return 5.
                return retorno != null ? retorno.Count > 0 ? retorno[0].Quantidade : 0 : 0;
            }
        }

        public PageMessage<PedidoCliente> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarPedidoClienteClasse, false))
            {
                // Pending orders are looked up by product and filial, and paged with the
                // contract's values.
                var retorno = contexto.List<PedidoCliente>((x, c) => x.ConsultaOrcamentos(pesquisa.CodigoProduto, pesquisa.CodigoFilial),
                                            pesquisa.TamanhoPagina,
                                            pesquisa.NumeroPagina,
                                            true);

                return retorno;
            }
        }

        public PageMessage<ReservaProduto> ConsultarReservasProduto(FiltrosListarProdutosContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarReservasProdutoClasse, false))
            {
                // Reservations are filtered by product code and filial, and paged with the
                // contract's values.
                var retorno = contexto.List<ReservaProduto>((x, c) => x.ConsultaReserva(pesquisa.Codigo, pesquisa.CodigoFilial),
                                            pesquisa.TamanhoPagina,
                                            pesquisa.NumeroPagina,
                                            true);

                return retorno;
            }
        }

        public PageMessage<ProdutoSimilar> ConsultarSimilares(FiltrosListarProdutosContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarSimilaresClasse, false))
            {
                // Similar products for pesquisa.Codigo, paged with the contract's values.
                return contexto.List<ProdutoSimilar>((x, c) => x.ConsultaSimilares(pesquisa.Codigo), pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }

        [CacheResult("ConsultarSistemaTintometricoCache", "'ConsultarSistemaTintometrico'")]
        public IList<SistemaTintometrico> ConsultarSistemaTintometrico()
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarSistemaTintometricoClasse, false))
            {
                // The query type is assigned on the context before Consultar runs. The cache key
                // is constant, so every call shares one cached list.
                contexto.Call(x => x.cTipoConsulta = "3", true, false, null, true);

                return contexto.Execute<List<SistemaTintometrico>>((x, c) => x.Consultar(), true, true);
            }
        }

        public bool ExisteImagem(string codigoProduto)
        {
            // Checks only the database images through ListarImagens(string), not the InvokeContext
            // path. A null or empty list gives false.
            var imagens = ListarImagens(codigoProduto);
            return imagens != null && imagens.Any();
        }

        [CacheResult("ListarClassesCache", "'ListarClassesCache'")]
        public IList<Entidades.Produto.Classe> ListarClasses()
        {
            // Requests page number 0 with size 1 and returns the page's Entities as a list, or
            // null when the page or its Entities is null.
            var result = PesquisarClasses(new PesquisaPadraoContract { NumeroPagina = 0, TamanhoPagina = 1 });
            return result?.Entities?.ToList();
        }

        public IList<StatusProduto> ListarStatusProdutos()
        {
            // Loads every StatusProduto row with no filter.
            return Session.QueryOver<StatusProduto>().List();
        }

        /// <summary>
        /// produto is dereferenced, so it must not be null. Without a DynamicInstance this falls
        /// back to the database query by codigoProduto, and codigoProduto is used only in that
        /// case.
        /// </summary>
        public IList<ImagemProduto> ListarImagens(Entidades.Produto.Produto produto, string codigoProduto)
        {
            if (produto.DynamicInstance == null)
                return ListarImagens(codigoProduto);

            using (var contexto = new InvokeContext(produto))
            {
                // Reads image links through a context built from the product itself. A null page
                // or null Entities returns null instead of an empty list.
                var imagens = contexto.List<ImagemProduto>((x, c) => x.ObterListaLinkImagem(), false);
                return imagens?.Entities?.ToList();
            }
        }

        public IList<ImagemProduto> ListarImagens(string codigoProduto)
        {
            // Filters on the associated product's Codigo, returning an empty list when nothing
            // matches.
            return Session.QueryOver<ImagemProduto>()
                .Where(q => q.Produto.Codigo == codigoProduto)
                .List();
        }

        public IList<OutrasReferencias> ListarOutrasReferencias(string codigoProduto)
        {
            return Session.QueryOver<OutrasReferencias>()
                .Where(q => q.Produto.Codigo == codigoProduto)
                .List();
        }


        public string ConsultarJaExisteOutraReferencia(string referencia, string codigoProduto)
        {
            OutrasReferencias outrasReferenciasAlias = null;
            // Finds a product other than codigoProduto that already uses this reference. Take(1)
            // caps the result at one code, and null means the reference is free. For example, if
            // reference "X" is held by products A and B, asking with A returns B.
            return Session.QueryOver(() => outrasReferenciasAlias)
                   .Where(() => outrasReferenciasAlias.Referencia == referencia)
                   .Where(() => outrasReferenciasAlias.Produto.Codigo != codigoProduto)
                   .Select(Projections.Property(() => outrasReferenciasAlias.Produto.Codigo))
                   .Take(1)
                   .SingleOrDefault<string>();
        }

        public virtual PageMessage<Entidades.Produto.Produto> Listar(FiltrosListarProdutosContract filtros, Type tipoDestino = null)
        {
            // Filtering and paging are delegated to ListarProdutosQuery over the current Session;
            // tipoDestino is passed through unchanged.
            var filtrador = new ListarProdutosQuery(Session, filtros, tipoDestino);
            return filtrador.Page();
        }

        public IList<ProdutoForaEstoque> ListarProdutosForaEstoque()
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarProdutosForaEstoqueClasse, false))
            {
                // Lists every item with no filter set, unlike ObterProdutoForaEstoque, which sets
                // cFiltroCodigo first.
                return contexto.Execute<List<ProdutoForaEstoque>>((x, c) => x.Consultar(), true, true);
            }
            
        }

        public Entidades.Produto.Produto Obter(string codigo)
        {
            // Expects at most one product per code and returns null when none matches.
            return Session.QueryOver<Entidades.Produto.Produto>()
                          .Where(p => p.Codigo == codigo)
                          .SingleOrDefault();

        }

        public Entidades.Produto.Produto ObterProdutoForaEstoque(string codigoProduto)
        {
            Entidades.Produto.Produto produto = null;

            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarProdutosForaEstoqueClasse, false))
            {
                // The code filter is set on the context before Consultar, and only the first
                // returned item is used.
                contexto.Call(x => x.cFiltroCodigo = codigoProduto, true, false, null, true);

                var retorno = contexto.Execute<List<ProdutoForaEstoque>>((x, c) => x.Consultar(), true, true)?.FirstOrDefault();
                
                if (retorno != null)
                {
                    // The item's Codigo fills both CodigoProduto and Referencia, and only these
                    // five fields are set. Null is returned when the query finds nothing.
                    produto = new Entidades.Produto.Produto();
                    produto.CodigoProduto = retorno.Codigo;
                    produto.Referencia = retorno.Codigo;
                    produto.Descricao = retorno.Descricao;
                    produto.Unidade1 = retorno.Unidade;
                    produto.Preco = retorno.PrecoUnitario;
                }

                return produto;
            }
        }

        public PageMessage<Entidades.Produto.Classe> PesquisarClasses(PesquisaPadraoContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true), ConsultarClasseProdutoClasse, false))
            {
                // Pesquisar takes no filters, so only the contract's page size and number affect
                // the result.
                return contexto.List<Entidades.Produto.Classe>((x, c) => x.Pesquisar(), pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }

        public string PesquisarUltimoCodigo()
        {
            Entidades.Produto.Produto produtoAlias = null;
            // Max over Codigo compares text, not numbers, so "9" ranks above "10". The result is
            // null when there are no products.
            return Session.QueryOver<Entidades.Produto.Produto>(() => produtoAlias)
                .Select(Projections.Max(() => produtoAlias.Codigo)).SingleOrDefault<string>();
        }

        #endregion
    }
}
