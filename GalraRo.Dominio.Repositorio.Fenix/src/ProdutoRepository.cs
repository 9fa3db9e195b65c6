/*
 * Serves product data from two sources: NHibernate queries on the local database through the
 * inherited Session, and calls into Fenix integration classes through InvokeContext, most of them
 * named by the string constants at the top. ListarProdutos is the main path. It records the search
 * in history, builds a QueryOver with left joins, adds one restriction per filled search field,
 * and picks an ordering from system parameters. It then projects columns and per-branch stock
 * subqueries and returns one page, throwing when that page is empty. Obter reuses ListarProdutos
 * with a page size of 1. The Fenix methods open a context, set filters on the remote instance,
 * then return a page or a list; three of the list results are cached under fixed keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using GalraRo.Spring.Data.NHibernate;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using GalraRo.Data.Pagging;
using GalraRo.Core.Exceptions;
using GalraRo.Data.NHibernate.Transform;
using GalraRo.Core;
using GalraRo.Integracao.Fenix;
using Spring.Caching;
using System.Data;
using GalraRo.Comum;
using NHibernate.Type;
using GalraRo.Dominio.Regras;
using GalraRo.Comum.Enum;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    /// <summary>
    /// NHibernate queries run on Session, supplied by RepositoryBase; Fenix calls take their
    /// session from FenixSession.GetCurrent() at call time.
    /// </summary>
    public class ProdutoRepository : RepositoryBase<Entidades.Produto>, IProdutoRepository
    {
        #region Const
        /// <summary>
        /// Each constant is the Fenix class name handed to InvokeContext by one consulting method;
        /// the name must match the remote class exactly.
        /// </summary>
        private const string ConsultarProdutosClasse = "CtrClassConsultaProdutos";
        private const string ConsultarEstoqueClasse = "CtrClassConsultaEstoque";
        private const string ConsultarAgregadosClasse = "CtrClassConsultaAgregados";
        private const string ConsultarSimilaresClasse = "CtrClassConsultaSimilares";
        private const string ConsultarReservasProdutoClasse = "CtrClassConsultaReserva";
        private const string ConsultarClasseProdutoClasse = "CtrClassPesquisarClasseProduto";
        private const string ConsultarFornecedorClasse = "CtrClassConsultaFornecedor";
        private const string ConsultarPedidoFornecedorClasse = "CtrClassConsultaPedidoFornecedor";
        private const string ConsultarPedidoClienteClasse = "CtrClassConsultaOrcamentosPendentes";
        private const string ConsultarEstoqueDepositoClasse = "CtrClassConsultaEstoqueDepositos";
        private const string ConsultarSistemaTintometricoClasse = "ctrClassConsultarSistemaTintometrico";
        private const string ConsultarDisponibilidadeClasse = "ctrClassConsultaDisponibilidade";
        private const string ConsultarTextoTecnicoClasse = "CtrClassConsultaTextoTecnico";
        private const string ConsultarProdutosForaEstoqueClasse = "ctrClassConsultaServico";
        /// <summary>
        /// Used only by ConsultarCores, which works on the product-paint class.
        /// </summary>
        private const string ProdutoTintaClasse = "ProdutoTinta";

        #endregion

        #region ConsultarProdutos
        /// <summary>
        /// Returns null for a null or empty code without querying. When no product matches,
        /// ListarProdutos throws DomainLayerException, so that exception reaches the caller instead
        /// of a null.
        /// </summary>
        public Entidades.Produto Obter(string codigo)
        {
            if (string.IsNullOrEmpty(codigo))
                return null;

            // TamanhoPagina = 1 keeps the page to one row. NumeroPagina stays at the contract
            // default, which also decides whether GravarHistoricoFiltro writes a history entry.
            var pesquisa = new PesquisaProdutoContract
            {
                Codigo = codigo,
                TamanhoPagina = 1
            };

            var resultado = ListarProdutos(pesquisa);

            // Guards against a null page or a null or empty entity list before taking the first
            // item.
            if (resultado?.Entities == null || !resultado.Entities.Any())
                return null;

            return resultado.Entities.FirstOrDefault();
        }
        #endregion

        #region ListarProdutos

        /// <summary>
        /// tipoDestino lets the DeepTransformer build a subtype or another result type from the
        /// same projection; null means Produto. Throws DomainLayerException instead of returning an
        /// empty page.
        /// </summary>
        public virtual PageMessage<Entidades.Produto> ListarProdutos(PesquisaProdutoContract pesquisa, Type tipoDestino = null)
        {
            // Resolves the branch used for distribution-centre stock: the user's priority branch
            // if one exists, otherwise usuario.CodigoFilial. That fallback dereferences usuario,
            // so a logged user is required whenever no priority branch is found.
            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();
            var filialUsuarioPrioritaria = DomainBase<Filial, IFilialRepository, IFilialRules>.Repository.ObterFilialPrioritariaUsuario(usuario);
            var codigoFilial = filialUsuarioPrioritaria?.Codigo ?? usuario.CodigoFilial;

            // Runs before the query, so a search that ends in "Nenhum registro encontrado." is
            // still recorded. It also overwrites pesquisa.IdentificadorOrcamento on the caller's
            // object.
            GravarHistoricoFiltro(pesquisa);

            // PREENCHIMENTO DO RESULTADO
            Entidades.Produto produto = null;
            // These null locals exist only as alias targets in the QueryOver lambdas; they are
            // never assigned. The produto local just above is the target of the WithAlias
            // projections.
            Entidades.Produto produtoAlias = null;
            AreaVenda areaVendaAlias = null;
            EstoqueProdutoFilial estoqueCDAlias = null;
            EstoqueProdutoFilial estoqueOutrasFiliaisAlias = null;
            EstoqueProdutoFilial estoqueFilialAlias = null;
            EstoqueProdutoFilial quantidadeMinimaVendaFilialAlias = null;
            EstoqueProdutoFilial produtoEmTransitoAlias = null;
            Entidades.Fornecedor fornecedorAlias = null;
            Categoria disponibilidadeAlias = null;
            Classe classeAlias = null;

            // Left joins keep products that have no supplier, availability or class; the projected
            // fields from those joins then come back null.
            var queryProduto = Session.QueryOver(() => produtoAlias)                
                .Left.JoinAlias(() => produtoAlias.Fornecedor, () => fornecedorAlias)
                .Left.JoinAlias(() => produtoAlias.Disponibilidade, () => disponibilidadeAlias)
                .Left.JoinAlias(() => produtoAlias.Classe, () => classeAlias);

            #region

            // Each filter is added only when its field is filled, and all added filters are
            // combined with AND.
            if (!string.IsNullOrEmpty(pesquisa.Codigo))
                queryProduto.Where(q => produtoAlias.Codigo == pesquisa.Codigo);

            if (!string.IsNullOrEmpty(pesquisa.Referencia))
                queryProduto.Where(q => produtoAlias.Referencia == pesquisa.Referencia);

            if (!string.IsNullOrEmpty(pesquisa.Descricao))
            {
                // One parameter picks the column for both the description filter and ALFABETICA
                // ordering. The match is a prefix: "TINTA" becomes LIKE 'TINTA%'.
                var usarDescricaoLonga = Parametro.Obter("UTILIZAR_DESCRICAO_LONGA_PRODUTOS") == "S";
                if (usarDescricaoLonga)
                {
                    queryProduto.WhereRestrictionOn(() => produtoAlias.DescricaoLonga).IsLike($"{pesquisa.Descricao}%");
                }
                else
                {
                    queryProduto.WhereRestrictionOn(() => produtoAlias.Descricao).IsLike($"{pesquisa.Descricao}%");
                }
            }

            // Class is also a prefix match on the class code, so "01" matches class "0101".
            if (!string.IsNullOrEmpty(pesquisa.Classe))
                queryProduto.WhereRestrictionOn(() => produtoAlias.Classe.Codigo).IsLike($"{pesquisa.Classe}%");

            // The supplier code arrives as a string and is compared as an integer through ToInt32.
            if (!string.IsNullOrEmpty(pesquisa.Fornecedor))
                queryProduto.Where(q => produtoAlias.Fornecedor.Codigo == pesquisa.Fornecedor.ToInt32());

            if (!string.IsNullOrEmpty(pesquisa.CodigoFabricante))
                queryProduto.Where(q => produtoAlias.CodigoFabricante == pesquisa.CodigoFabricante);

            // Every availability code in the list is converted to an integer and matched with IN;
            // an empty list adds no filter.
            if (pesquisa.Disponibilidade != null && pesquisa.Disponibilidade.Any())
                queryProduto.WhereRestrictionOn(() => produtoAlias.Disponibilidade.Codigo).IsInG(pesquisa.Disponibilidade.Select(d => d.ToInt32()));

            // Technical text is matched anywhere in the column: "epoxi" becomes LIKE '%epoxi%'.
            if (!string.IsNullOrEmpty(pesquisa.TextoTecnico))
                queryProduto.WhereRestrictionOn(() => produtoAlias.TextoTecnico).IsLike(string.Format("%{0}%", pesquisa.TextoTecnico));

            // Only the presence of ProdutoFinal matters, not its value: any non-empty string
            // limits the search to TipoComponente "P".
            if (!string.IsNullOrEmpty(pesquisa.ProdutoFinal))
                queryProduto.Where(q => produtoAlias.TipoComponente == "P");

            // "0" is treated like an empty value and adds no filter on the tinting system.
            if (!string.IsNullOrEmpty(pesquisa.SistemaTintometrico) && pesquisa.SistemaTintometrico != "0")
                queryProduto.Where(q => produtoAlias.SistemaTintometrico.Codigo == pesquisa.SistemaTintometrico.ToInt32());

            if (!string.IsNullOrEmpty(pesquisa.ModeloProduto))
                queryProduto.Where(q => produtoAlias.Modelo == pesquisa.ModeloProduto);

            // When this parameter is "S", a correlated EXISTS keeps only products with at least
            // one AreaVenda row.
            if (Parametro.Obter("EXIBIR_SOMENTE_PRODUTOS_RELACIONADOS_AREA_VENDAS") == "S")
            {
                var areaVendaSubQuery = QueryOver.Of<AreaVenda>(() => areaVendaAlias)
                        .Where(q => q.Produto.Codigo == produtoAlias.Codigo);

                queryProduto.WithSubquery.WhereExists(areaVendaSubQuery);
            }

            // Needs both the flag and a budget branch. It checks only that an EstoqueProdutoFilial
            // row exists for that product and branch, not any quantity.
            if (pesquisa.ProdutoEmTransito && !string.IsNullOrEmpty(pesquisa.CodigosFilialOrcamento))
            {
                var produtoEmTransitoSubQuery = QueryOver.Of<EstoqueProdutoFilial>(() => produtoEmTransitoAlias)
                        .Where(() => produtoEmTransitoAlias.Produto.Codigo == produtoAlias.Codigo
                        && produtoEmTransitoAlias.CodigoFilial == pesquisa.CodigosFilialOrcamento);

                queryProduto.WithSubquery.WhereExists(produtoEmTransitoSubQuery);
            }

            #endregion

            #region Paginacao e ordenacao

            // configurando e adicionando os campos solicitados

            switch (pesquisa.Ordem)
            {
                // Follows the same long-or-short description parameter as the description filter.
                case "ALFABETICA":
                    if (Parametro.Obter("UTILIZAR_DESCRICAO_LONGA_PRODUTOS") == "S")
                    {
                        queryProduto = queryProduto.OrderBy(() => produtoAlias.DescricaoLonga).Asc;
                    }
                    else
                    {
                        queryProduto = queryProduto.OrderBy(() => produtoAlias.Descricao).Asc;
                    }
                    break;
                case "CODIGO":
                    // The ordering key is taken from the first non-empty parameter, in this order:
                    // CHAVE_MOVIMENTACAO_ORCAMENTO, CHAVEMOVIMFL, CHAVEMOVIM.
                    var chave = Parametro.Obter("CHAVE_MOVIMENTACAO_ORCAMENTO");
                    if (string.IsNullOrEmpty(chave))
                        chave = Parametro.Obter("CHAVEMOVIMFL");
                    if (string.IsNullOrEmpty(chave))
                        chave = Parametro.Obter("CHAVEMOVIM");

                    switch (chave)
                    {
                        // "R" orders by reference. "C", any other value, and an empty key all
                        // order by code.
                        case "R":
                            queryProduto = queryProduto.OrderBy(() => produtoAlias.Referencia).Asc;
                            break;
                        case "C":
                            queryProduto = queryProduto.OrderBy(() => produtoAlias.Codigo).Asc;
                            break;
                        default:
                            queryProduto = queryProduto.OrderBy(() => produtoAlias.Codigo).Asc;
                            break;
                    }
                    break;
                case "CLASSE":
                    queryProduto = queryProduto.OrderBy(() => produtoAlias.Classe.Descricao).Asc;
                    break;
                case "CODIGOFABRICANTE":
                    queryProduto = queryProduto.OrderBy(() => produtoAlias.CodigoFabricante).Asc;
                    break;
                // A null or unknown Ordem adds no ORDER BY, so row order across pages is left to
                // the database.
                default:
                    break;
            }

            // Entity columns map to Produto properties through WithAlias. Joined columns use
            // dotted aliases such as "Fornecedor.Codigo". All of them go to the DeepTransformer
            // set at the end of this projection.
            queryProduto.SelectList(s =>
            {
                var projecoes = s.Select(() => produtoAlias.Codigo).WithAlias(() => produto.Codigo)
                        .Select(() => produtoAlias.Referencia).WithAlias(() => produto.Referencia)
                        .Select(() => produtoAlias.Descricao).WithAlias(() => produto.Descricao)
                        .Select(() => produtoAlias.Unidade1).WithAlias(() => produto.Unidade1)
                        .Select(() => produtoAlias.Unidade2).WithAlias(() => produto.Unidade2)
                        .Select(() => produtoAlias.Preco).WithAlias(() => produto.Preco)
                        .Select(() => produtoAlias.Modelo).WithAlias(() => produto.Modelo)
                        .Select(() => produtoAlias.Status).WithAlias(() => produto.Status)
                        .Select(() => produtoAlias.PrecoCompra).WithAlias(() => produto.PrecoCompra)
                        .Select(() => produtoAlias.FatorConversao).WithAlias(() => produto.FatorConversao)
                        .Select(() => produtoAlias.ComissaoVenda).WithAlias(() => produto.ComissaoVenda)
                        .Select(() => produtoAlias.ExisteImagem).WithAlias(() => produto.ExisteImagem)
                        .Select(Projections.Property(() => fornecedorAlias.Codigo).As("Fornecedor.Codigo"))
                        .Select(Projections.Property(() => fornecedorAlias.Nome).As("Fornecedor.Nome"))
                        .Select(Projections.Property(() => disponibilidadeAlias.Codigo).As("Disponibilidade.Codigo"))
                        .Select(Projections.Property(() => disponibilidadeAlias.Nome).As("Disponibilidade.Nome"))
                        .Select(Projections.Property(() => disponibilidadeAlias.NomeInterno).As("Disponibilidade.NomeInterno"))
                        .Select(Projections.Property(() => classeAlias.Codigo).As("Classe.Codigo"))
                        .Select(Projections.Property(() => classeAlias.Descricao).As("Classe.Descricao"))
                        .Select(() => produtoAlias.CodigoFabricante).WithAlias(() => produto.CodigoFabricante)
                        .Select(() => produtoAlias.TaxaFinanceiraEspecial).WithAlias(() => produto.TaxaFinanceiraEspecial)
                        .Select(() => produtoAlias.QuantidadeMinimaVenda).WithAlias(() => produto.QuantidadeMinimaVenda)
                        .Select(() => produtoAlias.TipoComponente).WithAlias(() => produto.TipoComponente)
                        .Select(() => produtoAlias.DescricaoLonga).WithAlias(() => produto.DescricaoLonga)
                        .Select(() => produtoAlias.TextoTecnico).WithAlias(() => produto.TextoTecnico);

                // With a budget branch, adds that branch's minimum sale quantity from its
                // EstoqueProdutoFilial row under the same QuantidadeMinimaVenda alias as the
                // product column. Take(1) keeps the scalar subquery to one row.
                if (!string.IsNullOrEmpty(pesquisa.CodigosFilialOrcamento))
                projecoes.SelectSubQuery(
                            QueryOver.Of<EstoqueProdutoFilial>(() => quantidadeMinimaVendaFilialAlias)
                                .Where(() => quantidadeMinimaVendaFilialAlias.Produto.Codigo == produtoAlias.Codigo
                                && quantidadeMinimaVendaFilialAlias.CodigoFilial == pesquisa.CodigosFilialOrcamento)
                                .Select(
                                    Projections.Property(() => quantidadeMinimaVendaFilialAlias.QuantidadeMinimaVenda)
                                    .WithAlias(() => quantidadeMinimaVendaFilialAlias.QuantidadeMinimaVenda)
                                ).Take(1)
                            ).WithAlias(() => produto.QuantidadeMinimaVenda);

                if (!string.IsNullOrEmpty(pesquisa.CodigosFilialOrcamento))
                {
                    // Available stock in the budget branch is computed in raw SQL as QUANT -
                    // QTDERESERV: 10 on hand with 3 reserved gives 7. These are database column
                    // names, not mapped properties.
                    projecoes.SelectSubQuery(
                            QueryOver.Of<EstoqueProdutoFilial>(() => estoqueFilialAlias)
                                .Where(() => estoqueFilialAlias.Produto.Codigo == produtoAlias.Codigo
                                && estoqueFilialAlias.CodigoFilial == pesquisa.CodigosFilialOrcamento)
                                .Select(
                                    Projections.SqlProjection("QUANT - QTDERESERV as QuantidadeDisponivel", new[] { "QuantidadeDisponivel" }, new IType[] { NHibernateUtil.Double })
                                    .WithAlias(() => estoqueFilialAlias.QuantidadeDisponivel)
                                ).Take(1)
                            ).WithAlias(() => produto.QuantidadeEstoqueFilial);
                }

                // When the parameter is not "S", the projection ends here, so QuantidadeEstoqueCD
                // and QuantidadeEstoqueOutraFilial are not filled.
                if (Parametro.Obter("EXIBIR_ESTOQUE_OUTRAS_FILIAIS") != "S")
                    return projecoes;

                // Distribution-centre stock is read from the branch resolved at the start of the
                // method, using the same QUANT - QTDERESERV formula.
                projecoes.SelectSubQuery(
                            QueryOver.Of<EstoqueProdutoFilial>(() => estoqueCDAlias)
                                .Where(() => estoqueCDAlias.Produto.Codigo == produtoAlias.Codigo
                                && estoqueCDAlias.CodigoFilial == codigoFilial)
                                .Select(
                                    Projections.SqlProjection("QUANT - QTDERESERV as QuantidadeDisponivel", new[] { "QuantidadeDisponivel" }, new IType[] { NHibernateUtil.Double })
                                    .WithAlias(() => estoqueCDAlias.QuantidadeDisponivel)
                                ).Take(1)
                            ).WithAlias(() => produto.QuantidadeEstoqueCD);

                // Excludes the user's branch and the budget branch so their stock is not counted
                // again under other branches.
                var filiaisDesconsideradas = new List<string>() { codigoFilial };
                if (!string.IsNullOrEmpty(pesquisa.CodigosFilialOrcamento))
                    filiaisDesconsideradas.Add(pesquisa.CodigosFilialOrcamento);

                // Sums availability over all remaining branches. With user branch "01", budget
                // branch "03" and rows for 01, 02, 03 and 04 with 5, 2, 4 and 6 available, the
                // result is 2 + 6 = 8. With no remaining rows, SUM yields SQL NULL.
                projecoes.SelectSubQuery(
                            QueryOver.Of<EstoqueProdutoFilial>(() => estoqueOutrasFiliaisAlias)
                                .Where(() => estoqueOutrasFiliaisAlias.Produto.Codigo == produtoAlias.Codigo)
                                .WhereRestrictionOn(() => estoqueOutrasFiliaisAlias.CodigoFilial).Not.IsInG(filiaisDesconsideradas)
                                .Select(
                                    Projections.SqlProjection("SUM(QUANT - QTDERESERV) as QuantidadeDisponivel", new[] { "QuantidadeDisponivel" }, new IType[] { NHibernateUtil.Double })
                                    .WithAlias(() => estoqueOutrasFiliaisAlias.QuantidadeDisponivel)
                                ).Take(1)
                            ).WithAlias(() => produto.QuantidadeEstoqueOutraFilial);

                // Returns the builder with the optional subqueries included; the early return
                // above produces the same builder without the stock columns.
                return projecoes;
            })
            .TransformUsing(new DeepTransformer(tipoDestino ?? typeof(Entidades.Produto)));

            #endregion

            // EXECUTANDO A CONSULTA

            PageMessage<Entidades.Produto> pageResultProdutos = queryProduto.Page(new PageMessage
            {
                ActualPage = pesquisa.NumeroPagina,
                PageSize = pesquisa.TamanhoPagina
            });

            // An empty page is an error here, so callers never receive an empty result from this
            // method.
            if (!pageResultProdutos.HasEntities)
                throw new DomainLayerException("Nenhum registro encontrado.");

            return pageResultProdutos;

        }

        #endregion

        #region ConsultarEstoque

        /// <summary>
        /// The lambda sets the filter fields on the remote instance before calling Consultar; List
        /// applies the page size and number. lRetornaTodasAsFiliais is passed through unchanged
        /// from the contract.
        /// </summary>
        public PageMessage<Estoque> ConsultarEstoque(PesquisaEstoqueContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarEstoqueClasse))
            {
                var page = context.List<Estoque>(o =>
                    {
                        o.cFiltroCodigoFilial = pesquisa.CodigoFilial;
                        o.cFiltroCodigoProduto = pesquisa.Codigo;
                        o.lRetornaTodasAsFiliais = pesquisa.RetornaTodasAsFiliais;

                        return o.Consultar();
                    }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
                return page;
            }
        }

        #endregion

        #region ConsultarAgregados

        /// <summary>
        /// Only pesquisa.Codigo is sent to Fenix; the other product filters are ignored here.
        /// </summary>
        public PageMessage<Entidades.Produto> ConsultarAgregados(PesquisaProdutoContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarAgregadosClasse))
            {
                var page = context.List<Entidades.Produto>(o =>
                {
                    return o.ConsultaAgregados(pesquisa.Codigo);
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
                return page;
            }
        }

        #endregion

        #region ConsultarSimilares

        /// <summary>
        /// Same pattern as ConsultarAgregados; only the product code selects the similar products.
        /// </summary>
        public PageMessage<Entidades.Produto> ConsultarSimilares(PesquisaProdutoContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarSimilaresClasse))
            {
                var page = context.List<Entidades.Produto>(o =>
                {
                    return o.ConsultaSimilares(pesquisa.Codigo);
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
                return page;
            }
        }

        #endregion

        #region ConsultarReserva

        /// <summary>
        /// Sends both the product code and the branch code; the page comes from the contract.
        /// </summary>
        public PageMessage<ReservaProduto> ConsultarReservasProduto(PesquisaProdutoContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarReservasProdutoClasse))
            {
                var page = context.List<ReservaProduto>(o =>
                {
                    return o.ConsultaReserva(pesquisa.Codigo, pesquisa.CodigoFilial);
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
                return page;
            }
        }
        #endregion

        #region Classes

        /// <summary>
        /// Cached under the fixed key 'ListarClassesCache', so the first result is reused by later
        /// calls. Returns null when the page or its entities are null.
        /// </summary>
        [CacheResultAttribute("ListarClassesCache", "'ListarClassesCache'")]
        public IList<Classe> ListarClasses()
        {
            var resultado = PesquisarClasses(new PesquisaPadraoContract
            {
                NumeroPagina = 0,
                TamanhoPagina = 1
            });

            return resultado?.Entities?.ToList();
        }

        /// <summary>
        /// Calls Pesquisar without filters; only the paging values from the contract are used.
        /// </summary>
        public PageMessage<Classe> PesquisarClasses(PesquisaPadraoContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarClasseProdutoClasse))
            {
                var page = context.List<Classe>(o => o.Pesquisar(),
                    pesquisa.TamanhoPagina, pesquisa.NumeroPagina
                    );

                return page;
            }
        }
        #endregion

        #region Fornecedores
        /// <summary>
        /// The seven supplier filters are passed by position, so their order must match the Fenix
        /// method's parameters.
        /// </summary>
        public PageMessage<Entidades.Fornecedor> PesquisarFornecedor(PesquisaFornecedorContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarFornecedorClasse))
            {
                var page = context.List<Entidades.Fornecedor>(o => o.ConsultaFornecedor(pesquisa.Codigo, pesquisa.Nome, pesquisa.CnpjCpf, pesquisa.InscricaoEstadual, pesquisa.RazaoSocial, pesquisa.PrestadorDeServicos, pesquisa.CategoriaPrestadorDeServicos),
                    pesquisa.TamanhoPagina, pesquisa.NumeroPagina
                    );

                return page;
            }
        }
        #endregion

        #region PedidoFornecedor
        /// <summary>
        /// Looks up supplier orders by product and branch.
        /// </summary>
        public PageMessage<PedidoFornecedor> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarPedidoFornecedorClasse))
            {
                var page = context.List<PedidoFornecedor>(o => o.ConsultaPedidoFornecedor(pesquisa.CodigoProduto, pesquisa.CodigoFilial), 
                    pesquisa.TamanhoPagina, pesquisa.NumeroPagina
                    );

                return page;
            }
        }
        #endregion

        #region PedidoCliente
        /// <summary>
        /// Uses the ConsultaOrcamentos call on the pending-budget class, filtered by product and
        /// branch.
        /// </summary>
        public PageMessage<PedidoCliente> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarPedidoClienteClasse))
            {
                var page = context.List<PedidoCliente>(o => o.ConsultaOrcamentos(pesquisa.CodigoProduto, pesquisa.CodigoFilial),
                    pesquisa.TamanhoPagina, pesquisa.NumeroPagina
                    );

                return page;
            }
        }
        #endregion

        #region Estoque Depósito

        /// <summary>
        /// Returns the Quantidade of the first depot row only, or 0 when the result is null or
        /// empty. With rows of 5 and 8, the result is 5.
        /// </summary>
        public double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarEstoqueDepositoClasse))
            {
                // Page size and page number are set before Execute so that the query reads up to
                // 100 rows starting at page 1.
                context.Context.DefinirTamanhoPagina(100);
                context.Call((i) =>
                    {
                        i.nNumeroDaPagina = 1;
                        return i;
                    });
                var resultado = context.Execute<List<EstoqueDeposito>>((i, c) => i.ConsultaEstoque(codigoProduto, codigoFilial), true, true);
                return resultado != null ? resultado.Count > 0 ? (resultado[0].Quantidade) : 0 : 0;
            }
        }
        #endregion

        #region Sistemas Tintométricos

        /// <summary>
        /// Cached under a fixed key, so the tinting systems are read from Fenix once and reused.
        /// </summary>
        [CacheResultAttribute("ConsultarSistemaTintometricoCache", "'ConsultarSistemaTintometrico'")]
        public IList<SistemaTintometrico> ConsultarSistemaTintometrico()
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarSistemaTintometricoClasse))
            {
                context.Call((i) =>
                {
                    i.cTipoConsulta = "3"; // Tipo Sistema Tintométrico
                    return i;
                });

                return context.Execute<List<SistemaTintometrico>>((i, c) => i.Consultar(), true, true);
            }
        }

        #endregion

        #region Disponibilidade

        /// <summary>
        /// Cached under a fixed key like the tinting systems; no filter is set before Consultar.
        /// </summary>
        [CacheResultAttribute("ConsultarDisponibilidadeCache", "'ConsultarDisponibilidade'")]
        public IList<Disponibilidade> ConsultarDisponibilidade()
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarDisponibilidadeClasse))
            {
                return context.Execute<List<Disponibilidade>>((i, c) => i.Consultar(), true, true);
            }
        }
        #endregion

        #region Busca Serviço
        /// <summary>
        /// Calls Consultar without setting a filter first.
        /// </summary>
        public IList<ProdutoForaEstoque> ListarProdutosForaEstoque()
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarProdutosForaEstoqueClasse))
            {
                return context.Execute<List<ProdutoForaEstoque>>((i, c) => i.Consultar(), true, true);
            }
        }

        /// <summary>
        /// Filters by code through cFiltroCodigo, takes the first service, and maps it to a Produto
        /// that uses the code as both CodigoProduto and Referencia. Returns null when nothing is
        /// found.
        /// </summary>
        public Entidades.Produto ObterProdutoForaEstoque(string codigoProduto)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarProdutosForaEstoqueClasse))
            {
                context.Call((i) =>
                {
                    i.cFiltroCodigo = codigoProduto;
                    return i;
                });

                var servicos = context.Execute<List<ProdutoForaEstoque>>((i, c) => i.Consultar(), true, true);

                var servico = servicos?.FirstOrDefault();

                return servico != null ? new Entidades.Produto()
                {
                    CodigoProduto = servico.Codigo,
                    Referencia = servico.Codigo,
                    Descricao = servico.Descricao,
                    Unidade1 = servico.Unidade,
                    Preco = servico.PrecoUnitario
                } : null;
            }
        }
        #endregion

        #region Cor
        /// <summary>
        /// Order matters: DefinirValor sets the product on the paint instance before both the
        /// legend read and the colour listing. The same filtros object is filled in and returned.
        /// </summary>
        public PesquisarCorContract ConsultarCores(PesquisarCorContract filtros)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ProdutoTintaClasse))
            {
                context.Call((i) => i.DefinirValor(filtros.CodigoProduto));

                filtros.Legenda = context.Read<string>(i => i.ObterLegendaColunaAuxililarCor());

                var coresPage = context.List<CorProduto>(o => o.ConsultarCor(filtros.CodigoCorFabricante, filtros.DescricaoCor),
                                                         filtros.TamanhoPagina,
                                                         filtros.NumeroPagina);
                // Converts the colour page to contract form; CoresProduto is null when Fenix
                // returns no page.
                filtros.CoresProduto = coresPage != null ? coresPage.Transform<PageMessage<CorProdutoContract>>() : null;

                return filtros;
            }
        }
        #endregion

        #region Imagem

        /// <summary>
        /// When the product has no DynamicInstance, this falls back to the database overload using
        /// codigoProduto. Otherwise it reads image links from that instance. produto must not be
        /// null.
        /// </summary>
        public IList<ImagemProduto> ListarImagens(Entidades.Produto produto, string codigoProduto)
        {
            if (produto.DynamicInstance == null)
                return ListarImagens(codigoProduto);

            using (var context = new InvokeContext(produto))
            {
                var page = context.List<ImagemProduto>(o => o.ObterListaLinkImagem(), false);
                return page?.Entities?.ToList();
            }
        }


        /// <summary>
        /// Marked Cacheable, so repeated lookups for the same code can be answered from
        /// NHibernate's query cache.
        /// </summary>
        public IList<ImagemProduto> ListarImagens(string codigoProduto)
        {
            return Session.QueryOver<ImagemProduto>()
                   .Where(q => q.Produto.Codigo == codigoProduto)
                   .Cacheable()
                   .List();
        }

        /// <summary>
        /// True only when at least one image row exists for the code.
        /// </summary>
        public bool ExisteImagem(string codigoProduto)
        {
            var lista = ListarImagens(codigoProduto);
            return lista != null && lista.Any();
        }
        #endregion

        #region Histórico de pesquisa

        /// <summary>
        /// Sets IdentificadorOrcamento to "0" before serializing, so the JSON never carries the
        /// caller's value and the caller's contract is changed. Only page 1 is stored, so paging
        /// through results adds one history entry.
        /// </summary>
        protected void GravarHistoricoFiltro(PesquisaProdutoContract pesquisa)
        {
            pesquisa.IdentificadorOrcamento = "0";
            var json = JsonConvert.SerializeObject(pesquisa);

            if (pesquisa.NumeroPagina == 1)
                DomainBaseRepository<HistoricoPesquisa, IHistoricoPesquisaRepository>.Repository.GravarPesquisa(pesquisa.OidUsuario, GalraRo.Comum.Enum.TipoPesquisa.Produto.ToInt32(), json);
        }

        #endregion
    }
}
