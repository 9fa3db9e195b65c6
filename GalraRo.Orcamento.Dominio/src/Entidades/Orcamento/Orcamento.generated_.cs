/*
 * Holds the state of a single sales quote: header fields, monetary totals, delivery data, payment
 * setup and the validation messages that drive its status flags. Nearly every change is passed to
 * the rules object, and nearly every lookup to the repository, both reached through the static
 * members of DomainBase with this instance as the argument. A few private fields cache values from
 * the repository: client, installment plan, installment list, carrier and sales area.
 * LimparParcelas clears the installment caches after any change that can alter the amount to be
 * paid. The item list is reloaded and renumbered each time ItensOrcamento is read, and the local
 * item lookups only search the list from the last such read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalraRo;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Extensions;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
	/// <summary>
	/// Quote entity whose instance members wrap calls to the rules and repository, either through
	/// DomainBase&lt;Orcamento, IOrcamentoRepository, IOrcamentoRules&gt; or through the inherited
	/// Rules and Repository members. The static Criar, Duplicar and Obter are the entry points that
	/// give back an instance or an identifier.
	/// </summary>
	[System.Serializable]
	public class Orcamento : DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>
	{
		/// <summary>
		/// Hands the given object to the base constructor and sets nothing on this level, so
		/// Vendedor stays null on this path, unlike the parameterless constructor.
		/// </summary>
		public Orcamento(object comInstance) : base(comInstance)
		{
		}

		/// <summary>
		/// Every quote built this way starts with a Vendedor whose SenhaVendedor already holds a
		/// preset value. Code that reads Vendedor after this constructor never sees null.
		/// </summary>
		public Orcamento()
		{
			Vendedor = new Vendedor { SenhaVendedor = "1" };
		}

		#region Propriedades
		public int Codigo { get; set; }

		/// <summary>
		/// Backing field for IdObjeto. Its setter also keeps IdentificadorOrcamento in step with
		/// it.
		/// </summary>
		private int _idObjeto;

		public int IdObjeto
		{
			get 
            { 
                return _idObjeto; 
            }
			set 
            {
                _idObjeto = value;
                // Each assignment to IdObjeto rebuilds the front-end identifier. For example, 42
                // gives "orcamento#42". A value set straight on IdentificadorOrcamento is
                // overwritten by the next IdObjeto assignment.
                IdentificadorOrcamento = string.Format("orcamento#{0}", value);
            }
		}

		public bool SomenteLeitura { get; set; }

		public string CodigoVendedor { get; set; }

		public string PedidoCompraCliente { get; set; }

		/// <summary>
		/// Identificador único do orçamento no front end (graficus8). Este campo não é salvo na base.
		/// </summary>
		public string IdentificadorOrcamento { get; set; }

		public string TipoSaida { get; set; }

		public int CodigoCliente { get; set; }

		/// <summary>
		/// Client cache. It is cleared by AtualizarCliente and RemoverCliente so that the next read
		/// of Cliente goes back to the repository.
		/// </summary>
		private Dominio.Entidades.Clientes.Cliente _cliente;

		public virtual Dominio.Entidades.Clientes.Cliente Cliente
		{
			get 
            { 
                // The cached client is reused only when it exists and has a non-zero Codigo. A
                // client with Codigo 0 counts as not loaded, so every read queries the repository
                // again until a client with a real code comes back.
                if (_cliente != null && _cliente.Codigo != 0)
                    return _cliente;

                // Looks up the client through the client repository, passing the whole quote, and
                // stores the result in the cache even when it is null or has Codigo 0.
                return _cliente = DomainBase<GalraRo.Orcamento.Dominio.Entidades.Clientes.Cliente, GalraRo.Orcamento.Dominio.Repositorios.IClienteRepository, GalraRo.Orcamento.Dominio.MotorRegras.IClienteRules>.Repository.Obter(this);
            }
		}

		/// <summary>
		/// Last item list loaded by the ItensOrcamento getter. ObterItem, ObterItemPorIndice and
		/// AtualizarIndicesItens work only on this field and never load it themselves.
		/// </summary>
		private IList<ItemOrcamento> _itensOrcamento;

		/// <summary>
		/// Installment-plan cache, filled lazily by the Parcelamento getter and eagerly by
		/// AtualizarParcelamento. LimparParcelas sets it back to null.
		/// </summary>
		private Parcelamento _parcelamento;

		public Parcelamento Parcelamento
		{
			get 
            { 
                // Loads on first read and keeps the result. A null result is not cached, so the
                // next read queries the repository again.
                return _parcelamento ?? (_parcelamento = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(this)); 
            }
			set 
            { 
                _parcelamento = value; 
            }
		}

		public bool UtilizaPlanoPagamento { get; set; }

		private string _descricaoSituacao;

		public Vendedor Vendedor { get; set; }

		public GalraRo.Dominio.Entidades.Filial Filial { get; set; }

		public int TipoOperacao { get; set; }

		public string TipoOperacaoDescricao { get; set; }

		public string TipoFrete { get; set; }

		public int CodigoFormaPagamento { get; set; }

		private SituacaoOrcamento _situacaoOrcamento;

		private int? _areaVenda;

		public double PercentualDesconto { get; set; }

		public DateTime? DataPrevisaoEntrega { get; set; }

		public DateTime? DataMarcadaEntrega { get; set; }

		public string Situacao { get; set; }

		public string DescricaoSituacao { get; set; }

		public string CodigoFilial { get; set; }
		public double ValorSubstituicao { get; set; }

		public string FinalidadeVenda { get; set; }

		public DateTime? DataValidade { get; set; }

		public GalraRo.Comum.Enum.TurnosEntrega? TurnoEntrega { get; set; }

		public string CodigoDAV { get; set; }

		public string DescricaoTurnoEntrega
		{
			get 
            {
                // Gives null when no shift is set. Otherwise it looks up the enum member's
                // description by its name, using TurnoEntrega.ToString().
                return this.TurnoEntrega == null ? null : EnumHelper.GetItemDescription(typeof(GalraRo.Comum.Enum.TurnosEntrega), this.TurnoEntrega.ToString());
            }
		}

		public int OidFilial { get; set; }

		public bool EntregaPosterior { get; set; }

		public bool Valido { get; set; }

		/// <summary>
		/// Grouped messages, one entry per inconsistency type, built by ListarInconsistencias. It
		/// is null when the repository returns nothing, and the Possui flags treat null as "no
		/// messages".
		/// </summary>
		public IList<TipoInconsistencia> Inconsistencias { get; set; }

        /// <summary>
        /// Not cached: each read asks the repository again, so two reads in a row can give
        /// different instances. The same holds for TipoDocumento, Vendedores, Profissionais and
        /// Autorizado.
        /// </summary>
        public GalraRo.Dominio.Entidades.FormaPagamento FormaPagamento
        {
            get { return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterFormaPagamento(this); }
        }

        public int? CodigoTipoDocumento { get; set; }

        public GalraRo.Dominio.Entidades.TipoDocumento TipoDocumento
        {
            get { return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterTipoDocumento(this); }
        }

		public IList<ItemOrcamento> ItensOrcamento
	    {
	        get
	        {
				// Each read replaces the cached list with a fresh one from the repository.
				// References taken from an earlier list no longer belong to _itensOrcamento.
				this._itensOrcamento = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterItensOrcamento(this);
				// Renumbers the reloaded items from 1 before returning them, so Index always
				// matches the position in the latest list.
				this.AtualizarIndicesItens();
				return _itensOrcamento;
	        }
	    }

	    public IList<GalraRo.Dominio.Entidades.Vendedor> Vendedores
	    {
	        get { return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarVendedores(this); }
	    }

		public IList<Profissional> Profissionais
		{
			get { return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarProfissionais(this); }
		}

		public string FilialOrcamento { get; set; }

		public IList<EnderecoOrcamento> Enderecos { get; set; }

		public Autorizado Autorizado
		{
			get { return DomainBaseNoRules<Autorizado, GalraRo.Orcamento.Dominio.Repositorios.IAutorizadoRepository>.Repository.Obter(this); }
		}

		public double ValorIPI { get; set; }

	    public double ValorTotalMercadorias { get; set; }

	    public double ValorDespesasInclusas { get; set; }

	    public double ValorDesconto { get; set; }

	    public double ValorAcrescimoFinanceiro { get; set; }

	    public double ValorFrete { get; set; }

	    public double SubTotal { get; set; }

	    public double ValorTotal { get; set; }

        public int? Numero { get; set; }

		private IList<GalraRo.Orcamento.Dominio.Entidades.Orcamento.Parcela> _parcelasFormaPagamento;

		public double DescontoAcumulado { get; set; }

		public double PercentualDescontoAcumulado { get; set; }

		public double ValorSeguroEntrega { get; set; }

		public double PercentualSeguroEntrega { get; set; }

		public bool RequisitarFinalidadeVenda { get; set; }

        public int AreaVenda
        {
            // Fetched once, when _areaVenda is still null, and kept for the life of the instance.
            // Nothing in this class clears it.
            get { return this._areaVenda ?? (this._areaVenda = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterAreaVenda(this)).Value; }
        }

		public IList<Parcela> ParcelasFormaPagamento 
        { 
            get
            {
                // Lazy load with the same null rule as Parcelamento. The setter and LimparParcelas
                // can swap or discard the cached list.
                return this._parcelasFormaPagamento ?? (this._parcelasFormaPagamento = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelas(this));
            }
            set
            {
                this._parcelasFormaPagamento = value;
            }
        }

		private TransportadoraOrcamento _transportadora;

		public IndicadorOrcamento Indicador { get; set; }

		public bool VendaComAutorizado { get; set; }

		/// <summary>
		/// Lazily loaded and then kept. The setter replaces the cache, and ObterTransportadora
		/// queries the repository without touching it.
		/// </summary>
		public TransportadoraOrcamento Transportadora
		{
			get { return _transportadora ?? (_transportadora = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterTransportadora(this)); }
			set { _transportadora = value; }
		}

        /// <summary>
        /// True only when an Erro group holds at least one message. Erro messages count whatever
        /// their Autorizado value is.
        /// </summary>
        public bool PossuiErros
        {
            get
            {
                return this.Inconsistencias != null && this.Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Erro && i.Inconsistencias != null && i.Inconsistencias.Any());
            }
        }

        /// <summary>
        /// True when a Pendencia group still holds a message with Autorizado false. Once every
        /// pending item has been released, this turns false even though the messages are still
        /// listed.
        /// </summary>
        public bool PossuiPendencias
        {
            get
            {
                return this.Inconsistencias != null && this.Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pendencia && i.Inconsistencias != null && i.Inconsistencias.Any(a => !a.Autorizado));
            }
        }

        /// <summary>
        /// Same test as PossuiPendencias, applied to the Pergunta group: it stays true while any
        /// question has not been marked Autorizado.
        /// </summary>
        public bool PossuiPerguntas
        {
            get
            {
                return this.Inconsistencias != null && this.Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta && i.Inconsistencias != null && i.Inconsistencias.Any(a => !a.Autorizado));
            }
        }

        /// <summary>
        /// Looks at every Pendencia message whether or not it is already authorized, so one message
        /// with MotivoObrigatorio set makes a release reason required.
        /// </summary>
        public bool ObrigatorioInformarMotivoLiberacaoPendencias
        {
            get
            {
                return this.Inconsistencias != null && this.Inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pendencia && i.Inconsistencias != null && i.Inconsistencias.Any(ic => ic.MotivoObrigatorio));
            }
        }

		#endregion

		#region Métodos
		#region Estaticos

		/// <summary>
		/// The rules object builds and returns the new quote for the given branch and seller. This
		/// class adds no defaults of its own on this path.
		/// </summary>
		public static Orcamento Criar(int oidFilial, string codigoVendedor)
		{
			return Orcamento.Rules.IniciarOrcamento(oidFilial, codigoVendedor);
		}

        /// <summary>
        /// Passes back whatever string the rules produce when copying the quote with the given
        /// number.
        /// </summary>
        public static string Duplicar(int numero, string codigoVendedor)
        {
            return Orcamento.Rules.Duplicar(numero, codigoVendedor);
        }

		#endregion

        /// <summary>
        /// Drops both installment caches so that the next read of Parcelamento or
        /// ParcelasFormaPagamento reloads them. Every method that changes totals, discounts,
        /// freight, insurance or the payment form calls this afterwards.
        /// </summary>
        private void LimparParcelas()
        {
            _parcelamento = null;
            _parcelasFormaPagamento = null;
        }

		/// <summary>
		/// Adds a batch of products. The per-item totals update is turned off, and totals are
		/// recomputed once at the end.
		/// </summary>
		public void AdicionarItens(IList<GalraRo.Orcamento.Comum.Contratos.ProdutoContract> produtos)
		{
			if (produtos == null || !produtos.Any())
				return;

            var erros = new StringBuilder();
			// A DomainLayerException from one product is recorded and the loop moves on to the
			// next. Any other exception type stops the loop right away, and the totals update
			// below is then skipped.
			foreach (var item in produtos)
			{
                try
                {
                    AdicionarItem(item, false);
                }
                catch (DomainLayerException ex)
                {
                    erros.AppendLine(ex.Message);
                }
			}

			// Runs even when some products failed, so the totals cover the items that were added.
			AtualizarTotais();

            // All collected messages are thrown together as a single exception after the totals
            // are up to date. For example, two failed products give a two-line message.
            if (erros.Length > 0)
                DomainLayerException.Throw<ItensTotaisOrcamentoContract>(erros.ToString(), this);
        }

		/// <summary>
		/// Adds one product. When atualizarTotais is false the caller has to call AtualizarTotais
		/// later, as AdicionarItens does.
		/// </summary>
		public void AdicionarItem(GalraRo.Orcamento.Comum.Contratos.ProdutoContract produto, bool atualizarTotais, bool atualizarIndices = true)
		{
			if (produto == null)
				return;

			// A product with CorTinta set goes to the tint rule, and every other product goes to
			// the normal rule. The chosen rule returns the item that the rest of this method
			// changes.
			var item = produto.CorTinta == null ? DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AdicionarItem(this, produto, atualizarTotais) : DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AdicionarItemTinta(this, produto);

			// The tint path takes no totals flag, so its totals are refreshed here when asked.
			if (produto.CorTinta != null && atualizarTotais)
				AtualizarTotais();

			// Reading ItensOrcamento reloads and renumbers the list from 1 first, then the
			// returned item takes the list count. For example, with three items loaded it gets
			// Index 3.
			if (atualizarIndices)
				item.Index = ItensOrcamento.Count;

			// The location text is applied only when it is not null or empty. An empty string
			// leaves any existing value as it is.
			if (!string.IsNullOrEmpty(produto.Ambiente))
				item.AtualizarAmbiente(produto.Ambiente);
		}

		public void AdicionarProdutosForaEstoque(IList<ProdutoForaEstoqueContract> produtos)
		{
			if (produtos == null || !produtos.Any())
				return;

			foreach (var p in produtos)
			{
				AdicionarProdutoForaEstoque(p);
			}
		}

		/// <summary>
		/// Unlike AdicionarItem, this always sets Index and never recomputes totals. Callers that
		/// need up-to-date totals must call AtualizarTotais.
		/// </summary>
		public void AdicionarProdutoForaEstoque(ProdutoForaEstoqueContract produto)
		{
			if (produto == null)
				return;

			var item = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AdicionarProdutoForaEstoque(this, produto);
			// Same count-based index as AdicionarItem. The read of ItensOrcamento reloads the list
			// first.
			item.Index = ItensOrcamento.Count;
		}

        /// <summary>
        /// Loads a quote by its front-end identifier and recomputes its totals before returning, so
        /// the caller never gets stored totals without a recompute.
        /// </summary>
        public static Orcamento Obter(string identificadorOrcamento)
        {
            var orcamento = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.Obter(identificadorOrcamento);

            // A missing quote raises a plain Exception, not a DomainLayerException, so handlers
            // written only for domain errors will not catch it.
            if (orcamento == null)
            {
                throw new Exception(string.Format("O orçamento com identificador {0} não foi encontrado.", identificadorOrcamento));
            }

            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarTotaisOrcamento(orcamento);

            return orcamento;
        }

		/// <summary>
		/// Loads a quote by number, passing the fixed arguments true and null to the repository,
		/// then recomputes its totals the same way as the string overload.
		/// </summary>
		public static Orcamento Obter(int numeroOrcamento)
		{
			var orcamento = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.Obter(numeroOrcamento, true, null);

			if (orcamento == null)
			{
				throw new Exception(string.Format("O orçamento com identificador {0} não foi encontrado.", numeroOrcamento));
			}

            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarTotaisOrcamento(orcamento);

			return orcamento;
		}

		#region Métodos ref. a Manter Orçamento
		/// <summary>
		/// Atualiza o cliente dentro do orçamento e atualiza os totais.
		/// </summary>
		/// <param name="codigoCliente">Código do cliente</param>
		public void AtualizarCliente(int codigoCliente)
		{
			// The client change comes first and the totals recompute second, so the new totals are
			// based on the new client.
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizaClienteOrcamento(this, codigoCliente);

			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarTotaisOrcamento(this);

			// Drops the cached client so the next read of Cliente loads the client just set.
			this._cliente = null;

			// Reloads the payment form after the client change. This is the last step, so it runs
			// with the new client already set on the quote.
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.CarregarFormaPagamento(this);
		}

		/// <summary>
		/// Atualiza a forma de pagamento do orçamento.
		/// </summary>
		/// <param name="codigoFormaPagamento">Código da forma de pagamento</param>
        /// <param name="codigoTipoDocumento">Código do tipo de documento</param>
		public void AtualizarFormaPagamento(int codigoFormaPagamento, int? codigoTipoDocumento)
		{
            // The codes are set on the entity before the rule runs, so the rule and any repository
            // lookup it makes already see the new values.
            this.CodigoFormaPagamento = codigoFormaPagamento;
            this.CodigoTipoDocumento = codigoTipoDocumento;

			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarFormaPagamentoOrcamento(this, codigoFormaPagamento, codigoTipoDocumento);

            // The installment list and plan depend on the payment form, so both caches are
            // dropped.
            this.LimparParcelas();
		}

		/// <summary>
		/// Searches only the list from the last ItensOrcamento read. It returns null when that list
		/// has never been loaded or is empty, and Index values start at 1.
		/// </summary>
		public ItemOrcamento ObterItemPorIndice(int index)
		{
		    if (_itensOrcamento == null || !_itensOrcamento.Any())
		        return null;
            
            return this._itensOrcamento.FirstOrDefault(i => i.Index == index);
		}

        /// <summary>
        /// Looks up an item by Identificador in the cached list. Like ObterItemPorIndice, it
        /// returns null until ItensOrcamento has been read at least once.
        /// </summary>
        public ItemOrcamento ObterItem(int identificador)
        {
            if (_itensOrcamento == null || !_itensOrcamento.Any())
                return null;

            return this._itensOrcamento.FirstOrDefault(i => i.Identificador == identificador);
        }

		/// <summary>
		/// Returns the updated item, or null when the contract is null or its Identificador is not
		/// in the cached list. In those cases nothing is changed.
		/// </summary>
		public ItemOrcamento AtualizarItem(ItemOrcamentoContract item)
		{
			if (item == null)
				return null;

			var itemOrcamento = ObterItem(item.Identificador);

			if (itemOrcamento == null)
				return null;

			itemOrcamento.Atualizar(item);
            return itemOrcamento;
		}

		/// <summary>
		/// Silently does nothing for a null contract or an unknown Identificador. It does not
		/// recompute totals.
		/// </summary>
		public void ExcluirItem(ItemOrcamentoContract item)
		{
			if (item == null)
				return;

			var itemOrcamento = ObterItem(item.Identificador);

            if (itemOrcamento == null)
                return;

            // The item runs its own delete first, and only then is it taken out of the in-memory
            // list.
            itemOrcamento.Excluir();
		    // Reading ItensOrcamento reloads the list before Remove runs, so the removal applies
		    // to the freshly loaded list now held in _itensOrcamento.
		    this.ItensOrcamento?.Remove(itemOrcamento);
            // Closes the gap left by the removal. For example, removing the second of three items
            // leaves Index 1 and 2.
            this.AtualizarIndicesItens();
		}

		public void ExcluirItens(IList<ItemOrcamentoContract> itens)
		{
			if (itens == null || !itens.Any())
				return;

			// Walks the contracts from the last to the first. Each one is found by Identificador
			// rather than by position, so removals do not shift later lookups.
			for (var i = itens.Count - 1; i >= 0; i--)
			{
				var item = itens[i];
				ExcluirItem(item);
			}

			// Totals are recomputed once after the whole batch, not after each item.
			AtualizarTotais();
		}

		public void AtualizarTotais()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarTotaisOrcamento(this);
		}

		/// <summary>
		/// Atualiza os índices dos itens (contéudo da propriedade Index de ItemOrcamento).
		/// </summary>
		private void AtualizarIndicesItens()
		{
            // Nothing to number when the list was never loaded or is empty.
            if (this._itensOrcamento == null || !this._itensOrcamento.Any())
                return;

            for (var i = 0; i < this._itensOrcamento.Count; i++)
            {
                // Indexes are 1-based. Three items get 1, 2 and 3.
                this._itensOrcamento[i].Index = i + 1;
            }
		}

		/// <summary>
		/// Finaliza Pedido Comercial
		/// </summary>
		public void Finalizar()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.FinalizaOrcamento(this);
		}
		#endregion

		#region Métodos ref. a Listar/Obter
		/// <summary>
		/// Returns the free-form installments of the payment form.
		/// </summary>
		public IList<Parcela> ObterParcelas()
		{
			// When a payment plan with a non-zero code is set, installments come from the plan, so
			// this returns null. Reading Parcelamento here may load it from the repository.
			if (this.Parcelamento != null && this.Parcelamento.CodigoPlanoPagamento != 0)
				return null;

			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelas(this);
		}

		public GalraRo.Dominio.Entidades.FormaPagamento ObterFormaPagamento()
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterFormaPagamento(this);
		}

        public GalraRo.Dominio.Entidades.TipoDocumento ObterTipoDocumento()
        {
            return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterTipoDocumento(this);
        }

		public IList<ItemOrcamento> ObterItensOrcamento()
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterItensOrcamento(this);
		}

		#endregion

		#region Métodos ref. a Forma de Pagamento
		public IList<GalraRo.Dominio.Entidades.FormaPagamento> ListarFormasPagamento()
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarFormasPagamento(this);
		}

        public IList<GalraRo.Dominio.Entidades.TipoDocumento> ListarTiposDocumento(int codigoFormaPagamento)
        {
            return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarTiposDocumento(this, codigoFormaPagamento);
        }
		#endregion

		#region Métodos ref. a Desconto e Despesas Inclusas

		/// <summary>
		/// Returns the rules' success flag. This class does not change its own state based on the
		/// result.
		/// </summary>
		public bool Salvar()
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.SalvarOrcamento(this);
		}

		/// <summary>
		/// Parses the text, stores the amount on the entity, hands the same number to the rule,
		/// then drops the installment caches.
		/// </summary>
		public void DefinirDespesasInclusas(string valorDespesasInclusas)
		{
            var valoDespesasInclusasDecimal = 0.0;
            // The parse result is ignored, so text that cannot be parsed stores 0. Separators
            // follow the current culture.
            double.TryParse(valorDespesasInclusas, out valoDespesasInclusasDecimal);
            this.ValorDespesasInclusas = valoDespesasInclusasDecimal;
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirDespesasInclusas(this, valoDespesasInclusasDecimal);
            this.LimparParcelas();
		}
		#endregion

		#region Métodos ref. a Ambientes e Identificadores de Itens
		public void AtualizarAmbienteItem(int identificadorItem, string ambiente)
		{
			var itemOrcamento = ObterItem(identificadorItem);

			if (itemOrcamento == null)
				return;

			itemOrcamento.AtualizarAmbiente(ambiente);
		}
		#endregion

		/// <summary>
		/// Works on the quote passed in, not on this instance.
		/// </summary>
		public string ObterDAV(Orcamento orcamento)
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ObterDAV(orcamento);
		}

        /// <summary>
        /// The discount setters below all follow the same pattern: the rule applies the value,
        /// which may be null, and then the installment caches are dropped because the amount due
        /// may have changed.
        /// </summary>
        public void DefinirPercentualDesconto(double? percentualDesconto)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPercentualDesconto(this, percentualDesconto);
            this.LimparParcelas();
        }

        public void DefinirValorDesconto(double? valorDesconto)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirValorDesconto(this, valorDesconto);
            this.LimparParcelas();
        }

        public void DefinirPercentualDescontoAcumulado(double? percentualDescontoAcumulado)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPercentualDescontoAcumulado(this, percentualDescontoAcumulado);
            this.LimparParcelas();
        }

        public void DefinirValorDescontoAcumulado(double? valorDescontoAcumulado)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirValorDescontoAcumulado(this, valorDescontoAcumulado);
            this.LimparParcelas();
        }

		public IList<PlanoPagamento> ListarPlanosPagamento()
		{
		    return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarPlanosPagamento(this);
		}

		public IList<ParcelaPlanoPagamento> ListarParcelasPlanoPagamento(int codigoPlanoPagamento)
		{
		    return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarParcelasPlanoPagamento(this, codigoPlanoPagamento);
		}

		public IList<CarenciaParcelaPlanoPagamento> ListarCarenciasParcelaPlanoPagamento(int codigoParcela)
		{
		    return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarCarenciasParcelaPlanoPagamento(this, codigoParcela);
		}

		public DocumentoPlanoPagamento ObterDocumentoPlanoPagamento()
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterDocumentoPlanoPagamento(this);
		}


		/// <summary>
		/// Sets a payment plan and then fills in the first installment option, and its first grace
		/// period, automatically.
		/// </summary>
		public void DefinirPlanoPagamento(int codigoPlanoPagamento)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPlanoPagamento(this, codigoPlanoPagamento);

			// The options are read right after the plan is set, so they belong to the plan just
			// chosen.
			var parcelasPlanoPagamento = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarParcelasPlanoPagamento(this, codigoPlanoPagamento);
			if (parcelasPlanoPagamento != null && parcelasPlanoPagamento.Any())
			{
				// Only the first option is used. When the plan has no options, no installment or
				// grace period is set.
				var codigoParcelaPlanoPagamento = parcelasPlanoPagamento.First().Codigo;

                DefinirParcelaPlanoPagamento(codigoParcelaPlanoPagamento);

                // Grace periods are read after the installment option is set, and only the first
                // one is applied. The document returned by DefinirCarenciaPlanoPagamento is not
                // used here.
                var carencias = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarCarenciasParcelaPlanoPagamento(this, codigoParcelaPlanoPagamento);

				if (carencias != null && carencias.Any())
					DefinirCarenciaPlanoPagamento(carencias.First().Codigo);
			}

			// Reloads the plan right away instead of waiting for the next lazy read, so
			// Parcelamento shows the choices just made.
			AtualizarParcelamento();
		}

		/// <summary>
		/// Define a parcela do plano de pagamento selecionado no orçamento e gera as parcelas para o mesmo
		/// </summary>
		/// <param name="codigoParcela">Código da parcela para geração das novas parcelas</param>
		public void DefinirParcelaPlanoPagamento(int? codigoParcela)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirParcelaPlanoPagamento(this, codigoParcela);
		}

        /// <summary>
        /// Applies the grace period, then returns the plan document as read after the change.
        /// </summary>
        public DocumentoPlanoPagamento DefinirCarenciaPlanoPagamento(int? codigoCarencia)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirCarenciaPlanoPagamento(this, codigoCarencia);
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterDocumentoPlanoPagamento(this);
		}

		/// <summary>
		/// The rule creates the installments, and the caches are then dropped so the new ones are
		/// read on next access.
		/// </summary>
		public void GerarParcelasPlanoPagamento(GerarParcelasContract gerarParcelasContract)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.GerarParcelasPlanoPagamento(this, gerarParcelasContract);

			LimparParcelas();
		}

        public IList<GalraRo.Dominio.Entidades.TipoDocumento> ListarTiposDocumentoEntrada()
        {
            return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarTiposDocumentoEntrada(this);
        }

        public void DefinirPlanoPagamentoComEntrada(bool comEntrada)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPlanoPagamentoComEntrada(this, comEntrada);
        }

        public void DefinirPlanoPagamentoValorEntrada(double valorEntrada)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPlanoPagamentoValorEntrada(this, valorEntrada);
        }

        public void DefinirDocumentoEntrada(int? codigoDocumentoEntrada)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirDocumentoEntrada(this, codigoDocumentoEntrada);
        }

		/// <summary>
		/// Atualiza as parcelas do orçamento de acordo com o plano de pagamento vinculado.
		/// </summary>
		public void AtualizarParcelamento()
		{
			// Always queries the repository and replaces the cache, even if it already holds a
			// value or the result is null.
			_parcelamento = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(this);
		}

        /// <summary>
        /// Checks the two dates against today before handing everything to the rule. Nothing is
        /// applied when either check fails.
        /// </summary>
        public void AtualizarEntrega(DateTime? dataPrevisaoEntrega, DateTime? dataMarcadaEntrega, GalraRo.Comum.Enum.TurnosEntrega? turnoEntrega, bool entregaPosterior)
        {
            // Midnight today on the local clock. Any time of day on today's date passes, and any
            // earlier date fails. For example, yesterday at 23:59 is rejected while today at 08:00
            // is accepted.
            var hoje = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            if (dataPrevisaoEntrega.HasValue && dataPrevisaoEntrega.Value < hoje)
                throw new DomainLayerException("O campo \"Data Prevista\" não pode ser menor do que a data atual.");

            if (dataMarcadaEntrega.HasValue && dataMarcadaEntrega.Value < hoje)
                throw new DomainLayerException("O campo \"Data Marcada\" não pode ser menor do que a data atual.");

            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarEntrega(this, dataPrevisaoEntrega, dataMarcadaEntrega, turnoEntrega, entregaPosterior);
        }

        public void DefinirValorAcrescimoFinanceiro(double valorAcrescimoFinanceiro)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirValorAcrescimoFinanceiro(this, valorAcrescimoFinanceiro);
            this.LimparParcelas();
        }

        /// <summary>
        /// ListarInconsistencias already sets Inconsistencias itself, so this assignment writes the
        /// same list again.
        /// </summary>
        public void AtualizarInconsistencias()
		{
			Inconsistencias = ListarInconsistencias();
		}

		public IList<TipoInconsistencia> ListarInconsistencias()
		{
		    var inconsistencias = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarInconsistencias(this);

			// Groups the repository messages by type, ordered by the enum's numeric value. Each
			// group takes its Cor from its first message. For example, messages of types
			// Pendencia, Erro and Pendencia become two groups, the Pendencia one holding two
			// messages. An empty or null result sets Inconsistencias to null.
			this.Inconsistencias = inconsistencias != null && inconsistencias.Any() ? inconsistencias.GroupBy(i => i.Tipo)
                .OrderBy(i => i.Key.ToInt32()).Select(i => new TipoInconsistencia
				{
					Tipo = i.Key,
					Cor = i.First().Cor,
					Inconsistencias = i.ToList()
				}).ToList() : null;

		    return this.Inconsistencias;
		}

	    /// <summary>
	    /// Stores the rules' verdict in Valido. The flag is passed on unchanged.
	    /// </summary>
	    public void Validar(bool jogarExcecaoSeInvalido = false)
		{
			Valido = DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.Validar(this, jogarExcecaoSeInvalido);
		}

		#region Métodos para liberações de pendência e tratamento de FormaPagamento e PlanoPagamento
		public void LiberarPendencias(string senhaLiberacaoPendencia, string motivoLiberacaoPendencia)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.LiberarPendencias(this, senhaLiberacaoPendencia, motivoLiberacaoPendencia);
		}

		public void RemoverFormaPagamento()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.RemoverFormaPagamento(this);
            this.LimparParcelas();
		}

		public void RemoverPlanoPagamento()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.RemoverPlanoPagamento(this);
		}
		#endregion

		public void AtualizarSituacao(string situacao)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarSituacao(this, situacao);
		}

		public void Atualizar()
		{
            Repository.CarregarOrcamento(this);
		}

		public void Atualizar(OrcamentoContract orcamentoContract)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarDadosOrcamento(this, orcamentoContract);
		}

		public void AtualizarFinalidade(string finalidadeVenda)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarFinalidade(this, finalidadeVenda);
		}

		public void ResponderPerguntas(IList<TipoInconsistenciaContract> inconsistencias)
		{
			// Returns without calling the rule when no contract has the Pergunta type. The type is
			// compared by the enum member's name as a string.
			if (inconsistencias == null || !inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString()))
				return;

			// Only question-type contracts reach the rule. Contracts of any other type in the same
			// list are ignored.
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ResponderPerguntas(this, inconsistencias.Where(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString()).ToList());
		}

		/// <summary>
		/// parcela must not be null, because its Codigo is read without a check.
		/// </summary>
		public void AtualizarParcela(ParcelaContract parcela)
		{
			// Codigo 0 marks an installment that does not exist yet, so it is added. Any other
			// code updates the existing one.
			if (parcela.Codigo != 0)
				DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarParcela(this, parcela);
			else
				DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AdicionarParcela(this, parcela);

		    this.LimparParcelas();
		}

		/// <summary>
		/// Deletes each installment by code and drops the caches once at the end. A null or empty
		/// list returns before any change.
		/// </summary>
		public void ExcluirParcelas(IList<ParcelaContract> parcelas)
		{
			if (parcelas == null || !parcelas.Any())
				return;

			foreach (var p in parcelas)
			{
				DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ExcluirParcela(this, p.Codigo);
			}

			LimparParcelas();
		}

		public void AtualizarEnderecos(IList<EnderecoContract> enderecos)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarEnderecos(this, enderecos);
		}
		public IList<EnderecoOrcamento> ListarEnderecos()
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarEnderecosOrcamento(this);
		}

		public Markup ObterMarkup(string senha)
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterMarkup(this, senha);
		}

		/// <summary>
		/// Define o indicador do orçamento no ORM Transient e em memória.
        /// Caso de o código do profissional do contrato seja 0 (ZERO), não irá salvar o indicador.
		/// </summary>
		/// <param name="indicador">Objeto IndicadorOrcamentoContract</param>
		public void DefinirIndicador(IndicadorOrcamentoContract indicador)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirIndicador(this, indicador);
		}

		public IndicadorOrcamento ObterIndicador(int? codigoIndicador)
		{
			// With no code, returns the in-memory Indicador, which may be null. With a code, it
			// asks the repository.
			if (codigoIndicador == null)
				return Indicador;

			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterIndicador(this, codigoIndicador.Value);
		}

		public TransportadoraOrcamento ObterTransportadora()
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterTransportadora(this);
		}

		public void DefinirTransportadora(TransportadoraOrcamentoContract transportadora)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirTransportadora(this, transportadora);
		}

		public void RemoverIndicador()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.RemoverIndicador(this);
		}

		/// <summary>
		/// Define o Valor de Seguro de Entrega do Orçamento e atualiza totais.
		/// </summary>
		/// <param name="valorSeguroEntrega">double</param>
		public void DefinirValorSeguroEntrega(double? valorSeguroEntrega)
		{
            // Drops the installment caches after the rule applies the insurance amount, because
            // that amount changes the total due.
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirValorSeguroEntrega(this, valorSeguroEntrega);
            this.LimparParcelas();
		}

		/// <summary>
		/// Define o Percentual de Seguro de Entrega do Orçamento e atualiza totais.
		/// </summary>
		/// <param name="percentualSeguroEntrega">Percentual</param>
		public void DefinirPercentualSeguroEntrega(double percentualSeguroEntrega)
		{
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPercentualSeguroEntrega(this, percentualSeguroEntrega);
            this.LimparParcelas();
		}

		/// <summary>
		/// Define os vendedores do orçamento.
		/// </summary>
		/// <param name="vendedores">Lista de vendedores a serem vinculados</param>
		/// <param name="senhaVendedor">Senha do Vendedor (obrigatório se excedido limite de vendedores)</param>
		public void AdicionarVendedores(IList<GalraRo.Comum.Contratos.VendedorContract> vendedores, string senhaVendedor)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AdicionarVendedores(this, vendedores, senhaVendedor);
		}

		public void RemoverVendedores(IList<GalraRo.Comum.Contratos.VendedorContract> vendedores, string senhaVendedor)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.RemoverVendedores(this, vendedores, senhaVendedor);
		}

		public void AdicionarProfissionais(IList<ProfissionalContract> profissionais)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AdicionarProfissionais(this, profissionais);
		}

		public void RemoverProfissionais(IList<ProfissionalContract> profissionais)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.RemoverProfissionais(this, profissionais);
		}

		public void SalvarProfissionais(IList<ProfissionalContract> profissionais)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.SalvarProfissionais(this, profissionais);
		}

		public void DefinirAutorizado(DefinirAutorizadoEntradaContract definirAutorizado)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirAutorizado(this, definirAutorizado);
		}

		public void DefinirFreteCarga(FreteContract frete)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirFreteCarga(this, frete);
		}

        public void DefinirTipoEntregaCargaItemOrcamento(TipoEntregaOrcamentoContract tipoEntrega)
        {
            DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirTipoEntregaCargaItemOrcamento(this, tipoEntrega);
        }

		public PageMessage<ProdutoControleLote> ListarProdutosControleLote(FiltrosListarProdutosControleLoteContract filtros)
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarProdutosControleLote(this, filtros);
		}

		public double ObterQuantidadeReservadaLoteProduto(int codigoItemOrcamento)
		{
			return DomainBaseNoRules<LoteProduto, ILoteProdutoRepository>.Repository.ObterQuantidadeReservada(this, codigoItemOrcamento);
		}

		public ItemOrcamento ObterItemOrcamentoPorIndice(int indiceItemOrcamento)
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterItemOrcamentoPorIndice(this, indiceItemOrcamento);
		}

        public ItemOrcamento ObterItemOrcamentoPorIdItemObjeto(int idItemObjeto)
        {
            return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterItemOrcamentoPorIdItemObjeto(this, idItemObjeto);
        }

		public LoteProduto ReservarLote(LoteProdutoContract lote)
		{
			return DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ReservarLote(this, lote);
		}

		public void DefinirValorFrete(double valorFrete)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirValorFrete(this, valorFrete);
            this.LimparParcelas();
		}

		/// <summary>
		/// The rule clears the client first, then the cache is dropped so the next Cliente read
		/// queries the repository.
		/// </summary>
		public void RemoverCliente()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.RemoverCliente(this);
            this._cliente = null;
		}

		public void AtualizarEnderecos()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.AtualizarEnderecos(this);
		}

		public Autorizado ObterAutorizado()
		{
			return DomainBaseNoRules<Autorizado, GalraRo.Orcamento.Dominio.Repositorios.IAutorizadoRepository>.Repository.Obter(this);
		}

		public void RemoverAutorizado()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.RemoverAutorizado(this);
		}

		public void GerarParcelas()
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.GerarParcelas(this);
		}

		public void Sair( )
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.Sair(this);
		}

		public void DefinirValorEntradaPlanoPagamento(double? valorEntrada)
		{
			DomainBase<Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirValorEntradaPlanoPagamento(this, valorEntrada);
		}

		/// <summary>
		/// Amount still to be covered by installments: ValorTotal minus the sum of the installment
		/// values.
		/// </summary>
		public double ObterValorRestanteParcela()
		{
			// Goes through ObterParcelas, which returns null when a payment plan is set.
			var parcelas = ObterParcelas();

			// A null or empty list leaves the whole total outstanding. For example, with a plan
			// selected this returns ValorTotal.
			if (parcelas == null || !parcelas.Any())
				return ValorTotal;

			// Example: ValorTotal 300 with installments of 100 and 50 gives 150. The result can be
			// negative when the installments add up to more than the total.
			return ValorTotal - parcelas.Sum(p => p.Valor);
		}
        
		#endregion
	}
}
