/*
 * Builds and runs one paged NHibernate QueryOver search over products and returns the page,
 * throwing RegisterNotFoundException when it is empty. Page() first resolves the logged-in user
 * and that user's branch code into fields, records the search in the history repository,
 * left-joins supplier, availability, tint system and class, and then calls AddWhere, AddOrder and
 * AddProjections to build onto the same Query. AddProjections reads the user and branch fields
 * that Page sets, so the base-class hooks only work when called from Page in that order. System
 * parameters read through Parametro switch on or off several filters, the sort key, the extra
 * stock columns and which offer rule applies. The flat projection rows are turned into the
 * requested result type by a DeepTransformer.
 */
using GalraRo.Core.Exceptions;
using NHibernate.Criterion;
using GalraRo.Data.Pagging;
using GalraRo.Data.NHibernate.Queries;
using GalraRo.Data.NHibernate.Transform;
using GalraRo.Spring.Data;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Core;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Regras.Seguranca;
using GalraRo.Repositorios.Empresa;
using GalraRo.Repositorios.Produto;
using NHibernate;
using GalraRo.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using Newtonsoft.Json;
using GalraRo.Security;
using NHibernate.Criterion.Lambda;

namespace GalraRo.Produto.Repositorios.Queries
{
    /// <summary>
    /// Paged product search whose filters come from a FiltrosListarProdutosContract; the
    /// constructor stores the filters, and all query building happens inside Page.
    /// </summary>
    public class ListarProdutosQuery : PageQueryBase<Entidades.Produto.Produto>
    {
        /// <summary>
        /// The null-initialised entity fields serve only as alias targets inside QueryOver lambda
        /// expressions. NHibernate reads those expressions for property paths and does not evaluate
        /// them, so the fields stay null the whole time.
        /// </summary>
        private Entidades.Fornecedor.Fornecedor _fornecedorAlias = null;
        private Entidades.Comum.Categoria _disponibilidadeAlias = null;
        /// <summary>
        /// Set by Page from the logged-in user; AddProjections reads its FiliaisAutorizadas, so it
        /// must not run before Page fills this field.
        /// </summary>
        private Entidades.Seguranca.Usuario _usuario;
        private Entidades.Produto.Classe _classeAlias = null;
        /// <summary>
        /// Branch code of the user's priority branch, or else of the user's own branch;
        /// AddProjections leaves it out of the other-branches stock sum.
        /// </summary>
        private string _codigoFilial;
        private Entidades.Produto.SistemaTintometrico _sistemaTintometrico = null;
        private Entidades.Produto.Preco.ProdutoAreaVenda _areaVendaAlias = null;
        private Entidades.Produto.Estoque.EstoqueProdutoFilial _produtoEmTransitoAlias = null;
        private Entidades.Produto.Preco.Promocao _promocaoAlias = null;
        private Entidades.Produto.Preco.ProdutoPromocao _produtoPromocaoAlias = null;
        private Entidades.Produto.Preco.Oferta _ofertaAlias = null;
        private Entidades.Produto.Preco.OfertaFilial _ofertaFilialAlias = null;
        private Entidades.Produto.Estoque.EstoqueProdutoFilial _estoqueFilialAlias = null;
        private Entidades.Produto.Estoque.EstoqueProdutoFilial _estoqueCDAlias = null;
        private Entidades.Produto.Estoque.EstoqueProdutoFilial _estoqueOutrasFiliaisAlias = null;
        private Entidades.Produto.Estoque.EstoqueProdutoFilial _quantidadeMinimaVendaFilialAlias = null;
        /// <summary>
        /// Target alias for WithAlias, so each projected column is named after a Produto property
        /// that the result transformer then fills.
        /// </summary>
        private Entidades.Produto.Produto _produto = null;

        /// <summary>
        /// When tipoDestino is null, Page transforms the results into Produto itself.
        /// </summary>
        public ListarProdutosQuery(ISession session, Produto.Contratos.FiltrosListarProdutosContract filtros, Type tipoDestino = null) : base(session)
        {
            this.Filtros = filtros;
            this.TipoDestino = tipoDestino;
        }

        public Produto.Contratos.FiltrosListarProdutosContract Filtros { get; }
        public Type TipoDestino { get; }

        /// <summary>
        /// Runs the full build in this order: user and branch lookup, history write, joins, where,
        /// order, projections, transformer, and finally the paged execution.
        /// </summary>
        public override PageMessage<Entidades.Produto.Produto> Page()
        {
            // controles de preco e estoque por usuario logado e filial
            _usuario = DomainBase<Entidades.Seguranca.Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioLogado();
            // May return null; the next line handles that case.
            var filialPadrao = DomainBaseNoRules<Entidades.Empresa.Filial, IFilialRepository>.Repository.ObterFilialPrioritariaUsuario(_usuario);

            // Example: no priority branch found and the user's Filial.Codigo is "1", so
            // _codigoFilial becomes "1".
            _codigoFilial = filialPadrao?.Codigo ?? _usuario.Filial.Codigo;

            // grava historico de pesquisa
            this.GravarHistorico(this.Filtros);

            // Left joins keep products that have no supplier, availability, tint system or class;
            // those products get null columns instead of being dropped. The join aliases are
            // needed later for the class sort and the nested projections.
            this.Query.Left.JoinAlias(() => this.Alias.Fornecedor, () => _fornecedorAlias)
                .Left.JoinAlias(() => this.Alias.Disponibilidade, () => _disponibilidadeAlias)
                .Left.JoinAlias(() => this.Alias.SistemaTintometrico, () => _sistemaTintometrico)
                .Left.JoinAlias(() => this.Alias.Classe, () => _classeAlias);

            // Where, order and projections all change this.Query in place or reassign it, so they
            // must come after the joins above and before the transformer is set.
            this.AddWhere();
            this.AddOrder();
            this.AddProjections();

            // The transformer is attached after the projections so it can map the aliased columns,
            // dotted names included, onto TipoDestino.
            this.Query = this.Query.TransformUsing(new DeepTransformer(this.TipoDestino ?? typeof(Entidades.Produto.Produto)));

            // NumeroPagina and TamanhoPagina pass straight through as the page number and page
            // size; this code does no range checks on them.
            PageMessage<Entidades.Produto.Produto> pagedMessage = this.Query.Page(new PageMessage()
            {
                ActualPage = this.Filtros.NumeroPagina,
                PageSize = this.Filtros.TamanhoPagina
            }, null);

            // An empty page is reported as an exception rather than returned, so callers cannot
            // tell "no match" from an empty page by checking the result.
            if (!pagedMessage.HasEntities)
                throw new RegisterNotFoundException();

            return pagedMessage;
        }

        /// <summary>
        /// Applies at most one ascending sort picked by Filtros.Ordem. A null or unknown value
        /// leaves this method's sort off the query.
        /// </summary>
        protected override void AddOrder()
        {
            // A null order also skips the switch, so no parameter lookups happen.
            if (Filtros.Ordem == null)
                return;

            switch (this.Filtros.Ordem)
            {
                case "ALFABETICA":
                    // With parameter UTILIZAR_DESCRICAO_LONGA_PRODUTOS set to "S", products sort
                    // by long description; otherwise they sort by the short one. AddWhere uses the
                    // same parameter to pick which description to filter on.
                    this.Query = Entidades.Comum.Parametro.Igual("UTILIZAR_DESCRICAO_LONGA_PRODUTOS", "S", false) ? this.Query.OrderBy(() => this.Alias.DescricaoLonga).Asc : this.Query.OrderBy(() => this.Alias.Descricao).Asc;
                    break;
                case "CODIGO":
                    string chavePesquisa;

                    // The sort key is taken from the first non-empty parameter in this order:
                    // CHAVE_MOVIMENTACAO_ORCAMENTO, then CHAVEMOVIMFL, then CHAVEMOVIM. Example:
                    // the first is empty and CHAVEMOVIMFL is "R", so chavePesquisa is "R" and the
                    // sort is by Referencia.
                    if (!string.IsNullOrEmpty(Entidades.Comum.Parametro.Obter("CHAVE_MOVIMENTACAO_ORCAMENTO")))
                        chavePesquisa = Entidades.Comum.Parametro.Obter("CHAVE_MOVIMENTACAO_ORCAMENTO");
                    else
                        chavePesquisa =  string.IsNullOrEmpty(Entidades.Comum.Parametro.Obter("CHAVEMOVIMFL")) ? Entidades.Comum.Parametro.Obter("CHAVEMOVIM") : Entidades.Comum.Parametro.Obter("CHAVEMOVIMFL");

                    // "R" sorts by reference; "C" and any other value, null included, sort by
                    // code.
                    switch(chavePesquisa)
                    {
                        case "R":
                            this.Query = this.Query.OrderBy(() => this.Alias.Referencia).Asc;
                            break;
                        case "C":
                            this.Query = this.Query.OrderBy(() => this.Alias.Codigo).Asc;
                            break;
                        default:
                            this.Query = this.Query.OrderBy(() => this.Alias.Codigo).Asc;
                            break;
                    }
                    break;
                case "CLASSE":
                    // Uses _classeAlias, so it depends on the left join to Classe added in Page.
                    this.Query = this.Query.OrderBy(() => _classeAlias.Codigo).Asc;
                    break;
                case "CODIGOFABRICANTE":
                    this.Query = this.Query.OrderBy(() => this.Alias.CodigoFabricante).Asc;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the select list, which is a fixed set of product columns plus supplier,
        /// availability, class and tint-system columns, followed by correlated subqueries for
        /// branch-level minimum quantity and stock that depend on parameters.
        /// </summary>
        protected override void AddProjections()
        {
            this.Query.SelectList(s =>
            {
                // Each column is aliased to the matching Produto property. Joined columns use
                // dotted aliases such as "Fornecedor.Codigo", which name a property of a nested
                // object for the transformer. The product-level QuantidadeMinimaVenda goes to
                // QuantidadeMinimaVendaProduto, which leaves QuantidadeMinimaVenda free for the
                // branch value below.
                var projecoes = s
                   .Select(() => this.Alias.Codigo).WithAlias(() => _produto.Codigo)
                   .Select(() => this.Alias.Referencia).WithAlias(() => _produto.Referencia)
                   .Select(() => this.Alias.Descricao).WithAlias(() => _produto.Descricao)
                   .Select(() => this.Alias.Unidade1).WithAlias(() => _produto.Unidade1)
                   .Select(() => this.Alias.Unidade2).WithAlias(() => _produto.Unidade2)
                   .Select(() => this.Alias.Preco).WithAlias(() => _produto.Preco)
                   .Select(() => this.Alias.Modelo).WithAlias(() => _produto.Modelo)
                   .Select(() => this.Alias.Status).WithAlias(() => _produto.Status)
                   .Select(() => this.Alias.Status2).WithAlias(() => _produto.Status2)
                   .Select(() => this.Alias.Status3).WithAlias(() => _produto.Status3)
                   .Select(() => this.Alias.Status4).WithAlias(() => _produto.Status4)
                   .Select(() => this.Alias.Status5).WithAlias(() => _produto.Status5)
                   .Select(() => this.Alias.PrecoCompra).WithAlias(() => _produto.PrecoCompra)
                   .Select(() => this.Alias.FatorConversao).WithAlias(() => _produto.FatorConversao)
                   .Select(() => this.Alias.ComissaoVenda).WithAlias(() => _produto.ComissaoVenda)
                   .Select(() => this.Alias.ExisteImagem).WithAlias(() => _produto.ExisteImagem)
                   .Select(Projections.Property(() => _fornecedorAlias.Codigo).As("Fornecedor.Codigo"))
                   .Select(Projections.Property(() => _fornecedorAlias.Nome).As("Fornecedor.Nome"))
                   .Select(Projections.Property(() => _fornecedorAlias.CnpjCpf).As("Fornecedor.CnpjCpf"))
                   .Select(Projections.Property(() => _disponibilidadeAlias.Codigo).As("Disponibilidade.Codigo"))
                   .Select(Projections.Property(() => _disponibilidadeAlias.Nome).As("Disponibilidade.Nome"))
                   .Select(Projections.Property(() => _disponibilidadeAlias.NomeInterno).As("Disponibilidade.NomeInterno"))
                   .Select(Projections.Property(() => _classeAlias.Codigo).As("Classe.Codigo"))
                   .Select(Projections.Property(() => _classeAlias.Descricao).As("Classe.Descricao"))
                   .Select(Projections.Property(() => _sistemaTintometrico.Codigo).As("SistemaTintometrico.Codigo"))
                   .Select(() => this.Alias.CodigoFabricante).WithAlias(() => _produto.CodigoFabricante)
                   .Select(() => this.Alias.TaxaFinanceiraEspecial).WithAlias(() => _produto.TaxaFinanceiraEspecial)
                   .Select(() => this.Alias.TipoComponente).WithAlias(() => _produto.TipoComponente)
                   .Select(() => this.Alias.DescricaoLonga).WithAlias(() => _produto.DescricaoLonga)
                   .Select(() => this.Alias.TextoTecnico).WithAlias(() => _produto.TextoTecnico)
                   .Select(() => this.Alias.DigitoVerificador).WithAlias(() => _produto.DigitoVerificador)
                   .Select(() => this.Alias.CodigoMensagem).WithAlias(() => _produto.CodigoMensagem)
                   .Select(() => this.Alias.DataCadastro).WithAlias(() => _produto.DataCadastro)
                   .Select(() => this.Alias.PesoLiquido).WithAlias(() => _produto.PesoLiquido)
                   .Select(() => this.Alias.ClassificacaoFiscal).WithAlias(() => _produto.ClassificacaoFiscal)
                   .Select(() => this.Alias.AliquotaICMS).WithAlias(() => _produto.AliquotaICMS)
                   .Select(() => this.Alias.FlagEtiqueta).WithAlias(() => _produto.FlagEtiqueta)
                   .Select(() => this.Alias.TextoNotaFiscal).WithAlias(() => _produto.TextoNotaFiscal)
                   .Select(() => this.Alias.BloqueiaProduto).WithAlias(() => _produto.BloqueiaProduto)
                   .Select(() => this.Alias.CodigoNCM).WithAlias(() => _produto.CodigoNCM)
                   .Select(() => this.Alias.CodigoCEST).WithAlias(() => _produto.CodigoCEST)
                   .Select(() => this.Alias.TipoEntrega).WithAlias(() => _produto.TipoEntrega)
                   .Select(() => this.Alias.VendaSemQuantidadeDisponivel).WithAlias(() => _produto.VendaSemQuantidadeDisponivel)
                   .Select(() => this.Alias.Origem).WithAlias(() => _produto.Origem)
                   .Select(() => this.Alias.CodigoNatureza).WithAlias(() => _produto.CodigoNatureza)
                   .Select(() => this.Alias.Tipo).WithAlias(() => _produto.Tipo)
                   .Select(() => this.Alias.Serie).WithAlias(() => _produto.Serie)
                   .Select(() => this.Alias.ControleLote).WithAlias(() => _produto.ControleLote)
                   .Select(() => this.Alias.PaisOrigem).WithAlias(() => _produto.PaisOrigem)
                   .Select(() => this.Alias.CodigoBarrasEmbalagem).WithAlias(() => _produto.CodigoBarrasEmbalagem)
                   .Select(() => this.Alias.QuantidadeEmbalagem).WithAlias(() => _produto.QuantidadeEmbalagem)
                   .Select(() => this.Alias.QuantidadeVolume).WithAlias(() => _produto.QuantidadeVolume)
                   .Select(() => this.Alias.Observacao).WithAlias(() => _produto.Observacao)
                   .Select(() => this.Alias.MarkupMinimoVenda).WithAlias(() => _produto.MarkupMinimoVenda)
                   .Select(() => this.Alias.DescontoFabricante).WithAlias(() => _produto.DescontoFabricante)
                   .Select(() => this.Alias.ImprimirVolumeNotaFiscal).WithAlias(() => _produto.ImprimirVolumeNotaFiscal)
                   .Select(() => this.Alias.Volume).WithAlias(() => _produto.Volume)
                   .Select(() => this.Alias.BloquearEncomenda).WithAlias(() => _produto.BloquearEncomenda)
                   .Select(() => this.Alias.BloquearPesagem).WithAlias(() => _produto.BloquearPesagem)
                   .Select(() => this.Alias.PrazoEntrega).WithAlias(() => _produto.PrazoEntrega)
                   .Select(() => this.Alias.CodigoEmbalagem).WithAlias(() => _produto.CodigoEmbalagem)
                   .Select(() => this.Alias.CodigoComponente).WithAlias(() => _produto.CodigoComponente)
                   .Select(() => this.Alias.CodigoBase).WithAlias(() => _produto.CodigoBase)
                   .Select(() => this.Alias.ProdutoControlado).WithAlias(() => _produto.ProdutoControlado)
                   .Select(() => this.Alias.CodigoProdutoExterno).WithAlias(() => _produto.CodigoProdutoExterno)
                   .Select(() => this.Alias.Embalagem).WithAlias(() => _produto.Embalagem)
                   .Select(() => this.Alias.DataPrecoCompra).WithAlias(() => _produto.DataPrecoCompra)
                   .Select(() => this.Alias.UnidadeCompra).WithAlias(() => _produto.UnidadeCompra)
                   .Select(() => this.Alias.CodigoColecao).WithAlias(() => _produto.CodigoColecao)
                   .Select(() => this.Alias.QuantidadeMinimaVenda).WithAlias(() => _produto.QuantidadeMinimaVendaProduto)
                   .Select(() => this.Alias.TemEstocagem).WithAlias(() => _produto.TemEstocagem);

                // Correlated subquery on the product code and the budget branch,
                // CodigosFilialOrcamento. It is always added, even when that branch is empty, and
                // Take(1) keeps a single row's value.
                projecoes.SelectSubQuery<Entidades.Produto.Estoque.EstoqueProdutoFilial>(QueryOver.Of<Entidades.Produto.Estoque.EstoqueProdutoFilial>(() => this._quantidadeMinimaVendaFilialAlias)
                    .Where(() => this._quantidadeMinimaVendaFilialAlias.Produto.Codigo == this.Alias.Codigo
                                && this._quantidadeMinimaVendaFilialAlias.CodigoFilial == Filtros.CodigosFilialOrcamento)
                    .Select(Projections.Property(() => this._quantidadeMinimaVendaFilialAlias.QuantidadeMinimaVenda).WithAlias(() => this._quantidadeMinimaVendaFilialAlias.QuantidadeMinimaVenda)).Take(1)
                ).WithAlias(() => _produto.QuantidadeMinimaVenda);

                // Branch stock is projected only when a budget branch is given. The SQL projection
                // subtracts column QTDERESERV from QUANT for that product and branch, and Take(1)
                // keeps one row.
                if (!string.IsNullOrEmpty(Filtros.CodigosFilialOrcamento))
                    projecoes.SelectSubQuery<Entidades.Produto.Estoque.EstoqueProdutoFilial>(QueryOver.Of<Entidades.Produto.Estoque.EstoqueProdutoFilial>(() => this._estoqueFilialAlias)
                        .Where(() => this._estoqueFilialAlias.Produto.Codigo == this.Alias.Codigo
                                 && this._estoqueFilialAlias.CodigoFilial == Filtros.CodigosFilialOrcamento)
                        .Select(Projections.SqlProjection("QUANT - QTDERESERV as QuantidadeDisponivel", new string[] { "QuantidadeDisponivel" }, new NHibernate.Type.DoubleType[] { NHibernateUtil.Double })
                                .WithAlias(() => this._estoqueFilialAlias.QuantidadeDisponivel)).Take(1)
                    ).WithAlias(() => _produto.QuantidadeEstoqueFilial);

                // Extra stock columns, for distribution centres and for other branches, appear
                // only when EXIBIR_ESTOQUE_OUTRAS_FILIAIS is "S".
                if (Entidades.Comum.Parametro.Igual("EXIBIR_ESTOQUE_OUTRAS_FILIAIS", "S", false))
                {
                    // Starts the exclusion list for the other-branches sum with the user's default
                    // branch from Page.
                    List<string> codigosFilialComEstoqueDisponivel = new List<string> { _codigoFilial };

                    if (!string.IsNullOrEmpty(this._usuario.FiliaisAutorizadas))
                    {
                        // FiliaisAutorizadas is a comma-separated list; for example, "2,5" becomes
                        // [2, 5]. The distribution centres are looked up from these branches.
                        List<int> codigosFiliaisDoUsuario = this._usuario.FiliaisAutorizadas.Split(',').Select(i => i.ToInt32()).ToList();
                        IList<Entidades.Empresa.Filial> centrosDistribuicao = DomainBaseNoRules<Entidades.Empresa.Filial, IFilialRepository>.Repository.ListarCentrosDistribuicao(codigosFiliaisDoUsuario);

                        // No distribution centres found means no QuantidadeEstoqueCD column is
                        // added. When there are centres, Take(1) keeps a single centre row's QUANT
                        // minus QTDERESERV; the values are not summed across centres.
                        if (centrosDistribuicao != null && centrosDistribuicao.Any())
                            projecoes.SelectSubQuery<Entidades.Produto.Estoque.EstoqueProdutoFilial>(QueryOver.Of<Entidades.Produto.Estoque.EstoqueProdutoFilial>(() => this._estoqueCDAlias)
                                .Where(() => this._estoqueCDAlias.Produto.Codigo == this.Alias.Codigo)
                                .WhereRestrictionOn(() => this._estoqueCDAlias.CodigoFilial)
                                .IsInG(centrosDistribuicao.Select(f => f.Codigo).ToList())
                                .Select(Projections.SqlProjection("QUANT - QTDERESERV as QuantidadeDisponivel", new string[] { "QuantidadeDisponivel" }, new NHibernate.Type.DoubleType[] { NHibernateUtil.Double })
                                .WithAlias(() => this._estoqueCDAlias.QuantidadeDisponivel)).Take(1)
                            ).WithAlias(() => _produto.QuantidadeEstoqueCD);
                    }

                    // The budget branch joins the exclusion list, so its stock is not counted a
                    // second time in the other-branches total.
                    if (!string.IsNullOrEmpty(Filtros.CodigosFilialOrcamento))
                        codigosFilialComEstoqueDisponivel.Add(Filtros.CodigosFilialOrcamento);

                    // Sums QUANT minus QTDERESERV over every branch not in the list. Example:
                    // default branch "1" and budget branch "3" give the total of all branches
                    // except 1 and 3. With no stock rows left, the SUM gives SQL NULL.
                    projecoes.SelectSubQuery<Entidades.Produto.Estoque.EstoqueProdutoFilial>(QueryOver.Of<Entidades.Produto.Estoque.EstoqueProdutoFilial>(() => this._estoqueOutrasFiliaisAlias)
                        .Where(() => this._estoqueOutrasFiliaisAlias.Produto.Codigo == this.Alias.Codigo)
                        .WhereRestrictionOn(() => this._estoqueOutrasFiliaisAlias.CodigoFilial).Not
                        .IsInG(codigosFilialComEstoqueDisponivel)
                        .Select(Projections.SqlProjection("SUM(QUANT - QTDERESERV) as QuantidadeDisponivel", new string[] { "QuantidadeDisponivel" }, new NHibernate.Type.DoubleType[] { NHibernateUtil.Double })
                                .WithAlias(() => this._estoqueOutrasFiliaisAlias.QuantidadeDisponivel)).Take(1)
                    ).WithAlias(() => _produto.QuantidadeEstoqueOutraFilial);
                }

                return projecoes;
            });
        }

        /// <summary>
        /// Each filter that is present adds a restriction, and all restrictions are ANDed together.
        /// Empty or null filter fields are skipped, so when every field is empty the query has no
        /// restriction from this method.
        /// </summary>
        protected override void AddWhere()
        {
            if (!String.IsNullOrEmpty(this.Filtros.Codigo))
                this.Query.Where(() => this.Alias.Codigo == this.Filtros.Codigo);

            if (!String.IsNullOrEmpty(this.Filtros.Referencia))
                this.Query.Where(() => this.Alias.Referencia == this.Filtros.Referencia);

            // Prefix match on the description column that the sort also uses. Example: Descricao
            // "TINTA" becomes LIKE 'TINTA%'.
            if (!String.IsNullOrEmpty(this.Filtros.Descricao))
                if (Entidades.Comum.Parametro.Igual("UTILIZAR_DESCRICAO_LONGA_PRODUTOS", "S", false))
                    this.Query.WhereRestrictionOn(() => this.Alias.DescricaoLonga).IsLike(String.Format("{0}%", this.Filtros.Descricao));
                else
                    this.Query.WhereRestrictionOn(() => this.Alias.Descricao).IsLike(String.Format("{0}%", this.Filtros.Descricao));

            // Class is matched by prefix, so "01" also matches class codes such as "0102".
            if (!String.IsNullOrEmpty(this.Filtros.Classe))
                this.Query.WhereRestrictionOn(() => this.Alias.Classe.Codigo).IsLike(String.Format("{0}%", this.Filtros.Classe));            

            // The supplier filter arrives as a string and is turned into an integer before it is
            // compared with the supplier code.
            if (!String.IsNullOrEmpty(this.Filtros.Fornecedor))
                this.Query.Where(() => this.Alias.Fornecedor.Codigo == this.Filtros.Fornecedor.ToInt32());

            if (!String.IsNullOrEmpty(this.Filtros.CodigoFabricante))
                this.Query.Where(() => this.Alias.CodigoFabricante == this.Filtros.CodigoFabricante);

            // Matches any of the listed availability codes; a null or empty list adds no
            // restriction.
            if (this.Filtros.Disponibilidade != null && this.Filtros.Disponibilidade.Any())
                this.Query.WhereRestrictionOn(() => this.Alias.Disponibilidade.Codigo)
                .IsInG(this.Filtros.Disponibilidade.Select(d => d.ToInt32()));

            // Unlike the description, technical text is matched anywhere in the field: "ABC"
            // becomes '%ABC%'.
            if (!String.IsNullOrEmpty(this.Filtros.TextoTecnico))
                this.Query.WhereRestrictionOn(() => this.Alias.TextoTecnico).IsLike(String.Format("%{0}%", this.Filtros.TextoTecnico));

            // Any non-empty value restricts results to TipoComponente "P"; the value itself is
            // never compared.
            if (!string.IsNullOrEmpty(Filtros.ProdutoFinal))
                this.Query.Where(() => this.Alias.TipoComponente == "P");

            // "0" for tint system is treated like an empty value and adds no filter.
            if (!String.IsNullOrEmpty(this.Filtros.SistemaTintometrico) && this.Filtros.SistemaTintometrico != "0")
                this.Query.Where(() => this.Alias.SistemaTintometrico.Codigo == this.Filtros.SistemaTintometrico.ToInt32());

            if (!String.IsNullOrEmpty(this.Filtros.ModeloProduto))
                this.Query.Where(() => this.Alias.Modelo == this.Filtros.ModeloProduto);

            // Needs both the parameter set to "S" and an AreaVenda value. The EXISTS keeps only
            // products that have a ProdutoAreaVenda row with that code.
            if (Entidades.Comum.Parametro.Igual("EXIBIR_SOMENTE_PRODUTOS_RELACIONADOS_AREA_VENDAS", "S", false) && this.Filtros.AreaVenda.HasValue)
            {
                this.Query.WithSubquery.WhereExists(
                QueryOver.Of<Entidades.Produto.Preco.ProdutoAreaVenda>(() => _areaVendaAlias)
                    .Where(() => _areaVendaAlias.Codigo == this.Filtros.AreaVenda)
                    .Where(() => _areaVendaAlias.Produto.Codigo == this.Alias.Codigo)
                    .Select(Projections.Property(() => _areaVendaAlias.Codigo)));
            }

            // The in-transit filter runs only when a budget branch is given. It keeps products
            // whose stock row for that branch has QuantidadeTransito above zero.
            if (this.Filtros.ProdutoEmTransito && !string.IsNullOrEmpty(Filtros.CodigosFilialOrcamento))
                this.Query.WithSubquery.WhereExists(
                QueryOver.Of<Entidades.Produto.Estoque.EstoqueProdutoFilial>(() => this._produtoEmTransitoAlias)
                    .Where(() => this._produtoEmTransitoAlias.Produto.Codigo == this.Alias.Codigo)
                    .Where(() => this._produtoEmTransitoAlias.CodigoFilial == Filtros.CodigosFilialOrcamento)
                    .Where(() => this._produtoEmTransitoAlias.QuantidadeTransito > 0)
                    .Select(Projections.Property(() => this._produtoEmTransitoAlias.Produto.Codigo))
                );

            // Only one offer rule is applied; AdicionarFiltrosOferta picks it from the system
            // parameters.
            if (Filtros.ProdutoOferta)
                AdicionarFiltrosOferta();
        }

        /// <summary>
        /// Keeps products that meet either condition. The first is an offer in its date window with
        /// QuantidadeDisponivel above zero that has a branch entry for the logged-in user's branch
        /// with a positive price. The second is an offer in its window with its own positive price
        /// and no stock or branch check.
        /// </summary>
        private void AdicionarFiltrosConfereEstoqueFiliaisOferta()
        {
            Entidades.Empresa.Filial filialAlias = null;

            // The branch comes from the current credential's data rather than from _codigoFilial,
            // so it can differ from the branch used for the stock columns.
            string codigoFilial = UsuarioLogado.Current.UserCredential.Data?.CodigoFilial;

            // DateTime.Now is evaluated while the restriction is built, so the date window uses
            // the application's local clock and not the database clock. Both bounds are inclusive.
            this.Query.Where(
                Restrictions.Or(Subqueries.WhereExists(
                        QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                        .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                        .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                        .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                        .Where(() => _ofertaAlias.QuantidadeDisponivel > 0)

                        .JoinAlias(() => _ofertaAlias.OfertasFiliais, () => _ofertaFilialAlias)
                        .JoinAlias(() => _ofertaFilialAlias.Filial, () => filialAlias)

                        .Where(() => filialAlias.Codigo == codigoFilial && _ofertaFilialAlias.Preco > 0)

                        .Select(Projections.Property(() => _ofertaAlias.Codigo))),

                         Subqueries.WhereExists(
                        QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                        .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                        .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                        .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                        .Where(() => _ofertaAlias.Preco > 0)
                        .Select(Projections.Property(() => _ofertaAlias.Codigo)))
                        )
                    );
        }

        /// <summary>
        /// Keeps products that have an offer in its inclusive date window with QuantidadeDisponivel
        /// above zero and a positive price.
        /// </summary>
        private void AdicionarFiltrosConfereEstoqueListaOfertaCondicaoPagamento()
        {
            this.Query.WithSubquery.WhereExists(
                QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                    .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                    .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                    .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                    .Where(() => _ofertaAlias.QuantidadeDisponivel > 0)
                    .Where(() => _ofertaAlias.Preco > 0)
                    .Select(Projections.Property(() => _ofertaAlias.Codigo)));
        }

        /// <summary>
        /// Keeps products that have an offer in its inclusive date window with QuantidadeDisponivel
        /// above zero and a positive price.
        /// </summary>
        private void AdicionarFiltrosConfereEstoqueOferta()
        {
            this.Query.WithSubquery.WhereExists(
                QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                    .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                    .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                    .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                    .Where(() => _ofertaAlias.QuantidadeDisponivel > 0)
                    .Where(() => _ofertaAlias.Preco > 0)
                    .Select(Projections.Property(() => _ofertaAlias.Codigo)));
        }

        /// <summary>
        /// Keeps products that belong, through the promotion's Produtos collection, to a promotion
        /// whose Inicio to Termino window contains the current time. Price and stock are not
        /// checked.
        /// </summary>
        private void AdicionarFiltrosGrupoOferta()
        {
            this.Query.WithSubquery.WhereExists(
                QueryOver.Of<Entidades.Produto.Preco.Promocao>(() => _promocaoAlias)
                .JoinAlias(() => _promocaoAlias.Produtos, () => _produtoPromocaoAlias)
                .Where(() => _promocaoAlias.Inicio <= DateTime.Now)
                .Where(() => _promocaoAlias.Termino >= DateTime.Now)
                .Where(() => _produtoPromocaoAlias.Produto.Codigo == this.Alias.Codigo)
                .Select(Projections.Property(() => _promocaoAlias.Codigo))
            );
        }

        /// <summary>
        /// Keeps products that have an offer in its inclusive date window with a positive price;
        /// stock is not checked.
        /// </summary>
        private void AdicionarFiltrosListaOferta()
        {
            this.Query.WithSubquery.WhereExists(
                QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                    .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                    .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                    .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                    .Where(() => _ofertaAlias.Preco > 0)
                    .Select(Projections.Property(() => _ofertaAlias.Codigo)));
        }

        /// <summary>
        /// The same OR shape as the branch-stock variant, without any stock checks. The first
        /// condition needs a positive price on the user's branch entry of an offer in its window.
        /// The second accepts any offer in its window whatever its price.
        /// </summary>
        private void AdicionarFiltrosListaOfertasFiliais()
        {
            Entidades.Empresa.Filial filialAlias = null;

            string codigoFilial = UsuarioLogado.Current.UserCredential.Data?.CodigoFilial;

            this.Query.Where(
                Restrictions.Or(Subqueries.WhereExists(
                        QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                        .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                        .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                        .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                        .JoinAlias(() => _ofertaAlias.OfertasFiliais, () => _ofertaFilialAlias)
                        .JoinAlias(() => _ofertaFilialAlias.Filial, () => filialAlias)

                        .Where(() => filialAlias.Codigo == codigoFilial && _ofertaFilialAlias.Preco > 0)

                        .Select(Projections.Property(() => _ofertaAlias.Codigo))),

                         Subqueries.WhereExists(
                        QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                        .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                        .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                        .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                        .Select(Projections.Property(() => _ofertaAlias.Codigo)))
                        )
                    );
        }

        /// <summary>
        /// Reads five parameters and applies only the first rule that matches, in the order of the
        /// checks below. If none match, the default at the end applies.
        /// </summary>
        private void AdicionarFiltrosOferta()
        {
            bool exibirGrupoOferta = Entidades.Comum.Parametro.Igual("GRUPO_OFERTAS", "S", false);
            bool exibirListaOferta = Entidades.Comum.Parametro.Igual("PRECO_LISTA_OFERTA", "S", false);
            bool exibirFiltroPorEstoque = Entidades.Comum.Parametro.Igual("CONFERE_ESTOQUE_OFERTA", "S", false);
            bool confereEstoqueFilial = Entidades.Comum.Parametro.Igual("LISTA_OFERTAS_POR_FILIAL", "S", false);
            bool exibirListaOfertaPorCondicaoPagamento = Entidades.Comum.Parametro.Igual("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO", "S", false);

            // The group rule wins over every other parameter.
            if (exibirGrupoOferta)
            {
                AdicionarFiltrosGrupoOferta();
                return;
            }

            if (exibirListaOferta)
            {
                AdicionarFiltrosListaOferta();
                return;
            }

            // The branch-stock rule also needs a current credential. Example:
            // CONFERE_ESTOQUE_OFERTA and LISTA_OFERTAS_POR_FILIAL are "S" but no one is logged in;
            // the check falls through to the payment-condition rule if that parameter is "S", and
            // otherwise to the stock-only rule.
            if (exibirFiltroPorEstoque && confereEstoqueFilial && UsuarioLogado.Current?.UserCredential != null)
            {
                AdicionarFiltrosConfereEstoqueFiliaisOferta();
                return;
            }

            if (exibirFiltroPorEstoque && exibirListaOfertaPorCondicaoPagamento)
            {
                AdicionarFiltrosConfereEstoqueListaOfertaCondicaoPagamento();
                return;
            }

            if (exibirFiltroPorEstoque)
            {
                AdicionarFiltrosConfereEstoqueOferta();
                return;
            }

            // Reached only when stock checking is off, so the branch list is used without stock
            // conditions.
            if(confereEstoqueFilial)
            {
                AdicionarFiltrosListaOfertasFiliais();
                return;
            }

            // Default rule: any offer in its inclusive date window with a positive price.
            this.Query.WithSubquery.WhereExists(
                QueryOver.Of<Entidades.Produto.Preco.Oferta>(() => _ofertaAlias)
                    .Where(() => _ofertaAlias.Produto.Codigo == this.Alias.Codigo)
                    .Where(() => _ofertaAlias.DataInicial <= DateTime.Now)
                    .Where(() => _ofertaAlias.DataFinal >= DateTime.Now)
                    .Where(() => _ofertaAlias.Preco > 0)
                    .Select(Projections.Property(() => _ofertaAlias.Codigo)));
        }

        /// <summary>
        /// Saves the search as JSON in the history repository for the user in OidUsuario, under
        /// TipoPesquisa.Produto.
        /// </summary>
        private void GravarHistorico(Produto.Contratos.FiltrosListarProdutosContract pesquisa)
        {
            // A null AtualizarHistorico counts as "record"; only an explicit false skips the
            // write.
            if (this.Filtros == null || (this.Filtros.AtualizarHistorico.HasValue && this.Filtros.AtualizarHistorico.Value == false))
                return;

            // pesquisa is the same object as Filtros, so this value stays on the filters for the
            // rest of the query as well as going into the stored JSON.
            pesquisa.IdentificadorOrcamento = "0";

            var jsonConsulta = JsonConvert.SerializeObject(pesquisa);
            
            // Only page 1 is saved, so moving through later pages of the same search adds no new
            // history entries.
            if (pesquisa.NumeroPagina == 1)
                DomainBaseRepository<Entidades.Produto.HistoricoPesquisa, IHistoricoPesquisaRepository>.Repository.GravarPesquisa(pesquisa.OidUsuario, TipoPesquisa.Produto.ToInt32(), jsonConsulta);
        }
    }
}
