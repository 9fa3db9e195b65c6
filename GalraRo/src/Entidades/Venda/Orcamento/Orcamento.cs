/*
 * Models a sales quote as a domain entity: most of its members are plain properties, while changes
 * are handed to the static Rules member and lookups to the static Repository member inherited from
 * DomainBase. Some related data is fetched on first read and kept in private fields: the sales
 * area, the e-mail helper, the client, the carrier, the payment-method installments and the quote
 * losses. Methods that change discounts, freight, insurance or payment call LimparParcelas, so
 * those installment caches are fetched again on the next read. The item list works the other way:
 * its getter fetches from the repository on every read, renumbers the items and attaches
 * pending-delivery alerts, and ObterItem and ObterItemPorIndice search only the list that read
 * left behind. Several checks are switched on by named parameters compared with "S", and
 * inconsistencies grouped into errors, pendencies and questions drive the Possui* flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Contexts;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Vendedor;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Security;
using GalraRo.Spring.Data;
using GalraRo.Venda;
using System.Runtime.CompilerServices;
using GalraRo.Regras.Venda.Orcamento;

namespace GalraRo.Entidades.Venda.Orcamento
{
    /// <summary>
    /// Quote entity; DomainBase receives the entity type, its repository interface and its rules
    /// interface as generic arguments.
    /// </summary>
    public class Orcamento : DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>
    {
        #region Construtores

        /// <summary>
        /// Passes the given instance to the base constructor; unlike the parameterless constructor
        /// it leaves Vendedor null.
        /// </summary>
        public Orcamento(object comInstance) : base(comInstance)
        {
        }

        public Orcamento()
        {
            // A fresh quote starts with a placeholder salesperson object, so members that read
            // Vendedor, such as RegistrarPerdaCotacao and
            // VendedorPermitidoAlterarVendedorRelacionadoCliente, find an object rather than null.
            Vendedor = new GalraRo.Entidades.Vendedor.Vendedor() { SenhaVendedor = "1" };
        }

        #endregion

        /// <summary>
        /// Defaults to true; AtualizarRecalcularParcelas goes through Rules instead of assigning
        /// this directly.
        /// </summary>
        public bool RecalcularParcelas { get; set; } = true;

        /// <summary>
        /// Null means the area has not been fetched yet; once set, AreaVenda keeps returning it.
        /// </summary>
        private int? _areaVenda;
        private EmailCliente _emailCliente;
        private GalraRo.Entidades.Cliente.Cliente _cliente;
        private int _idObjeto;
        private IList<ItemOrcamento> _itensOrcamento;
        private Parcelamento _parcelamento;
        private IList<Parcela> _parcelasFormaPagamento;
        private IList<PerdaCotacao> _perdaCotacao;
        private string _descricaoSituacao;
        private SituacaoOrcamento _situacaoOrcamento;
        private TransportadoraOrcamento _transportadora;
        private IList<PerdaCotacao> _perdasCotacao;

        /// <summary>
        /// Fetched once through Repository.ObterAreaVenda and kept in _areaVenda, and nothing in
        /// this class clears it. If the repository returns null, reading Value throws
        /// InvalidOperationException.
        /// </summary>
        public int AreaVenda => _areaVenda ?? (_areaVenda = Repository.ObterAreaVenda(this)).Value;

        /// <summary>
        /// Not cached: each read queries Autorizado.Repository, the same call that ObterAutorizado
        /// makes.
        /// </summary>
        public Autorizado Autorizado => Autorizado.Repository.Obter(this);

        /// <summary>
        /// The cached client is reused only when it is non-null and has a nonzero Codigo; otherwise
        /// ClienteOrcamento.Repository is queried and the result stored. A client with Codigo 0 is
        /// therefore fetched again on every read. Setting _cliente to null, as AtualizarCliente,
        /// RemoverCliente and ObterCliente do, forces a reload.
        /// </summary>
        public virtual GalraRo.Entidades.Cliente.Cliente Cliente => _cliente != null && _cliente.Codigo != 0 ? _cliente : _cliente = ClienteOrcamento.Repository.Obter(this);

        public int Codigo { get; set; }

        public int CodigoCliente { get; set; }

        public string CodigoDAV { get; set; }

        public int CodigoFormaPagamento { get; set; }

        public int? CodigoTipoDocumento { get; set; }

        public string CodigoVendedor { get; set; }

        public virtual DateTime? DataAtualizacao { get; set; }

        public DateTime? DataMarcadaEntrega { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }

        public DateTime? DataValidade { get; set; }

        public double DescontoAcumulado { get; set; }

        public string DescricaoSituacao { get; set; }

        /// <summary>
        /// Looks up the description of the TurnosEntrega member by its name through EnumHelper;
        /// null when no delivery shift is set.
        /// </summary>
        public string DescricaoTurnoEntrega => TurnoEntrega.HasValue ? GalraRo.Core.Enums.EnumHelper.GetItemDescription(typeof(TurnosEntrega), TurnoEntrega.Value.ToString()) : null;

        /// <summary>
        /// Created on first read, bound to this quote, and reused after that.
        /// </summary>
        public EmailCliente EmailCliente => _emailCliente ?? (_emailCliente = new EmailCliente(this));

        public virtual Endereco EnderecoCobranca { get; set; }

        public virtual Endereco EnderecoEntrega { get; set; }

        public virtual Endereco EnderecoFaturamento { get; set; }

        public IList<EnderecoOrcamento> Enderecos { get; set; }

        public bool EntregaPosterior { get; set; }

        public Filial Filial { get; set; }

        public string FinalidadeVenda { get; set; }

        /// <summary>
        /// Not cached: each read runs ObterFormaPagamento, which queries the repository.
        /// </summary>
        public FormaPagamento FormaPagamento => ObterFormaPagamento();

        public string IdentificadorOrcamento { get; set; }

        public int IdObjeto
        {
            get { return _idObjeto; }
            // The setter also rebuilds IdentificadorOrcamento from the value, so setting 42 gives
            // "orcamento#42". IdentificadorOrcamento has its own public setter, so a later
            // assignment can make the two differ.
            set
            {
                _idObjeto = value;
                IdentificadorOrcamento = $"orcamento#{value}";
            }
        }

        public IList<TipoInconsistencia> Inconsistencias { get; set; }

        public IndicadorOrcamento Indicador { get; set; }

        /// <summary>
        /// Each read refetches the items, replacing _itensOrcamento, then renumbers them from 1 and
        /// runs the pending-delivery alert check. That check can make further queries for the
        /// client and for open order items. Callers that need the list more than once should keep
        /// it in a local variable.
        /// </summary>
        public IList<ItemOrcamento> ItensOrcamento
        {
            get
            {
                // Whatever list an earlier read returned is dropped from the field here, so
                // ObterItem and ObterItemPorIndice search only this new list.
                _itensOrcamento = Repository.ObterItensOrcamento(this);
                AtualizarIndicesItens();
                AtualizarAlertas();
                return _itensOrcamento;
            }
        }

        /// <summary>
        /// Queried on every read, unlike AreaVenda, which is cached.
        /// </summary>
        public string NomeAreaVenda => Repository.ObterNomeAreaVenda(this);

        public int? Numero { get; set; }

        /// <summary>
        /// True when a pendency group holds an entry with MotivoObrigatorio set. Inconsistencias
        /// stays null until ListarInconsistencias or AtualizarInconsistencias runs, and until then
        /// this is false.
        /// </summary>
        public bool ObrigatorioInformarMotivoLiberacaoPendencias => Inconsistencias != null && Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pendencia && i.Inconsistencias != null && i.Inconsistencias.Any(ic => ic.MotivoObrigatorio));

        public virtual string ObservacaoNF { get; set; }

        public virtual string ObservacaoOrcamento { get; set; }

        public Parcelamento Parcelamento
        {
            get
            {
                // The getter always queries the repository and overwrites the field, so a value
                // assigned through the setter is not what the next read returns.
                return _parcelamento = Repository.ObterParcelamento(this);
            }

            set
            {
                _parcelamento = value;
            }
        }

        public IList<Parcela> ParcelasFormaPagamento
        {
            get
            {
                // Kept until LimparParcelas clears it; a value assigned through the setter is
                // returned until then.
                return _parcelasFormaPagamento ??
                       (_parcelasFormaPagamento = Repository.ObterParcelas(this));
            }
            set
            {
                _parcelasFormaPagamento = value;
            }
        }

        public string PedidoCompraCliente { get; set; }

        public double PercentualDesconto { get; set; }

        public double PercentualDescontoAcumulado { get; set; }

        public double PercentualSeguroEntrega { get; set; }

        public IList<PerdaCotacao> PerdasCotacao
        {
            get
            {
                // Loads losses by order number only when Numero is positive and nothing is cached.
                // For example, with Numero null it returns null until something is assigned; with
                // Numero 15 it loads once and then returns the same list.
                if (Numero != null && Numero > 0 && _perdasCotacao == null) _perdasCotacao = PerdaCotacao.Repository.ListarPorPedido(Numero.Value);
                return _perdasCotacao;
            }
            set
            {
                _perdasCotacao = value;
            }
        }

        public bool PermiteImprimir
        {
            get
            {
                // Each of the two parameters, when "S", blocks printing for one situation:
                // awaiting release, or pending. With both parameters off, printing is always
                // allowed.
                if (GalraRo.Entidades.Comum.Parametro.Igual("BLOQUEAR_IMPRESSAO_ORCAMENTO_AGUARDANDO_LIBERACAO", "S") && this.Situacao == GalraRo.Comum.SituacaoVenda.AguardandoLiberacao) return false;
                if (GalraRo.Entidades.Comum.Parametro.Igual("BLOQUEAR_IMPRESSAO_ORCAMENTO_PENDENTE", "S") && this.Situacao == GalraRo.Comum.SituacaoVenda.Pendente) return false;
                return true;
            }
        }

        /// <summary>
        /// Reads Cliente, which can query the repository when the cached client has Codigo 0; this
        /// property reads it twice.
        /// </summary>
        public virtual bool PossuiCliente => this.Cliente != null && this.Cliente.Codigo > 0;

        /// <summary>
        /// Also requires a non-empty CpfCnpj; each Cliente read here is subject to the same reload
        /// rule.
        /// </summary>
        public virtual bool PossiuCPFCNPJCliente => this.Cliente != null && this.Cliente.Codigo > 0 && !string.IsNullOrEmpty(this.Cliente.CpfCnpj);

        /// <summary>
        /// An error group with any entry counts, whether or not it is authorised.
        /// </summary>
        public bool PossuiErros => Inconsistencias != null && Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Erro && i.Inconsistencias != null && i.Inconsistencias.Any());

        /// <summary>
        /// Unlike errors, only entries whose Autorizado is false count, so a pendency group whose
        /// entries are all authorised does not make this true.
        /// </summary>
        public bool PossuiPendencias =>
            Inconsistencias != null && Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pendencia && i.Inconsistencias != null && i.Inconsistencias.Any(a => !a.Autorizado));

        /// <summary>
        /// Same rule as PossuiPendencias, applied to the question group.
        /// </summary>
        public bool PossuiPerguntas => Inconsistencias != null && Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta && i.Inconsistencias != null && i.Inconsistencias.Any(a => !a.Autorizado));

        /// <summary>
        /// Queried on every read; nothing is cached.
        /// </summary>
        public IList<GalraRo.Entidades.Vendedor.Vendedor> Vendedores => Repository.ListarVendedores(this);

        public IList<Profissional> Profissionais => Repository.ListarProfissionais(this);

        public bool RequisitarFinalidadeVenda { get; set; }

        public GalraRo.Comum.SituacaoVenda? Situacao { get; set; }

        public bool SomenteLeitura { get; set; }

        public double SubTotal { get; set; }

        /// <summary>
        /// Queried on every read; ObterTipoDocumento makes the same call.
        /// </summary>
        public TipoDocumento TipoDocumento => Repository.ObterTipoDocumento(this);

        public string TipoFrete { get; set; }

        public double? TipoOperacao { get; set; }

        public string TipoOperacaoDescricao { get; set; }

        /// <summary>
        /// Reads the parameter on each access, so a change to the parameter takes effect on the
        /// next read.
        /// </summary>
        public bool TipoOperacaoObrigatorio => Entidades.Comum.Parametro.Igual("RESTRINGE_TPO_ORCAMENTO", "S");

        public string TipoSaida { get; set; }

        public TransportadoraOrcamento Transportadora
        {
            get
            {
                // Cached after the first read; DefinirTransportadora goes through Rules and does
                // not clear the cache, while ObterTransportadora always queries fresh.
                return _transportadora ?? (_transportadora = Repository.ObterTransportadora(this));
            }
            set
            {
                _transportadora = value;
            }
        }

        public TurnosEntrega? TurnoEntrega { get; set; }

        public virtual bool UsarObservacaoTextoLivreNF { get; set; }

        public bool UtilizaPlanoPagamento { get; set; }

        public bool Valido { get; set; }

        public double ValorAcrescimoFinanceiro { get; set; }

        public double ValorDesconto { get; set; }

        public double ValorDespesasInclusas { get; set; }

        public double ValorFrete { get; set; }

        public double ValorIPI { get; set; }

        public double ValorSeguroEntrega { get; set; }

        public double ValorSubstituicao { get; set; }

        public double ValorTotal { get; set; }

        public double ValorTotalMercadorias { get; set; }

        public bool VendaComAutorizado { get; set; }

        public GalraRo.Entidades.Vendedor.Vendedor Vendedor { get; set; }

        #region Métodos

        /// <summary>
        /// Adds a product, or raises the quantity of an existing line when the product asks for
        /// that on repeats. Returns without doing anything for a null product. The totals flag
        /// reaches only the plain-product rule, and tinted products get their totals refreshed
        /// here. When atualizarIndices is true, the resulting item's Index is set from the
        /// refetched item count.
        /// </summary>
        public void AdicionarItem(GalraRo.Produto.Contratos.ProdutoContract produto, bool atualizarTotais, bool atualizarIndices = true)
        {
            if (produto == null) return;

            // verificar se existe adicionado, caso exista e a ação para produto repetido seja soma então incrementar a quantidade;
            var isAdicionado = produto.CorTinta != null ? ProdutoAdicionado(produto.Codigo, produto.CorTinta.Codigo) : ProdutoAdicionado(produto.Codigo);

            // Holds either the matched existing line or, further down, the newly created one.
            ItemOrcamento itemRepetido = null;
            // Only the IncrementarQuantidade action reuses a line; with any other action a
            // duplicate product still gets a new line.
            if (isAdicionado && produto.AcaoProdutoRepetido == AcaoProdutoRepetido.IncrementarQuantidade)
            {
                // ProdutoAdicionado already fetched the items once; this read fetches them again.
                var itens = ItensOrcamento;

                // LastOrDefault picks the most recently listed match. For tinted products the
                // match also needs the colour and a Classe equal to "itempedidovenda" ignoring
                // case. If that finds nothing, execution falls through to creating a new line.
                itemRepetido = produto.CorTinta == null
                    ? itens.LastOrDefault(i => i.Codigo == produto.Codigo)
                    : itens.LastOrDefault(i => i.CodigoProdutoTinta == produto.Codigo && i.CodigoCorTinta == produto.CorTinta.Codigo && i.Classe.ToLower() == "itempedidovenda");
                // The increment path does not refresh totals itself; AdicionarItens calls
                // AtualizarTotais after its loop.
                itemRepetido?.IncrementarQuantidadeMenorFracao();
            }
            if (itemRepetido == null)
            {
                // If no existing item was found or summing is not allowed, a new item is created
                // through the rules. Tinted products go through a separate path that takes no
                // totals flag, so their totals are refreshed here when asked.
                itemRepetido = produto.CorTinta == null ? Rules.AdicionarItem(this, produto, atualizarTotais) : Rules.AdicionarItemTinta(this, produto);
                if (produto.CorTinta != null && atualizarTotais) AtualizarTotais();
            }

            // The rules may return no item, in which case there is nothing to index or label.
            if (itemRepetido == null) return;
            // Reading ItensOrcamento refetches and renumbers the list. For example, with three
            // lines already present, a new fourth line gets Index 4.
            if (atualizarIndices) itemRepetido.Index = ItensOrcamento.Count;
            // An empty Ambiente leaves the line's current environment unchanged.
            if (!string.IsNullOrEmpty(produto.Ambiente)) itemRepetido.AtualizarAmbiente(produto.Ambiente);
        }

        /// <summary>
        /// Adds each product with the totals refresh off, then refreshes totals once. A
        /// DomainLayerException from one product is collected as text so the other products are
        /// still added; any other exception type stops the loop and skips the totals refresh.
        /// Products added before a failure stay on the quote.
        /// </summary>
        public void AdicionarItens(IList<GalraRo.Produto.Contratos.ProdutoContract> produtos)
        {
            if (produtos == null || !produtos.Any()) return;
            var mensagemAlertas = new StringBuilder();
            foreach (GalraRo.Produto.Contratos.ProdutoContract produto in produtos)
            {
                try
                {
                    AdicionarItem(produto, false, true);
                }
                catch (DomainLayerException ex)
                {
                    mensagemAlertas.AppendLine(ex.Message);
                }
            }
            AtualizarTotais();

            // Optional alert, turned on by a parameter, listing open deliveries to this client for
            // the products just added.
            if (Parametro.Igual("EXIBIR_MSG_ALERTA_ENTREGA_PENDENTE_ORCAMENTO", "S"))
            {
                var codigosItensOrcamento = produtos != null ? produtos.Select(i => i.Codigo).ToList() : null;
                if (PossuiCliente &&
                    (codigosItensOrcamento != null && codigosItensOrcamento.Any()))
                {
                    var itensPedido = ItemPedido.Repository.ListarPendentesEntregaPorClienteProdutos(Cliente.Codigo, codigosItensOrcamento);
                    if ((itensPedido != null) && (itensPedido.Any()))
                    {
                        // With one pending item the message reads "entrega pendente para o
                        // produto:"; with two or more, "(s)" is appended to each word.
                        string plural = itensPedido.Count > 1 ? "(s)" : string.Empty;
                        mensagemAlertas.AppendLine($"Este cliente possui entrega{plural} pendente{plural} para o{plural} produto{plural}:");
                        foreach (var itemPedido in itensPedido)
                        {
                            // One line per pending order item: product, order number and quantity.
                            mensagemAlertas.AppendLine($"Produto: {itemPedido.Produto.Codigo} - Pedido: {itemPedido.Pedido.Numero} - Quantidade: {itemPedido.Quantidade}");
                        }
                    }
                }
            }
            // Throws whenever any text was collected, including when the only text is the
            // pending-delivery alert, so the caller gets an exception even though every product
            // was added. The exception carries this quote and the ItensTotaisOrcamentoContract
            // type.
            if (mensagemAlertas.Length > 0) DomainLayerException.Throw<GalraRo.Venda.Contratos.Orcamento.ItensTotaisOrcamentoContract>(mensagemAlertas.ToString(), this);
        }

        /// <summary>
        /// Adds an out-of-stock product through the rules; totals are not refreshed here.
        /// </summary>
        public void AdicionarProdutoForaEstoque(GalraRo.Produto.Contratos.ProdutoForaEstoqueContract produto)
        {
            if (produto == null) return;
            ItemOrcamento itemOrcamento = Rules.AdicionarProdutoForaEstoque(this, produto);
            // Refetches the items so the new line's Index equals the new count.
            itemOrcamento.Index = ItensOrcamento.Count;
        }

        /// <summary>
        /// Adds each product in turn with no exception collection; the first failure stops the
        /// rest.
        /// </summary>
        public void AdicionarProdutosForaEstoque(IList<GalraRo.Produto.Contratos.ProdutoForaEstoqueContract> produtos)
        {
            if (produtos == null || !produtos.Any()) return;
            foreach (GalraRo.Produto.Contratos.ProdutoForaEstoqueContract produto in produtos) AdicionarProdutoForaEstoque(produto);
        }

        public void AdicionarProfissionais(IList<GalraRo.Orcamento.Comum.Contratos.ProfissionalContract> profissionais)
        {
            Rules.AdicionarProfissionais(this, profissionais);
        }

        public void AdicionarVendedores(IList<GalraRo.Vendedor.Contratos.VendedorContract> vendedores, string senhaVendedor)
        {
            Rules.AdicionarVendedores(this, vendedores, senhaVendedor);
        }

        /// <summary>
        /// Asks the repository to load the quote's data into this same instance.
        /// </summary>
        public void Atualizar()
        {
            Repository.CarregarOrcamento(this);
        }

        /// <summary>
        /// Applies the values from a quote contract through the rules.
        /// </summary>
        public void Atualizar(GalraRo.Venda.Contratos.Orcamento.OrcamentoContract orcamentoContract)
        {
            Rules.AtualizarDadosOrcamento(this, orcamentoContract);
        }

        /// <summary>
        /// Called from the ItensOrcamento getter after each refetch.
        /// </summary>
        private void AtualizarAlertas()
        {
            AtualizarAlertasEntregaPendente();
        }

        private void AtualizarAlertasEntregaPendente()
        {
            // Runs only when the parameter is "S", a client is set and the list just fetched has
            // items.
            if (!Parametro.Igual("EXIBIR_MSG_ALERTA_ENTREGA_PENDENTE_ORCAMENTO", "S")) return;
            var codigosItensOrcamento = _itensOrcamento?.Select(i => i.Codigo).ToList();
            if (!PossuiCliente || !(codigosItensOrcamento != null && codigosItensOrcamento.Any())) return;

            var itensPedido = ItemPedido.Repository.ListarPendentesEntregaPorClienteProdutos(Cliente.Codigo, codigosItensOrcamento);
            if (!(itensPedido != null && itensPedido.Any())) return;

            foreach (var itemPedido in itensPedido)
            {
                // Only the first line with the product code gets the alert, so a product that
                // appears on two lines is flagged once.
                var itemOrcamento = _itensOrcamento.FirstOrDefault(i => i.Codigo == itemPedido.Produto.Codigo);
                itemOrcamento?.AdicionarAlerta(TipoAlertaItemOrcamento.EntregaPendente, "Entrega pendente");
            }
        }

        /// <summary>
        /// Searches only the list from the last ItensOrcamento read; an unknown identifier is
        /// ignored.
        /// </summary>
        public void AtualizarAmbienteItem(int identificadorItem, string ambiente)
        {
            ItemOrcamento item = ObterItem(identificadorItem);
            if (item == null) return;
            item.AtualizarAmbiente(ambiente);
        }

        /// <summary>
        /// Order matters. Validation can throw before anything changes. The rules then switch the
        /// client and recalculate totals. The cached client is dropped so the next Cliente read
        /// loads the new one, and the payment method is reloaded for it.
        /// </summary>
        public void AtualizarCliente(int codigoCliente, bool validarCliente = true, string senha = null, string senhaVendedorRelacionado = null)
        {
            if (validarCliente) ValidarCliente(codigoCliente, senha, senhaVendedorRelacionado);
            Rules.AtualizaClienteOrcamento(this, codigoCliente, senha, senhaVendedorRelacionado);
            Rules.AtualizarTotaisOrcamento(this);
            _cliente = null;
            Repository.CarregarFormaPagamento(this);
        }

        public void AtualizarEnderecos(IList<GalraRo.Comum.Contratos.EnderecoContract> enderecos)
        {
            Rules.AtualizarEnderecos(this, enderecos);
        }

        public void AtualizarEnderecos()
        {
            Rules.AtualizarEnderecos(this);
        }

        /// <summary>
        /// Rejects delivery dates before today, compared with DateTime.Today at midnight. A date
        /// later today, say 10:00, passes, while yesterday at any hour fails.
        /// </summary>
        public void AtualizarEntrega(DateTime? dataPrevisaoEntrega, DateTime? dataMarcadaEntrega, TurnosEntrega? turnoEntrega, bool entregaPosterior)
        {
            var hoje = DateTime.Today;

            if (dataPrevisaoEntrega.HasValue && dataPrevisaoEntrega.Value < hoje)
                throw new DomainLayerException(@"O campo ""Data Prevista"" não pode ser menor do que a data atual.");

            if (dataMarcadaEntrega.HasValue && dataMarcadaEntrega.Value < hoje)
                throw new DomainLayerException(@"O campo ""Data Marcada"" não pode ser menor do que a data atual.");

            Rules.AtualizarEntrega(this, dataPrevisaoEntrega, dataMarcadaEntrega, turnoEntrega, entregaPosterior);
        }

        public void AtualizarFinalidade(string finalidadeVenda)
        {
            Rules.AtualizarFinalidade(this, finalidadeVenda);
        }

        /// <summary>
        /// The codes are stored on the entity before the rules run, so the rules see them on this
        /// object; the installment caches are then cleared.
        /// </summary>
        public void AtualizarFormaPagamento(int codigoFormaPagamento, int? codigoTipoDocumento, bool validar = false)
        {
            CodigoFormaPagamento = codigoFormaPagamento;
            CodigoTipoDocumento = codigoTipoDocumento;
            Rules.AtualizarFormaPagamentoOrcamento(this, codigoFormaPagamento, codigoTipoDocumento, validar);
            LimparParcelas();
        }

        /// <summary>
        /// ListarInconsistencias already assigns Inconsistencias; this stores the same result
        /// again.
        /// </summary>
        public void AtualizarInconsistencias()
        {
            Inconsistencias = ListarInconsistencias();
        }

        /// <summary>
        /// Numbers items from 1 in list order; ObterItemPorIndice looks them up by these values.
        /// </summary>
        private void AtualizarIndicesItens()
        {
            if (_itensOrcamento == null || !_itensOrcamento.Any()) return;
            for (int i = 0; i < _itensOrcamento.Count; i++)
            {
                var itemOrcamento = _itensOrcamento[i];
                itemOrcamento.Index = i + 1;
            }
        }

        /// <summary>
        /// Returns null when the contract is null or its Identificador is not in the last fetched
        /// list; otherwise the found line is updated from the contract.
        /// </summary>
        public ItemOrcamento AtualizarItem(GalraRo.Orcamento.Comum.Contratos.ItemOrcamentoContract item)
        {
            if (item == null) return null;
            var itemOrcamento = ObterItem(item.Identificador);
            if (itemOrcamento == null) return null;
            itemOrcamento.Atualizar(item);
            return itemOrcamento;
        }

        /// <summary>
        /// A Codigo of 0 marks a new installment to add; any other value updates the existing one.
        /// Both paths clear the installment caches.
        /// </summary>
        public void AtualizarParcela(ParcelaContract parcela)
        {
            if (parcela.Codigo != 0) Rules.AtualizarParcela(this, parcela);
            else Rules.AdicionarParcela(this, parcela);
            LimparParcelas();
        }

        public void AtualizarParcelaContrato(ParcelaContract parcela)
        {
            Rules.AtualizarParcelaContrato(this, parcela);
        }

        public void AtualizarParcelamento()
        {
            // Replaces the cached plan with a fresh query; the Parcelamento getter does the same
            // on each read.
            _parcelamento = Repository.ObterParcelamento(this);
        }

        /// <summary>
        /// Stamps the quote number on losses that have no order number or have not been saved
        /// (Codigo 0), and saves them. This is skipped while the quote has no number.
        /// </summary>
        public void AtualizarPerdaCotacao()
        {
            if (PerdasCotacao == null || !PerdasCotacao.Any()) return;

            foreach (PerdaCotacao perdaCotacao in PerdasCotacao)
            {
                if ((perdaCotacao.NumeroPedido == 0 || perdaCotacao.Codigo == 0) && Numero != null)
                {
                    perdaCotacao.NumeroPedido = Numero.Value;
                    perdaCotacao.Salvar();
                }
            }
        }

        public void AtualizarRecalcularParcelas(bool recalcular)
        {
            Rules.AtualizarRecalcularParcelas(this, recalcular);
        }

        public void AtualizarTotais()
        {
            Rules.AtualizarTotaisOrcamento(this);
        }

        /// <summary>
        /// Static entry point; building the new quote for a branch and salesperson is left to the
        /// rules.
        /// </summary>
        public static Orcamento Criar(int oidFilial, string codigoVendedor)
        {
            return Rules.IniciarOrcamento(oidFilial, codigoVendedor);
        }

        public void DefinirAutorizado(GalraRo.Orcamento.Comum.Contratos.DefinirAutorizadoEntradaContract definirAutorizado)
        {
            Rules.DefinirAutorizado(this, definirAutorizado);
        }

        /// <summary>
        /// Applies the grace period through the rules, then returns the payment-plan document
        /// queried afresh.
        /// </summary>
        public DocumentoPlanoPagamento DefinirCarenciaPlanoPagamento(int? codigoCarencia)
        {
            Rules.DefinirCarenciaPlanoPagamento(this, codigoCarencia);
            return Repository.ObterDocumentoPlanoPagamento(this);
        }

        public void DefinirDespesasInclusas(string valorDespesasInclusas)
        {
            double valor = 0;
            // TryParse uses the current culture and leaves 0 when the text is null or not a
            // number, so bad input sets the expenses to 0 rather than throwing.
            double.TryParse(valorDespesasInclusas, out valor);
            ValorDespesasInclusas = valor;
            Rules.DefinirDespesasInclusas(this, valor);
            LimparParcelas();
        }

        public void DefinirDocumentoEntrada(int? codigoDocumentoEntrada)
        {
            Rules.DefinirDocumentoEntrada(this, codigoDocumentoEntrada);
        }

        public void DefinirFreteCarga(GalraRo.Orcamento.Comum.Contratos.FreteContract frete)
        {
            Rules.DefinirFreteCarga(this, frete);
        }

        public void DefinirIndicador(GalraRo.Orcamento.Comum.Contratos.IndicadorOrcamentoContract indicador)
        {
            Rules.DefinirIndicador(this, indicador);
        }

        public void DefinirParcelaPlanoPagamento(int? codigoParcela)
        {
            Rules.DefinirParcelaPlanoPagamento(this, codigoParcela);
        }

        public void DefinirPercentualDesconto(double? percentualDesconto)
        {
            Rules.DefinirPercentualDesconto(this, percentualDesconto);
            LimparParcelas();
        }

        public void DefinirPercentualDescontoAcumulado(double? percentualDescontoAcumulado)
        {
            Rules.DefinirPercentualDescontoAcumulado(this, percentualDescontoAcumulado);
            LimparParcelas();
        }

        public void DefinirPercentualSeguroEntrega(double percentualSeguroEntrega)
        {
            Rules.DefinirPercentualSeguroEntrega(this, percentualSeguroEntrega);
            LimparParcelas();
        }

        /// <summary>
        /// After the rules set the plan, the cached installment plan is reloaded;
        /// ParcelasFormaPagamento is not cleared here.
        /// </summary>
        public void DefinirPlanoPagamento(int codigoPlanoPagamento)
        {
            Rules.DefinirPlanoPagamento(this, codigoPlanoPagamento);
            IList<ParcelaPlanoPagamento> parcelas = Repository.ListarParcelasPlanoPagamento(this, codigoPlanoPagamento);
            AtualizarParcelamento();
        }

        public void DefinirPlanoPagamentoComEntrada(bool comEntrada)
        {
            Rules.DefinirPlanoPagamentoComEntrada(this, comEntrada);
        }

        public void DefinirPlanoPagamentoValorEntrada(double valorEntrada)
        {
            Rules.DefinirPlanoPagamentoValorEntrada(this, valorEntrada);
        }

        public void DefinirTipoEntregaCargaItemOrcamento(GalraRo.Orcamento.Comum.Contratos.TipoEntregaOrcamentoContract tipoEntrega)
        {
            Rules.DefinirTipoEntregaCargaItemOrcamento(this, tipoEntrega);
        }

        public void DefinirTransportadora(GalraRo.Orcamento.Comum.Contratos.TransportadoraOrcamentoContract transportadora)
        {
            Rules.DefinirTransportadora(this, transportadora);
        }

        public void DefinirValorAcrescimoFinanceiro(double valorAcrescimoFinanceiro)
        {
            Rules.DefinirValorAcrescimoFinanceiro(this, valorAcrescimoFinanceiro);
            LimparParcelas();
        }

        public void DefinirValorDesconto(double? valorDesconto)
        {
            Rules.DefinirValorDesconto(this, valorDesconto);
            LimparParcelas();
        }

        public void DefinirValorDescontoAcumulado(double? valorDescontoAcumulado)
        {
            Rules.DefinirValorDescontoAcumulado(this, valorDescontoAcumulado);
            LimparParcelas();
        }

        public void DefinirValorEntradaPlanoPagamento(double? valorEntrada)
        {
            Rules.DefinirValorEntradaPlanoPagamento(this, valorEntrada);
        }

        public void DefinirValorFrete(double valorFrete)
        {
            Rules.DefinirValorFrete(this, valorFrete);
            LimparParcelas();
        }

        public void DefinirValorSeguroEntrega(double? valorSeguroEntrega)
        {
            Rules.DefinirValorSeguroEntrega(this, valorSeguroEntrega);
            LimparParcelas();
        }

        /// <summary>
        /// Static; the duplication and the returned string both come from the rules.
        /// </summary>
        public static string Duplicar(int numero, string codigoVendedor)
        {
            return Rules.Duplicar(numero, codigoVendedor);
        }

        /// <summary>
        /// Looks the line up in the last fetched list; a null contract or an unknown identifier is
        /// ignored.
        /// </summary>
        public void ExcluirItem(GalraRo.Orcamento.Comum.Contratos.ItemOrcamentoContract item)
        {
            if (item == null) return;
            var itemOrcamento = ObterItem(item.Identificador);
            if (itemOrcamento == null) return;
            ExcluirItem(itemOrcamento);
        }

        /// <summary>
        /// Deletes the line through the item itself, then removes it from a freshly refetched list
        /// and renumbers; totals are not refreshed here.
        /// </summary>
        public void ExcluirItem(ItemOrcamento item)
        {
            item.Excluir();
            ItensOrcamento?.Remove(item);
            AtualizarIndicesItens();
        }

        public void ExcluirItens(IList<GalraRo.Orcamento.Comum.Contratos.ItemOrcamentoContract> itens)
        {
            if (itens == null || !itens.Any()) return;

            // Deletes from the last contract to the first; totals are refreshed once after the
            // whole batch.
            for (var i = itens.Count - 1; i >= 0; i--)
            {
                GalraRo.Orcamento.Comum.Contratos.ItemOrcamentoContract item =
                    itens[i];
                ExcluirItem(item);
            }
            AtualizarTotais();
        }

        /// <summary>
        /// For each product code, only the first matching line is deleted, so two lines with the
        /// same code and one entry in the list leave one line behind. Each lookup refetches the
        /// items, and indexes are not renumbered here.
        /// </summary>
        public void ExcluirItensPorCodigoProduto(IList<string> itens)
        {
            if (itens == null || !itens.Any()) return;
            foreach (string item in itens)
            {
                var itemOrcamento = ItensOrcamento.FirstOrDefault(i => i.CodigoProduto == item);
                itemOrcamento?.Excluir();
            }

            AtualizarTotais();
        }

        public void ExcluirParcelas(IList<ParcelaContract> parcelas)
        {
            if (parcelas == null || !parcelas.Any()) return;
            // Deletes each installment by its Codigo, then clears the caches once.
            foreach (ParcelaContract parcela in parcelas) Rules.ExcluirParcela(this, parcela.Codigo);
            LimparParcelas();
        }

        public void Finalizar()
        {
            Rules.FinalizaOrcamento(this);
        }

        public void GerarParcelas()
        {
            Rules.GerarParcelas(this);
        }

        public void GerarParcelasPlanoPagamento(GalraRo.Orcamento.Comum.Contratos.GerarParcelasContract gerarParcelasContract)
        {
            Rules.GerarParcelasPlanoPagamento(this, gerarParcelasContract);
            LimparParcelas();
        }

        public void LiberarPendencias(string senhaLiberacaoPendencia, string motivoLiberacaoPendencia)
        {
            Rules.LiberarPendencias(this, senhaLiberacaoPendencia, motivoLiberacaoPendencia);
        }

        /// <summary>
        /// Clears both installment caches so the next reads query the repository again.
        /// </summary>
        private void LimparParcelas()
        {
            _parcelamento = null;
            _parcelasFormaPagamento = null;
        }

        public IList<CarenciaParcelaPlanoPagamento> ListarCarenciasParcelaPlanoPagamento(int codigoParcela)
        {
            return Repository.ListarCarenciasParcelaPlanoPagamento(this, codigoParcela);
        }

        public IList<EnderecoOrcamento> ListarEnderecos()
        {
            return Repository.ListarEnderecosOrcamento(this);
        }

        public IList<FormaPagamento> ListarFormasPagamento()
        {
            return Repository.ListarFormasPagamento(this);
        }

        /// <summary>
        /// Groups the repository's inconsistencies by type, ordered by the type's integer value,
        /// and takes each group's colour from its first entry. For example, three errors and one
        /// pendency become two groups. With no inconsistencies the result is null rather than an
        /// empty list.
        /// </summary>
        public IList<TipoInconsistencia> ListarInconsistencias()
        {
            IList<Inconsistencia> inconsistencias = Repository.ListarInconsistencias(this);

            Inconsistencias = inconsistencias != null && inconsistencias.Any() ? inconsistencias
                .GroupBy(i => i.Tipo).OrderBy(i => i.Key.ToInt32())
                .Select(i => new TipoInconsistencia()
                {
                    Tipo = i.Key,
                    Cor = i.First().Cor,
                    Inconsistencias = i.ToList()
                }).ToList() : null;

            return Inconsistencias;
        }

        public IList<GalraRo.Orcamento.Comum.Contratos.ItemOrcamentoContract> ListarItens()
        {
            return Repository.ListarItensOrcamento(this);
        }

        public IList<ParcelaPlanoPagamento> ListarParcelasPlanoPagamento(int codigoPlanoPagamento)
        {
            return Repository.ListarParcelasPlanoPagamento(this, codigoPlanoPagamento);
        }

        public IList<PlanoPagamento> ListarPlanosPagamento()
        {
            return Repository.ListarPlanosPagamento(this);
        }

        public GalraRo.Data.Pagging.PageMessage<ProdutoControleLote> ListarProdutosControleLote(GalraRo.Produto.Contratos.FiltrosListarProdutosControleLoteContract filtros)
        {
            return ProdutoOrcamento.Repository.ListarProdutosControleLote(this, filtros);
        }

        public IList<TipoDocumento> ListarTiposDocumento(int codigoFormaPagamento)
        {
            return Repository.ListarTiposDocumento(this, codigoFormaPagamento);
        }

        public IList<TipoDocumento> ListarTiposDocumentoEntrada()
        {
            return Repository.ListarTiposDocumentoEntrada(this);
        }

        /// <summary>
        /// Throws a DomainLayerException when no quote matches. On success it recalculates totals
        /// and stores the quote in the current context under the key "Orcamento".
        /// </summary>
        public static Orcamento Obter(string identificadorOrcamento)
        {
            Orcamento orcamento = Repository.Obter(identificadorOrcamento);

            if (orcamento == null)
            {
                throw new DomainLayerException($"O orçamento com identificador {identificadorOrcamento} não foi encontrado.");
            }

            Rules.AtualizarTotaisOrcamento(orcamento);
            Context.Current.AddData("Orcamento", orcamento);

            return orcamento;
        }

        /// <summary>
        /// Unlike the string overload, a missing quote raises a plain Exception and the result is
        /// not stored in the context. The quote opens read-only by default.
        /// </summary>
        public static Orcamento Obter(int numeroOrcamento, bool somenteLeitura = true, string senhaVendedor = null)
        {
            Orcamento orcamento = Repository.Obter(numeroOrcamento, somenteLeitura, senhaVendedor);

            if (orcamento == null) throw new Exception($"O orçamento com identificador {numeroOrcamento} não foi encontrado.");

            Rules.AtualizarTotaisOrcamento(orcamento);
            return orcamento;
        }

        public Autorizado ObterAutorizado()
        {
            return Autorizado.Repository.Obter(this);
        }

        /// <summary>
        /// Drops the cached client so the read below always queries again.
        /// </summary>
        public GalraRo.Entidades.Cliente.Cliente ObterCliente()
        {
            _cliente = null;
            return this.Cliente;
        }

        /// <summary>
        /// Works on the quote passed in, which need not be this instance.
        /// </summary>
        public string ObterDAV(Orcamento orcamento)
        {
            return Rules.ObterDAV(orcamento);
        }

        public DocumentoPlanoPagamento ObterDocumentoPlanoPagamento()
        {
            return Repository.ObterDocumentoPlanoPagamento(this);
        }

        public FormaPagamento ObterFormaPagamento()
        {
            return Repository.ObterFormaPagamento(this);
        }

        public IndicadorOrcamento ObterIndicador(int? codigoIndicador)
        {
            // With a code, queries that indicator from the repository; without one, returns the
            // current Indicador property.
            return codigoIndicador != null ? Repository.ObterIndicador(this, codigoIndicador.Value) : Indicador;
        }

        public ItemOrcamento ObterItem(int identificador)
        {
            // Uses only the cached list, so it returns null when ItensOrcamento has never been
            // read on this instance.
            if (_itensOrcamento == null || !_itensOrcamento.Any()) return null;
            return _itensOrcamento.FirstOrDefault(i => i.Identificador == identificador);
        }

        public ItemOrcamento ObterItemOrcamentoPorCodigoObjetoItem(int idItemObjeto)
        {
            return Repository.ObterItemOrcamentoPorIdItemObjeto(this, idItemObjeto);
        }

        public ItemOrcamento ObterItemPorIndice(int index)
        {
            if (_itensOrcamento == null || !_itensOrcamento.Any()) return null;
            return _itensOrcamento.FirstOrDefault(i => i.Index == index);
        }

        public Markup ObterMarkup(string senha)
        {
            return Repository.ObterMarkup(this, senha);
        }

        public IList<Parcela> ObterParcelas()
        {
            // Returns null when a payment plan applies (nonzero CodigoPlanoPagamento). The
            // Parcelamento getter queries the repository on each of its two reads here. Otherwise
            // the installments are queried afresh, bypassing the ParcelasFormaPagamento cache.
            if (Parcelamento != null && Parcelamento.CodigoPlanoPagamento != 0) return null;
            return Repository.ObterParcelas(this);
        }

        public double ObterQuantidadeReservadaLoteProduto(int codigoItemOrcamento)
        {
            return LoteProdutoOrcamento.Repository.ObterQuantidadeReservada(this, codigoItemOrcamento);
        }

        public TipoDocumento ObterTipoDocumento()
        {
            return Repository.ObterTipoDocumento(this);
        }

        public TransportadoraOrcamento ObterTransportadora()
        {
            return Repository.ObterTransportadora(this);
        }

        public double ObterValorRestanteParcela()
        {
            var parcelas = ObterParcelas();
            // Example: a total of 100 with installments of 30 and 20 leaves 50. With a payment
            // plan, or with no installments, the full ValorTotal is returned.
            return parcelas != null && parcelas.Any() ? ValorTotal - parcelas.Sum(p => p.Valor) : ValorTotal;
        }

        public bool ProdutoAdicionado(string codigoProduto)
        {
            var itens = ItensOrcamento;
            // An empty code gives false; items are matched on Codigo, and every call refetches the
            // list.
            return !string.IsNullOrEmpty(codigoProduto) && itens != null && itens.Any() && itens.Any(i => i.Codigo == codigoProduto);
        }

        public bool ProdutoAdicionado(string codigoProduto, string codigoCor)
        {
            var itens = ItensOrcamento;
            // Matches the tint product code and a non-empty colour code equal to codigoCor; every
            // call refetches the list.
            return itens != null && itens.Any() && itens.Any(i => i.CodigoProdutoTinta == codigoProduto && !string.IsNullOrEmpty(i.CodigoCorTinta) && i.CodigoCorTinta == codigoCor);
        }

        /// <summary>
        /// Records a lost quotation for each selected line, keyed by branch, quote number, client
        /// and product, and deletes the line unless ManterItem is set. Lines already processed stay
        /// processed when a later one throws. Filial and Cliente must be set, since their codes are
        /// read without null checks.
        /// </summary>
        public void RegistrarPerdaCotacao(GalraRo.Venda.Contratos.Orcamento.PerdaCotacao.SalvarRegistroPerdaCotacaoContract registroPerdaCotacao)
        {
            if (registroPerdaCotacao.ItenSelecionados == null || !registroPerdaCotacao.ItenSelecionados.Any())
            {
                throw new DomainLayerException("Nenhum item selecionado");
            }

            foreach (int item in registroPerdaCotacao.ItenSelecionados)
            {
                // Each iteration refetches the items, here and again on the next line.
                if (ItensOrcamento == null) continue;
                ItemOrcamento itemOrcamento = ItensOrcamento.FirstOrDefault(i => i.Identificador == item);
                if (itemOrcamento == null) continue;

                Entidades.Comum.Motivo motivo = Entidades.Comum.Motivo.Repository.Get(registroPerdaCotacao.CodigoMotivo);
                // A quote without a number looks for, and records, losses under number 0.
                PerdaCotacao perdaCotacao = PerdaCotacao.Repository.Obter(Filial.Codigo, Numero.GetValueOrDefault(), this.Cliente.Codigo, itemOrcamento.Produto.Codigo) ?? new PerdaCotacao();

                if (PerdasCotacao == null) PerdasCotacao = new List<PerdaCotacao>();
                // Adds the record to the in-memory list only when no entry with the same four keys
                // is already there.
                if (!PerdasCotacao.Any() || !PerdasCotacao.Any(p => p.Filial.Codigo == Filial.Codigo && p.NumeroPedido == Numero.GetValueOrDefault() && p.Cliente.Codigo == this.Cliente.Codigo && p.Produto.Codigo == itemOrcamento.Produto.Codigo)) PerdasCotacao.Add(perdaCotacao);

                // Fills and saves the record when it is new, or when it exists but is not yet tied
                // to an order number; any other existing record makes the method throw.
                if (perdaCotacao.Codigo == 0 ||
                ((perdaCotacao.Codigo > 0 && perdaCotacao.NumeroPedido == 0)))
                {
                    perdaCotacao.ICMS = 0;
                    perdaCotacao.Moeda = 0;
                    // Uses a single space as the code when no motive code was given or the motive
                    // was not found; the observation gets the same treatment below.
                    perdaCotacao.CodigoMotivo = !string.IsNullOrEmpty(registroPerdaCotacao.CodigoMotivo) && motivo != null ? motivo.Codigo : " ";
                    perdaCotacao.PrecoConcorrente = registroPerdaCotacao.PrecoConcorrente;
                    perdaCotacao.PrecoVenda = itemOrcamento.PrecoProduto;
                    perdaCotacao.DefinirProduto(itemOrcamento.Produto.Codigo);
                    // Keeping the line records the requested quantity; otherwise the line's whole
                    // quantity is recorded and the line is deleted below.
                    perdaCotacao.Quantidade = registroPerdaCotacao.ManterItem
                        ? registroPerdaCotacao.Quantidade
                        : itemOrcamento.Quantidade;
                    perdaCotacao.Vendedor = this.Vendedor;
                    perdaCotacao.Observacao = string.IsNullOrEmpty(registroPerdaCotacao.Observacao) ? " " : registroPerdaCotacao.Observacao;
                    perdaCotacao.Cliente = this.Cliente;
                    perdaCotacao.Filial = Filial;
                    perdaCotacao.NumeroPedido = Numero.GetValueOrDefault();
                    perdaCotacao.DefinirConcorrente(registroPerdaCotacao.CodigoConcorrente);

                    // Saves an existing record, or a new one when the quote number is zero or
                    // positive.
                    if (perdaCotacao.Codigo == 0 && Numero.GetValueOrDefault() == 0 || perdaCotacao.Codigo == 0 && Numero.GetValueOrDefault() > 0 || perdaCotacao.Codigo > 0)
                        perdaCotacao.Salvar();
                }
                else
                {
                    throw new DomainLayerException("Já existe uma perda de cotação para os dados informados (Filial/Número Pedido/Cliente/Produto)");
                }
                if (!registroPerdaCotacao.ManterItem) ExcluirItem(itemOrcamento);
            }
        }

        public void RemoverAutorizado()
        {
            Rules.RemoverAutorizado(this);
        }

        /// <summary>
        /// Drops the cached client so Cliente queries again after the removal.
        /// </summary>
        public void RemoverCliente()
        {
            Rules.RemoverCliente(this);
            _cliente = null;
        }

        public void RemoverFormaPagamento()
        {
            Rules.RemoverFormaPagamento(this);
            LimparParcelas();
        }

        public void RemoverIndicador()
        {
            // Clears the local property as well, so ObterIndicador without a code returns null.
            Rules.RemoverIndicador(this);
            Indicador = null;
        }

        public void RemoverPlanoPagamento()
        {
            Rules.RemoverPlanoPagamento(this);
        }

        public void RemoverProfissionais(IList<GalraRo.Orcamento.Comum.Contratos.ProfissionalContract> profissionais)
        {
            Rules.RemoverProfissionais(this, profissionais);
        }

        public void RemoverVendedores(IList<GalraRo.Vendedor.Contratos.VendedorContract> vendedores, string senhaVendedor)
        {
            Rules.RemoverVendedores(this, vendedores, senhaVendedor);
        }

        public LoteProduto ReservarLote(GalraRo.Orcamento.Comum.Contratos.LoteProdutoContract lote)
        {
            return Rules.ReservarLote(this, lote);
        }

        /// <summary>
        /// Ignores the call unless a question group is present. ValidarRespostas may throw before
        /// the rules see the answers, and only question groups are passed on.
        /// </summary>
        public void ResponderPerguntas(IList<GalraRo.Orcamento.Comum.Contratos.TipoInconsistenciaContract> inconsistencias)
        {
            if (inconsistencias == null ||
               !inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString())) return;
            ValidarRespostas(inconsistencias);
            Rules.ResponderPerguntas(this, inconsistencias.Where(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString()).ToList());
        }

        public void Sair()
        {
            Rules.Sair(this);
        }

        public bool Salvar()
        {
            // Losses are stamped after the save, so they take whatever Numero the quote has once
            // saved; the rules' result is returned unchanged.
            bool salvou = Rules.SalvarOrcamento(this);
            AtualizarPerdaCotacao();
            return salvou;
        }

        public void SalvarProfissionais(IList<GalraRo.Orcamento.Comum.Contratos.ProfissionalContract> profissionais)
        {
            Rules.SalvarProfissionais(this, profissionais);
        }

        public void Validar(bool jogarExcecaoSeInvalido = false)
        {
            // Stores the rules' validation result in Valido.
            Valido = Rules.Validar(this, jogarExcecaoSeInvalido);
        }

        /// <summary>
        /// The database checks run only when both passwords are empty. Each check's exception is
        /// caught on its own, so both checks run before anything is thrown. Exception types other
        /// than the two caught ones propagate at once.
        /// </summary>
        private void ValidarCliente(int codigoCliente, string senha = null, string senhaVendedorRelacionado = null)
        {
            bool validarClienteBandoDados = string.IsNullOrEmpty(senha) && string.IsNullOrEmpty(senhaVendedorRelacionado);

            GalraRo.Venda.Excecoes.Orcamento.ValidacaoClienteOrcamentoException exceptionGenerica =
                new GalraRo.Venda.Excecoes.Orcamento.ValidacaoClienteOrcamentoException();

            try
            {
                if (validarClienteBandoDados)
                {
                    ValidarOrcamentosClienteEmAberto(codigoCliente);
                }
            }
            catch (GalraRo.Venda.Excecoes.Orcamento.ExistemPedidosEmAbertoClienteException existemPedidosEmAbertoClienteException)
            {
                exceptionGenerica.ExistemPedidosEmAbertoClienteException = existemPedidosEmAbertoClienteException;
            }

            try
            {
                if (validarClienteBandoDados)
                {
                    ValidarVendedorRelacionado(codigoCliente);
                }
            }
            catch (GalraRo.Venda.Excecoes.Orcamento.VendedorRelacionadoClienteDiferenteVendedorLogadoException
                vendedorRelacionadoClienteDiferenteVendedorLogadoException)
            {
                exceptionGenerica.VendedorRelacionadoClienteDiferenteVendedorLogadoException =
                    vendedorRelacionadoClienteDiferenteVendedorLogadoException;
            }

            if (exceptionGenerica.ExistemPedidosEmAbertoClienteException != null ||
                exceptionGenerica.VendedorRelacionadoClienteDiferenteVendedorLogadoException != null)
            {
                // The open-orders part carries that exception's DomainData, while the salesperson
                // part carries the exception object itself.
                exceptionGenerica.DomainData = new
                {
                    ExistemPedidosEmAbertoClienteException = exceptionGenerica.ExistemPedidosEmAbertoClienteException
                        ?.DomainData,
                    VendedorRelacionadoClienteDiferenteVendedorLogadoException =
                    exceptionGenerica.VendedorRelacionadoClienteDiferenteVendedorLogadoException
                };

                throw exceptionGenerica;
            }
        }

        private void ValidarOrcamentosClienteEmAberto(int codigoCliente)
        {
            // Runs only when ORCAMENTO_VERIFICA_CLIENTE is "S" and
            // BLOQUEIA_CONSULTA_VENDAS_ORCAMENTO is not.
            if (!Parametro.Igual("ORCAMENTO_VERIFICA_CLIENTE", "S") || Parametro.Igual("BLOQUEIA_CONSULTA_VENDAS_ORCAMENTO", "S")) return;
            var dataInicial = DateTime.Now.AddDays(-90);
            // Strips the time of day, so a check made at 15:30 looks back to midnight 90 days
            // earlier.
            dataInicial = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day);
            GalraRo.Comum.Contratos.ListarPedidosEmAbertoContract filtros =
                new GalraRo.Comum.Contratos.ListarPedidosEmAbertoContract()
                {
                    CodigoCliente = codigoCliente,
                    DataInicial = dataInicial,
                    NumeroPagina = 1,
                    TamanhoPagina = 5
                };

            GalraRo.Data.Pagging.PageMessage<Pedido> pedidos =
                Pedido.Repository.ListarPedidosEmAberto(filtros);

            if (pedidos == null || !pedidos.HasEntities) return;
            // The logged-in user's salesperson code may be null when there is no user or
            // credential data.
            var vendedor = UsuarioLogado.Current?.UserCredential?.Data?.CodigoVendedor;
            GalraRo.Venda.Contratos.Orcamento.Cliente.ValidarOrcamentosClienteEmAbertoContract
                validarOrcamentosClienteEmAbertoContract =
                    new GalraRo.Venda.Contratos.Orcamento.Cliente.ValidarOrcamentosClienteEmAbertoContract()
                    {
                        ExigirSenha =
                        Pedido.Repository.ExistemPedidosEmAbertoParaVendedorDiferente(codigoCliente,
                            vendedor),
                        Filtros = filtros,
                        Pedidos =
                                    pedidos.Transform<GalraRo.Data.Pagging.PageMessage<GalraRo.Venda.Contratos.Orcamento.PedidoEmAbertoContract>>(),
                    };
            // Any open order in the window makes this throw; ValidarCliente catches it and folds
            // it into its combined exception.
            throw new GalraRo.Venda.Excecoes.Orcamento.ExistemPedidosEmAbertoClienteException(
                    validarOrcamentosClienteEmAbertoContract);
        }

        private void ValidarRespostas(IList<GalraRo.Orcamento.Comum.Contratos.TipoInconsistenciaContract> inconsistencias)
        {
            var pergunta =
                inconsistencias.FirstOrDefault(
                    i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString());
            if (pergunta == null) return;
            GalraRo.Orcamento.Comum.Contratos.InconsistenciaContract inconsistencia =
                pergunta.Inconsistencias.FirstOrDefault(
                    i => i.Codigo == "#ID_PERGUNTA_OCORREU_AJUDA_DE_PROFISSIONAL_INTERNO_EXTERNO#");
            if (inconsistencia == null) return;
            // A yes answer to the question with this code, when no professional is attached, is
            // rejected here.
            if (inconsistencia.Resposta) throw new GalraRo.Venda.Excecoes.Orcamento.ProfissionalNaoInformadoException();
        }

        private void ValidarVendedorRelacionado(int codigoCliente)
        {
            // Runs only when client verification is on and VENDEDOR_RELACIONADO_GRAVACAO_ORCAMENTO
            // is not "S".
            if (!Parametro.Igual("ORCAMENTO_VERIFICA_CLIENTE", "S")) return;
            if (Parametro.Igual("VENDEDOR_RELACIONADO_GRAVACAO_ORCAMENTO", "S")) return;
            // Throws only when the client has a related salesperson and it is not this quote's
            // CodigoVendedor; the client repository is reached through a cast.
            if (((GalraRo.Repositorios.Cliente.IClienteRepository)ClienteOrcamento.Repository).PossuiVendedorRelacionado(codigoCliente))
                if (!((GalraRo.Repositorios.Cliente.IClienteRepository)ClienteOrcamento.Repository).VendedorRelacionado(codigoCliente, CodigoVendedor))
                    throw new GalraRo.Venda.Excecoes.Orcamento.VendedorRelacionadoClienteDiferenteVendedorLogadoException();
        }

        public bool VendedorPermitidoAlterarVendedorRelacionadoCliente(string codigoVendedor)
        {
            // The quote's own salesperson may always change it.
            if (this.Vendedor?.Codigo == codigoVendedor)
                return true;

            var vendedor = GalraRo.Entidades.Vendedor.Vendedor.Repository.Obter(codigoVendedor);

            if (vendedor == null)
                return false;

            GalraRo.Entidades.Vendedor.Vendedor vendedorRelacionadoCliente = this.Cliente != null ? GalraRo.Entidades.Vendedor.Vendedor.Repository.Obter(this.Cliente.CodigoVendedorRelacionado) : null;

            // Also allowed when the client has no related salesperson that can be found, when the
            // codes match, or when the given salesperson manages the related one.
            return vendedorRelacionadoCliente == null || vendedor.Codigo == vendedorRelacionadoCliente.Codigo || vendedor.GerenteVendedor(vendedorRelacionadoCliente.Codigo);
        }

        public void VerificarProdutosRepetidos(IEnumerable<GalraRo.Entidades.Produto.Produto> produtos)
        {
            var listaProdutos = ItensOrcamento;
            // Returns without changes when either list is null or empty.
            if (!(produtos != null && produtos.Any() && listaProdutos != null) || !listaProdutos.Any()) return;

            foreach (var produto in produtos)
            {
                var produtoOrcamento = produto as ProdutoOrcamento;
                // Only ProdutoOrcamento entries are marked, and those with component type "P" are
                // skipped; each check refetches the items.
                if (produtoOrcamento == null || produtoOrcamento.TipoComponente == "P") continue;
                produtoOrcamento.Repetido = ProdutoAdicionado(produtoOrcamento.Codigo);
            }
        }

        #endregion
    }
}
