/*
 * Represents a product entity whose stored fields sit beside derived values for its code, display
 * colour, description, cash price, offer status, offer price and distribution-centre stock.
 * Several derived values read system parameters through Parametro and query repositories on first
 * access, then cache the result in a backing field for the life of the instance. Offers are
 * handled by two parallel chains. EmOferta decides whether the product is on offer,
 * CalcularPrecoOferta finds the offer price, and CalcularPreco combines both with Preco. Cor
 * depends on availability, EmOferta and stock. AtualizarOutrasReferencias merges incoming
 * alternate references into OutrasReferencias, and Salvar hands the entity to the repository.
 */
using GalraRo.Entidades.Comum;
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Spring.Data;
using GalraRo.Entidades.Seguranca;
using GalraRo.Entidades.Produto.Estoque;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto.Preco;
using System.Drawing;
using GalraRo.Security;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Produto.Contratos;
using GalraRo.Core;

using Parametro = GalraRo.Entidades.Comum.Parametro;

namespace GalraRo.Entidades.Produto
{
    /// <summary>
    /// Repository, used below by Imagens, Salvar and AtualizarOutrasReferencias, is inherited from
    /// DomainBase and is typed by the product repository interface given here.
    /// </summary>
    public class Produto : DomainBase<Produto, Repositorios.Produto.IProdutoRepository, Regras.Produto.IProdutoRules>
    {
        private Common.Logging.ILog _logger;
        private string _codigoProduto;
        private string _cor;
        private string _descricao;
        private string _descricaoLonga;
        private IList<ImagemProduto> _imagens;
        private IList<OutrasReferencias> _outrasReferencias;
        /// <summary>
        /// Backing caches for derived values. Null means not yet computed, and the matching getter
        /// fills the field on a read and returns it directly afterwards.
        /// </summary>
        private double? _precoAVista;
        private double? _precoOferta;
        private double? _precoSemOferta;
        private bool? _emOferta;
        private double? _quantidadeEstoqueCD;
        private string _texto01;
        private string _texto02;
        private string _texto03;
        private string _texto04;
        private string _texto05;
        private string _texto06;
        private string _texto07;
        private string _texto08;
        private string _texto09;
        private string _texto10;

        /// <summary>
        /// The logger is created on the first use and reused after that. In this class only
        /// AtualizarOutrasReferencias writes to it.
        /// </summary>
        public virtual Common.Logging.ILog Logger => _logger ?? (_logger = Common.Logging.LogManager.GetLogger<Produto>());

        public Produto()
        {
        }

        /// <summary>
        /// Keeps the given dynamic object in DynamicInstance, a member inherited from the base
        /// class. No other field is set.
        /// </summary>
        public Produto(dynamic dynamicInstance)
        {
            DynamicInstance = dynamicInstance;
        }

        public virtual double? AliquotaICMS { get; set; }
        public virtual IList<Preco.ProdutoAreaVenda> AreasVenda { get; set; }
        public virtual string BloqueiaProduto { get; set; }
        public virtual int CadastroFranquia { get; set; }
        public virtual Classe Classe { get; set; }
        public virtual string ClassificacaoFiscal { get; set; }
        public virtual string Codigo { get; set; }
        public virtual string CodigoBarrasEmbalagem { get; set; }
        public virtual string CodigoCEST { get; set; }
        public virtual string CodigoFabricante { get; set; }
        public virtual string CodigoFoc { get; set; }
        public virtual int CodigoFornecedor { get; set; }
        public virtual string CodigoInterno { get; set; }
        public virtual string CodigoMensagem { get; set; }
        public virtual string CodigoNatureza { get; set; }
        public virtual string CodigoNCM { get; set; }

        public virtual string CodigoProduto
        {
            get
            {
                // A non-empty cached or assigned code wins. Otherwise the movement key comes from
                // the first non-empty of the three parameters, checked in order. Only "R" selects
                // Referencia. "C" and any other value, including null, select Codigo. If the
                // chosen value is null or empty, the check above fails on the next read and the
                // lookup runs again.
                if (!string.IsNullOrEmpty(_codigoProduto)) return _codigoProduto;
                string chaveMovimentacao = !string.IsNullOrEmpty(Parametro.Obter("CHAVE_MOVIMENTACAO_ORCAMENTO")) ? Parametro.Obter("CHAVE_MOVIMENTACAO_ORCAMENTO") :
                                           !string.IsNullOrEmpty(Parametro.Obter("CHAVEMOVIMFL")) ? Parametro.Obter("CHAVEMOVIMFL") :
                                           Parametro.Obter("CHAVEMOVIM");

                switch (chaveMovimentacao)
                {
                    case("R"):
                        _codigoProduto = Referencia;
                        break;
                    case("C"):
                        _codigoProduto = Codigo;
                        break;
                    default:
                        _codigoProduto = Codigo;
                        break;
                }
                return _codigoProduto;
            }
            set { _codigoProduto = value; }
        }

        public virtual double? ComissaoVenda { get; set; }
        /// <summary>
        /// N2 formats with the current culture. A null ComissaoVenda gives null instead of text.
        /// </summary>
        public virtual string ComissaoVendaFormatado { get { return ComissaoVenda?.ToString("N2"); } }
        public virtual int ControleLote { get; set; }

        public virtual string Cor
        {
            // An assigned non-empty colour wins. Otherwise the colour is recomputed on every read,
            // without caching, from availability, offer status and branch stock.
            get { return !string.IsNullOrEmpty(_cor) ? _cor : ObterCorSituacao(); }
            set { _cor = value; }
        }

        public virtual double? Custo1 { get; set; }
        public virtual double? Custo2 { get; set; }
        public virtual DateTime? DataCusto { get; set; }
        public virtual DateTime DataCadastro { get; set; }
        public virtual DateTime? DataPrecoCompra { get; set; }
        public virtual string Descricao { get; set; }
        public virtual string DescricaoDisponibilidade { get; set; }
        /// <summary>
        /// Decided on each read: DescricaoLonga when UTILIZAR_DESCRICAO_LONGA_PRODUTOS equals "S",
        /// otherwise Descricao.
        /// </summary>
        public virtual string DescricaoExibicao { get => Parametro.Igual("UTILIZAR_DESCRICAO_LONGA_PRODUTOS", "S") ? DescricaoLonga : Descricao; }
        public virtual string DescricaoLonga { get; set; }
        public virtual string DiasImportacao { get; set; }
        public virtual string DigitoVerificador { get; set; }
        public virtual Categoria Disponibilidade { get; set; }
        /// <summary>
        /// Evaluated once and cached. The first enabled rule below decides, in the order that
        /// CalcularPrecoOferta takes them. Reordering them changes the result.
        /// </summary>
        public virtual bool EmOferta
        {
            get
            {
                // Once set, the flag is kept for the life of the instance, so parameter changes
                // made after the first read are not seen.
                if (_emOferta.HasValue)
                    return _emOferta.Value;

                var habilitaGrupoOfertas = Parametro.Igual("GRUPO_OFERTAS", "S");
                var habilitaListaOferta = Parametro.Igual("PRECO_LISTA_OFERTA", "S");
                var conferirEstoqueOferta = Parametro.Igual("CONFERE_ESTOQUE_OFERTA", "S");
                var listaOfertasPorFilial = Parametro.Igual("LISTA_OFERTAS_POR_FILIAL", "S");
                var verificarOfertaPorFormaPagamento = Parametro.Igual("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO", "S");

                // Verificar se configurado para aplicar desconto por grupo
                if (habilitaGrupoOfertas)
                    _emOferta = DomainBaseRepository<Preco.Promocao, Repositorios.Produto.Preco.IPromocaoRepository>.Repository.ProdutoEmOferta(Codigo);

                // Verificar se o preço do produto está cadastrado em lista de oferta.
                else if (habilitaListaOferta)
                    _emOferta = DomainBaseRepository<Entidades.Produto.Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoque(Codigo);

                // Verificar se está com preço em oferta e estoque suficiente configurado
                else if (conferirEstoqueOferta && listaOfertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
                {
                    // The branch-specific, stock-checked offer is tried first, using the branch
                    // code read through GetData. If it is false, the general stock-checked offer
                    // is asked, so either source is enough. For example, a false branch result and
                    // a true general result give true.
                    var produtoEmOferta = DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository
                        .ProdutoEmOfertaComEstoqueFilial(Codigo, UsuarioLogado.Current.UserCredential.GetData<string>("CodigoFilial"));
                    _emOferta = produtoEmOferta || DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ProdutoEmOfertaComEstoque(Codigo);
                }

                // Taken only when the branch check above was not.
                else if (conferirEstoqueOferta && verificarOfertaPorFormaPagamento)
                    _emOferta = DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ProdutoEmOfertaComEstoquePorFormaPagamento(Codigo);

                // The plain stock-checked offer, when neither check above was taken.
                else if (conferirEstoqueOferta)
                    _emOferta = DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ProdutoEmOfertaComEstoque(Codigo);

                // Without stock checking, the branch offers ignoring stock.
                else if (listaOfertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
                {
                    // This is the same either-source rule without stock checking. The branch
                    // lookup is tried first, then the lookup without a branch.
                    var produtoEmOferta = DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository
                        .ProdutoEmOfertaSemEstoqueComFilial(Codigo, UsuarioLogado.Current.UserCredential.GetData<string>("CodigoFilial"));

                    _emOferta = produtoEmOferta || DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo);
                }

                // Reached when no branch above ran. One example is the branch-list switch on with
                // no logged-in credential and stock checking off. The plain lookup, with no stock
                // or branch, then decides.
                if (!_emOferta.HasValue)
                    _emOferta = DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo);

                return _emOferta.Value;
            }
        }
        public virtual IList<EstoqueProdutoFilial> Estoques { get; set; }
        public virtual bool ExisteImagem { get; set; }
        public virtual bool? FlagEtiqueta { get; set; }
        public virtual double? FatorConversao { get; set; }
        /// <summary>
        /// A null FatorConversao gives null. Otherwise the value is formatted with two decimals in
        /// the current culture.
        /// </summary>
        public virtual string FatorConversaoFormatado { get { return FatorConversao?.ToString("N2"); } }
        public virtual double? FatorImportacao { get; set; }
        public virtual Fornecedor.Fornecedor Fornecedor { get; set; }

        public virtual IList<ImagemProduto> Imagens
        {
            // Loaded from the repository by Codigo on the first read and cached. Assigning null
            // makes the next read load the images again.
            get { return _imagens ?? (_imagens = Repository.ListarImagens(Codigo)); }
            set { _imagens = value; }
        }
        
        public virtual double? IpiImportacao { get; set; }
        public virtual string Modelo { get; set; }
        public virtual string NomeFornecedor { get; set; }
        public virtual string Observacao { get; set; }
        public virtual double? MarkupMinimoVenda { get; set; }
        public virtual double? DescontoFabricante { get; set; }
        public virtual int? ImprimirVolumeNotaFiscal { get; set; }
        public virtual double? Volume { get; set; }
        public virtual int? BloquearEncomenda { get; set; }
        public virtual int? BloquearPesagem { get; set; }
        public virtual int? PrazoEntrega { get; set; }
        public virtual int? CodigoEmbalagem { get; set; }
        public virtual int? CodigoComponente { get; set; }
        public virtual int? CodigoBase { get; set; }
        public virtual int? ProdutoControlado { get; set; }
        public virtual string CodigoProdutoExterno { get; set; }
        public virtual int? Embalagem { get; set; }
        public virtual string Origem { get; set; }
        public virtual IList<OutrasReferencias> OutrasReferencias { get; set; }
        public virtual int PaisOrigem { get; set; }
        public virtual double PesoLiquido { get; set; }
        public virtual double Preco { get; set; }
        public virtual double PrecoAgregado { get; set; }

        public virtual double PrecoAVista
        {
            get
            {
                if (_precoAVista.HasValue) return _precoAVista.Value;

                // The cache starts as Preco, so with the parameter off the cash price is just
                // Preco, and that value is kept.
                _precoAVista = Preco;
                if (!Parametro.Igual("EXIBIR_PRECO_COMISSAO_NA_CONSULTA_PRODUTOS", "S")) return _precoAVista.Value;

                // DESCONTO_A_VISTA_PARA_DEVOLUCAO takes precedence whenever it is non-empty.
                // Otherwise DESCONTO_VENDA_VISTA supplies the percentage.
                var percentual = !string.IsNullOrEmpty(Parametro.Obter("DESCONTO_A_VISTA_PARA_DEVOLUCAO")) ? Parametro.Obter("DESCONTO_A_VISTA_PARA_DEVOLUCAO").ToDouble() : Parametro.Obter("DESCONTO_VENDA_VISTA").ToDouble();
                // Example: Preco 200 with percentage 5 gives 200 - 200 * 0.05 = 190. A zero or
                // negative percentage leaves Preco unchanged.
                _precoAVista = percentual > 0 ? _precoAVista - (_precoAVista * (percentual / 100)) : _precoAVista;
                return _precoAVista.Value;
            }
            set { _precoAVista = value; }
        }

        /// <summary>
        /// C2 formats as currency in the current culture. Reading it computes and caches
        /// PrecoAVista.
        /// </summary>
        public virtual string PrecoAVistaFormatado { get => PrecoAVista.ToString("C2"); }

        /// <summary>
        /// Not cached. Each read calls CalcularPreco with offers considered, which uses the cached
        /// EmOferta and PrecoOferta.
        /// </summary>
        public virtual double PrecoCalculado { get => CalcularPreco(); }

        public virtual double? PrecoCIF { get; set; }
        public virtual double? PrecoCIF2 { get; set; }
        public virtual double? PrecoCompra { get; set; }
        public virtual double? PrecoFOB { get; set; }
        public virtual double? PrecoFOB2 { get; set; }

        /// <summary>
        /// CalcularPrecoOferta returns a non-null double, so the first read always fills the cache,
        /// even when the result is zero.
        /// </summary>
        public virtual double? PrecoOferta { get { return _precoOferta ?? (_precoOferta = CalcularPrecoOferta()); } }

        public virtual double PrecoOriginal { get; set; }

        public virtual double PrecoSemOferta
        {
            get
            {
                if (_precoSemOferta.HasValue) return _precoSemOferta.Value;

                // CalcularPreco(false) returns Preco at once, so this equals Preco at the first
                // read. It stays fixed afterwards even if Preco changes.
                _precoSemOferta = CalcularPreco(false);
                return _precoSemOferta.Value;
            }
        }

        public virtual double Quantidade { get; set; }
        public virtual double? QuantidadeEmbalagem { get; set; }

        public virtual double QuantidadeEstoqueCD
        {
            get
            {
                if (_quantidadeEstoqueCD.HasValue) return _quantidadeEstoqueCD.Value;

                // With the parameter off, 0 is returned without caching, so the parameter is
                // checked again on later reads unless a value was assigned.
                if (!Parametro.Igual("EXIBIR_ESTOQUE_OUTRAS_FILIAIS", "S"))
                {
                    return _quantidadeEstoqueCD ?? 0;
                }

                // The logged-in user's priority branch decides which entry of Estoques counts. A
                // null branch also returns 0 without caching.
                var usuario = DomainBase<Usuario, Repositorios.Seguranca.IUsuarioRepository, Regras.Seguranca.IUsuarioRules>.Repository.ObterUsuarioLogado();
                Filial filial = DomainBaseNoRules<Filial, Repositorios.Empresa.IFilialRepository>.Repository.ObterFilialPrioritariaUsuario(usuario);

                if (filial == null)
                {
                    return _quantidadeEstoqueCD ?? 0;
                }

                // Only the Estoques already loaded on this instance are searched, and no stock
                // query is made here. A null or empty list yields no entry.
                var estoque = Estoques != null && Estoques.Any() ? Estoques.FirstOrDefault(e => e.CodigoFilial == filial.Codigo) : null;
                // Available stock is quantity minus reserved quantity: 10 on hand with 3 reserved
                // gives 7. A missing entry for the branch gives 0, and that 0 is cached.
                _quantidadeEstoqueCD = (estoque?.Quantidade - estoque?.QuantidadeReservada) ?? 0;

                return _quantidadeEstoqueCD ?? 0;
            }
            // Assigning any value, including 0, makes every later read return it directly.
            set { _quantidadeEstoqueCD = value; }
        }

        public virtual double QuantidadeEstoqueFilial { get; set; }
        public virtual double QuantidadeEstoqueOutraFilial { get; set; }
        public virtual double? QuantidadeMinimaVenda { get; set; }
        /// <summary>
        /// A null QuantidadeMinimaVenda gives null. Otherwise the value is formatted with two
        /// decimals.
        /// </summary>
        public virtual string QuantidadeMinimaVendaFormatado { get { return QuantidadeMinimaVenda?.ToString("N2"); } }
        public virtual double? QuantidadeMinimaVendaProduto { get; set; }
        public virtual double? QuantidadeVolume { get; set; }
        public virtual string Referencia { get; set; }
        public virtual string Serie { get; set; }
        public virtual Categoria SistemaTintometrico { get; set; }
        public virtual string Status { get; set; }
        public virtual string Status2 { get; set; }
        public virtual string Status3 { get; set; }
        public virtual string Status4 { get; set; }
        public virtual string Status5 { get; set; }
        public virtual int? TaxaFinanceiraEspecial { get; set; }
        public virtual int? TemEstocagem { get; set; }
        public virtual string TextoNotaFiscal { get; set; }
        public virtual string TextoTecnico { get; set; }
        public virtual string Tipo { get; set; }
        public virtual string TipoComponente { get; set; }
        public virtual string TipoEntrega { get; set; }
        public virtual string Unidade1 { get; set; }
        public virtual string Unidade2 { get; set; }
        public virtual string UnidadeAgregado { get; set; }
        public virtual string UnidadeCompra { get; set; }
        public virtual string VendaSemQuantidadeDisponivel { get; set; }
        public virtual string DiaUltEnt { get; set; }
        public virtual string DiaUltCom { get; set; }
        public virtual string DiaUltVen { get; set; }
        public virtual string CodigoMaq { get; set; }
        public virtual string NumeroLote { get; set; }
        public virtual string CodigoColecao { get; set; }
        public virtual string NumUltSel { get; set; }

        public virtual double CalcularPreco(bool considerarOferta = true)
        {
            // Offers are skipped when considerarOferta is false or the product is not on offer,
            // and Preco is returned. Reading EmOferta here may run its repository queries on the
            // first call.
            if (!(considerarOferta && EmOferta)) return Preco;
            // A null, zero or negative offer price also falls back to Preco. Example: on offer,
            // PrecoOferta 80 and Preco 100 return 80, while PrecoOferta 0 returns 100.
            if (!(PrecoOferta.HasValue && PrecoOferta > 0)) return Preco;

            return PrecoOferta.Value;
        }

        public virtual double CalcularPrecoOferta()
        {
            // The switches are checked in the same order as in EmOferta, but this chain returns
            // prices instead of flags. With group or list offers enabled, the result is
            // PrecoSemOferta, which is Preco, so CalcularPreco then yields Preco even for an
            // offered product. PrecoSemOferta never reads EmOferta or PrecoOferta, so no loop
            // arises.
            var habilitaGrupoOfertas = Parametro.Igual("GRUPO_OFERTAS", "S");
            var habilitaListaOferta = Parametro.Igual("PRECO_LISTA_OFERTA", "S");
            var conferirEstoqueOferta = Parametro.Igual("CONFERE_ESTOQUE_OFERTA", "S");
            var listaOfertasPorFilial = Parametro.Igual("LISTA_OFERTAS_POR_FILIAL", "S");
            var verificarOfertaPorFormaPagamento = Parametro.Igual("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO", "S");

            // Verificar se configurado para aplicar desconto por grupo
            if (habilitaGrupoOfertas)
                return PrecoSemOferta;

            // Verificar se o preço do produto está cadastrado em lista de oferta.
            if (habilitaListaOferta)
                return PrecoSemOferta;

            // Verificar se está com preço em oferta e estoque suficiente configurado
            if (conferirEstoqueOferta && listaOfertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
            {
                // Here the branch code is taken from UserCredential.Data, and it may be null when
                // Data is null.
                var precoEmOferta = DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository
                    .ObterPrecoOfertaComEstoqueFilial(Codigo, UsuarioLogado.Current.UserCredential.Data?.CodigoFilial);
                // A branch price of zero or less counts as no branch price. Example: branch price
                // 0 and general stock price 45 returns 45, while branch price 50 returns 50
                // without the second query.
                return precoEmOferta > 0 ? precoEmOferta : DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoque(Codigo);
            }
            else if (conferirEstoqueOferta && verificarOfertaPorFormaPagamento)
                return DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoquePorFormaPagamento(Codigo);
            else if (conferirEstoqueOferta)
                return DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoque(Codigo);
            else if (listaOfertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
            {
                var precoEmOferta = DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository
                        .ObterPrecoEmOfertaSemEstoqueComFilial(Codigo, UsuarioLogado.Current.UserCredential.Data?.CodigoFilial);
                // Same fallback rule without stock: a branch price above zero wins, otherwise the
                // lookup without a branch is used.
                return precoEmOferta > 0 ? precoEmOferta : DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo);
            }

            // Reached when no switch applies. It is also reached when the branch-list switch is on
            // but there is no logged-in credential and stock checking is off.
            return DomainBaseRepository<Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo);
        }

        private string ObterCorSituacao()
        {
            // Availability is checked before offer and stock. The three named availability values
            // map to fixed colours and return at once.
            if (Disponibilidade != null)
                switch (Disponibilidade.NomeInterno)
                {
                    case "DISPONIBILIDADE_DE_COMPRA_FORA_DE_LINHA":
                        return Color.FromArgb(0, 200, 0).ToHex();
                    case "DISPONIBILIDADE_DE_COMPRA_FORA_DO_MIX":
                        return Color.FromArgb(128, 0, 0).ToHex();
                    case "DISPONIBILIDADE_DE_COMPRA_ENCOMENDA":
                        return Color.FromArgb(236, 120, 15).ToHex();
                }

            // Any other or missing availability falls through to this choice. On offer gives one
            // colour. Otherwise, QuantidadeEstoqueFilial of zero or less gives another colour and
            // positive stock a third. Each colour is turned into text by the ToHex extension.
            return EmOferta
                ? Color.FromArgb(0, 0, 255).ToHex()
                : (QuantidadeEstoqueFilial <= 0 ? Color.FromArgb(255, 0, 0).ToHex() : Color.FromArgb(0, 0, 0).ToHex());
        }

        public virtual EstoqueProdutoFilial ObterEstoqueFilial(string codigoFilial)
        {
            // Queries the repository by Codigo and the given branch on each call, independent of
            // the loaded Estoques list.
            return DomainBaseRepository<EstoqueProdutoFilial, Repositorios.Produto.Estoque.IEstoqueProdutoFilialRepository>.Repository.Obter(Codigo, codigoFilial);
        }

        public virtual void Salvar()
        {
            // Passes this instance to the inherited repository's SaveOrUpdate.
            Repository.SaveOrUpdate(this);
        }

        public virtual void AtualizarOutrasReferencias(IList<OutrasReferenciasContract> outrasReferencias)
        {
            // Null or empty input returns without any change.
            if (outrasReferencias == null || !outrasReferencias.Any()) return;

            foreach (var referencia in outrasReferencias)
            {
                // Matches by Referencia against the references already on this product. Entries
                // added earlier in this loop are included.
                var outraReferencia = this.OutrasReferencias?.FirstOrDefault(o => o.Referencia == referencia.Referencia);

                if (outraReferencia == null)
                {
                    // For a reference not yet on the product, the repository is asked whether it
                    // already belongs to a product, given the contract's CodigoProduto. A non-null
                    // code means the reference is taken.
                    var codigoProduto = Repository.ConsultarJaExisteOutraReferencia(referencia.Referencia, referencia.CodigoProduto);

                    if (codigoProduto == null)
                    {
                        outraReferencia = new OutrasReferencias(this, referencia.Referencia);
                        // The list is created on demand, so a product with no references can still
                        // receive one.
                        this.OutrasReferencias = this.OutrasReferencias ?? new List<OutrasReferencias>();
                        this.OutrasReferencias.Add(outraReferencia);
                    }
                    else
                    {
                        // A taken reference is only logged. outraReferencia stays null, so the EAN
                        // below is not applied to it.
                        Logger.Info(string.Format("Data/hora:{0} Referência {1} já existe para o produto {2}", DateTime.Now, referencia.Referencia, codigoProduto));
                    }				
                }

                // Existing and newly created references both receive the contract's EAN. A
                // reference repeated in the input matches the one added earlier in the loop, so
                // the last EAN wins.
                if (outraReferencia != null) outraReferencia.CodigoBarraEAN = referencia.CodigoBarraEAN;
            }
        }
    }
}
