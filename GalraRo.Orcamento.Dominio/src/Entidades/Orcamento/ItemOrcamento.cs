/*
 * Models one line of a quote: product, quantities, prices, tax, delivery, billing and branch data,
 * plus optional child items. Changes go through the Definir methods, each passing the owning
 * Orcamento and this item to the Rules object. Some of them also assign the local field, and they
 * do so only after the rule call returns, so a throwing rule leaves the item unchanged. Delivery
 * type is kept twice, as a raw code and as a TipoEntrega looked up from its repository, and the
 * two branch objects are loaded from the Filial repository on first read.
 */
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using System;
using System.Collections.Generic;
using GalraRo.Spring;
using Newtonsoft.Json;
using GalraRo.Comum.Enum;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Core.Enums;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class ItemOrcamento : DomainBase<ItemOrcamento, IOrcamentoRepository, IOrcamentoRules>
    {
        

        private Produto _produto;
        /// <summary>
        /// Empty until FilialRetirada is first read, then holds the Filial loaded for
        /// CodigoFilialRetirada.
        /// </summary>
        private Filial _filialRetirada;
        private Filial _filialTransferencia;

        /// <summary>
        /// Raw delivery-type code; the resolved object lives in TipoEntrega.
        /// </summary>
        private string _codigoTipoEntrega;

        /// <summary>
        /// Empty, so the two-argument constructor below behaves the same without chaining to it.
        /// </summary>
        protected ItemOrcamento() { }

        /// <summary>
        /// Passes both the quote and the item explicitly, so the rule can work on any item, not
        /// only this one.
        /// </summary>
        public string ObterDescricaoTemporaria(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento)
        {
            return Rules.ObterDescricaoTemporaria(orcamento, itemOrcamento);
        }
        public ItemOrcamento(dynamic dynamicInstance) : this()
        {
            DynamicInstance = dynamicInstance;
        }

        public ItemOrcamento(Entidades.Orcamento.Orcamento orcamento) : this()
        {
            Orcamento = orcamento;
        }

        public ItemOrcamento(Entidades.Orcamento.Orcamento orcamento, dynamic dynamicInstance)
        {
            DynamicInstance = dynamicInstance;
            Orcamento = orcamento;
        }

        public int Identificador { get; set; }
        public Entidades.Orcamento.Orcamento Orcamento { get; set; }
        public int? Codigo { get; set; }
        public int CodigoItemOrcamento { get; set; }        
        public string CodigoProduto { get; set; }

        public virtual Produto Produto
        {
            get { return _produto; }
            set { _produto = value; }
        }

        /// <summary>
        /// True only when the product code starts with "T": "T123" gives true, while "123", "" or
        /// null give false.
        /// </summary>
        public virtual bool ProdutoForaEstoque
        {
            get
            {
                return !string.IsNullOrEmpty(CodigoProduto) && CodigoProduto.StartsWith("T");
            }
        }

        public int Index { get; set; }
        public string Unidade { get; set; }
        public string Carga { get; set; }
        public double Quantidade { get; set; }
        public double QuantidadeEstoque { get; set; }

        /// <summary>
        /// Two decimals in the current culture, for example 1234.5 becomes "1,234.50" under en-US.
        /// </summary>
        public string QuantidadeEstoqueFormatado
        {
            get { return QuantidadeEstoque.ToString("N2");  }
        }

        public string Lote { get; set; }

        public double AliquotaIPI { get; set; }
        public double ValorIPI { get; set; }

        public double ValorTotal { get; set; }
        public string DescricaoProduto { get; set; }
        public double PrecoProduto { get; set; }
        public double? PrecoTinta { get; set; }
        public string Ambiente { get; set; }
        public int? CodigoTinta { get; set; }
        public int? CodigoCorTinta { get; set; }

        public string Classe { get; set; }

        public List<ItemOrcamento> Itens { get; set; }

        public bool? ControleLote { get; set; }
        public double? QuantidadeReservada { get; set; }
        /// <summary>
        /// Null when no reservation is known; otherwise ordered minus reserved, so 10 ordered with
        /// 4 reserved gives 6, and over-reservation gives a negative number.
        /// </summary>
        public double? QuantidadeFaltante
        {
            get
            {
                if (!(QuantidadeReservada.HasValue))
                    return null;
                else
                    return Quantidade - QuantidadeReservada.Value;
            }
        }

        /// <summary>
        /// A subordinate line never reports sub-items; any other line does when it has a non-zero
        /// CodigoTinta.
        /// </summary>
        public bool PossuiSubItens
        {
            get
            {
                if (Classe == "Itempedidovendasubordinado")
                    return false;

                return CodigoTinta.HasValue && CodigoTinta.Value != 0;
            }
        }

        /// <summary>
        /// Formats the price as currency with two decimals in the current culture.
        /// </summary>
        public string PrecoProdutoFormatado
        {
            get
            {
                return PrecoProduto.ToString("C2");
            }
        }

        public string IdentificadorErro { get; set; }

        public bool DespesasInclusas { get; set; }

        public TipoEntrega TipoEntrega { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }
        public DateTime? DataMarcadaEntrega { get; set; }

        /// <summary>
        /// Setting the code also resolves TipoEntrega; a null or empty code stores the empty code
        /// but leaves the previous TipoEntrega in place.
        /// </summary>
        public string CodigoTipoEntrega
        {
            get
            {
                return _codigoTipoEntrega;
            }
            set
            {
                _codigoTipoEntrega = value;
                SetTipoEntrega(value);
            }
        }
        public TurnosEntrega? TurnoEntrega { get; set; }
        public bool EntregaPosterior { get; set; }
        public bool VendaSobEncomenda { get; set; }
        public bool? AdquirirQuantidadeTotal { get; set; }
        public string CodigoFilialRetirada { get; set; }
        public string CodigoFilialTransferencia { get; set; }
        public string CodigoFilialReserva { get; set; }
        public string PedidoCompraCliente { get; set; }        
        public TiposFaturamentoItemOrcamento? TipoFaturamento { get; set; }
        public double ValorSubstituicao { get; set; }
        public string Cor { get; set; }

        /// <summary>
        /// Null when no billing type is set; otherwise the enum item's description.
        /// </summary>
        public string DescricaoTipoFaturamento { 
            get {

                if (!TipoFaturamento.HasValue)
                    return null;

                return EnumHelper.GetItemDescription(typeof(TiposFaturamentoItemOrcamento), this.TipoFaturamento.Value.ToString());
            } 
        }

        public Filial FilialRetirada
        {
            get
            {
                // Looks up the branch only while the cache is null, so later reads reuse the same
                // object.
                return _filialRetirada ?? (_filialRetirada = Filial.Repository.ObterFilial(CodigoFilialRetirada));
            }            
        }

        public Filial FilialTransferencia
        {
            get
            {
                return _filialTransferencia ?? (_filialTransferencia = Filial.Repository.ObterFilial(CodigoFilialTransferencia));
            }
        }

        public string DescricaoTurnoEntrega
        {
            get
            {
                if (!TurnoEntrega.HasValue)
                    return null;

                return EnumHelper.GetItemDescription(typeof(TurnosEntrega), this.TurnoEntrega.Value.ToString());
            }
        }

        /// <summary>
        /// Not cached: each read queries the repository again with the quote and this item.
        /// </summary>
        public EncomendaItemOrcamentoContract Encomenda
        {
            get
            {
                return Repository.ObterEncomendaItemOrcamento(this.Orcamento, this);
            }
        }

        public TipoVendaSobEncomenda? TipoVendaSobEncomenda { get; set; }

        /// <summary>
        /// Copies the editable fields from the contract, then lets the rule validate or recalculate
        /// with the new values. A null contract is ignored. The delivery type is resolved here
        /// without changing CodigoTipoEntrega.
        /// </summary>
        public void Atualizar(ItemOrcamentoContract item)
        {
            if (item == null)
                return;

            this.Quantidade = item.Quantidade;
            this.DespesasInclusas = item.DespesasInclusas;
            this.SetTipoEntrega(item.CodigoTipoEntrega);
            this.DataPrevisaoEntrega = item.DataPrevisaoEntrega;
            this.DataMarcadaEntrega = item.DataMarcadaEntrega;
            this.TurnoEntrega = item.TurnoEntrega;
            this.EntregaPosterior = item.EntregaPosterior;
            Rules.EditarItemOrcamento(this.Orcamento, this);
        }

        /// <summary>
        /// Returns this so calls can be chained. An empty code leaves TipoEntrega as it is, and the
        /// repository is only hit when the code differs from the current one, so repeating "E1"
        /// after "E1" does no lookup.
        /// </summary>
        public ItemOrcamento SetTipoEntrega(string codigoTipoEntrega)
        {
            if (string.IsNullOrEmpty(codigoTipoEntrega))
                return this;

            if (this.TipoEntrega == null || this.TipoEntrega.Codigo != codigoTipoEntrega)
                this.TipoEntrega = TipoEntrega.Repository.Obter(codigoTipoEntrega);

            return this;
        }

        /// <summary>
        /// Removal is left entirely to the rule, which receives the owning quote.
        /// </summary>
        public void Excluir()
        {
            Rules.ExcluirItemOrcamento(this.Orcamento, this);
        }

        /// <summary>
        /// Stores the new value before the rule runs, so the rule sees the updated Ambiente.
        /// </summary>
        public void AtualizarAmbiente(string ambiente)
        {
            this.Ambiente = ambiente;
            Rules.AtualizarAmbiente(this.Orcamento, this, ambiente);
        }

        /// <summary>
        /// A null quantity is rejected before the rule runs; the field is written only after the
        /// rule accepts the value.
        /// </summary>
        public void DefinirQuantidade(double? quantidade)
        {
            if (!quantidade.HasValue)
                throw new Core.Exceptions.DomainLayerException("O valor do campo \"Quantidade\" é inválido.");

            Rules.DefinirQuantidadeItemOrcamento(this.Orcamento, this, quantidade.Value);
            this.Quantidade = quantidade.Value;
        }

        /// <summary>
        /// Rule first, then the flag, so a rejected value does not stick.
        /// </summary>
        public void DefinirDespesasInclusas(bool despesasInclusas)
        {
            Rules.DefinirDespesasInclusasItemOrcamento(this.Orcamento, this, despesasInclusas);
            this.DespesasInclusas = despesasInclusas;
        }

        /// <summary>
        /// After the rule accepts the code, TipoEntrega is resolved from it; CodigoTipoEntrega
        /// itself is not touched.
        /// </summary>
        public void DefinirTipoEntrega(string codigoTipoEntrega)
        {
            Rules.DefinirTipoEntregaItemOrcamento(this.Orcamento, this, codigoTipoEntrega);
            this.SetTipoEntrega(codigoTipoEntrega);
        }

        public void DefinirDataPrevisaoEntrega(DateTime? dataPrevisaoEntrega)
        {
            // Midnight of today's local date, so any time today passes: at 10:00 a date of today
            // 08:00 is allowed, yesterday 23:59 is not. A null date skips the check and goes to
            // the rule.
            var hoje = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            if (dataPrevisaoEntrega.HasValue && dataPrevisaoEntrega.Value < hoje)
                throw new Core.Exceptions.DomainLayerException("O campo\"Data Prevista\" nao pode ser menor do que a data atual.");

            Rules.DefinirDataPrevisaoEntregaItemOrcamento(this.Orcamento, this, dataPrevisaoEntrega);
        }

        public void DefinirDataMarcadaEntrega(DateTime? dataMarcadaEntrega)
        {
            // Same local-midnight cutoff as the forecast date.
            var hoje = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            if (dataMarcadaEntrega.HasValue && dataMarcadaEntrega.Value < hoje)
                throw new Core.Exceptions.DomainLayerException("O campo\"Data Marcada\" nao pode ser menor do que a data atual.");

            Rules.DefinirDataMarcadaEntregaItemOrcamento(this.Orcamento, this, dataMarcadaEntrega);
        }

        /// <summary>
        /// Only the rule receives the shift; this method does not assign TurnoEntrega.
        /// </summary>
        public void DefinirTurnoEntrega(TurnosEntrega? turnoEntrega)
        {
            Rules.DefinirTurnoEntregaItemOrcamento(this.Orcamento, this, turnoEntrega);
        }

        /// <summary>
        /// Rule first, then the local flag.
        /// </summary>
        public void DefinirEntregaPosterior(bool entregaPosterior)
        {
            Rules.DefinirEntregaPosteriorItemOrcamento(this.Orcamento, this, entregaPosterior);
            this.EntregaPosterior = entregaPosterior;
        }

        /// <summary>
        /// Like the methods below, this only calls the rule and assigns nothing here.
        /// </summary>
        public void DefinirVendaSobEncomenda(bool vendaSobEncomenda)
        {
            Rules.DefinirVendaSobEncomendaItemOrcamento(this.Orcamento, this, vendaSobEncomenda);
        }

        public void DefinirAdquirirQuantidadeTotal(bool adquirirQuantidadeTotal)
        {
            Rules.DefinirAdquirirQuantidadeTotalItemOrcamento(this.Orcamento, this, adquirirQuantidadeTotal);
        }

        public void DefinirFilialRetirada(string codigoFilialRetirada)
        {
            Rules.DefinirFilialRetiradaItemOrcamento(this.Orcamento, this, codigoFilialRetirada);
        }

        public void DefinirFilialTransferencia(string codigoFilialTransferencia)
        {
            Rules.DefinirFilialTransferenciaItemOrcamento(this.Orcamento, this, codigoFilialTransferencia);
        }

        public void DefinirTipoFaturamento(TiposFaturamentoItemOrcamento? tipoFaturamento)
        {
            Rules.DefinirTipoFaturamentoItemOrcamento(this.Orcamento, this, tipoFaturamento);
        }

        /// <summary>
        /// Separate rule from DefinirDescricaoProduto, used for descriptions of products outside
        /// stock.
        /// </summary>
        public void DefinirDescricaoProdutoForaEstoque(string descricao)
        {
            Rules.DefinirDescricaoProdutoForaEstoqueItemOrcamento(this.Orcamento, this, descricao);
        }

        public void DefinirDescricaoProduto(string descricao)
        {
            Rules.DefinirDescricaoProdutoItemOrcamento(this.Orcamento, this, descricao);
        }

        /// <summary>
        /// A null price is passed through to the rule as is.
        /// </summary>
        public void DefinirPrecoProduto(double? precoProduto)
        {
            Rules.DefinirPrecoProdutoItemOrcamento(this.Orcamento, this, precoProduto);
        }

        public void AlterarPedidoCompraCliente(string pedidoCompraCliente)
        {
            Rules.AlterarPedidoCompraCliente(this.Orcamento, this, pedidoCompraCliente);
        }

        /// <summary>
        /// Rate and value of IPI are set through separate rule calls; the rate accepts null, the
        /// value does not.
        /// </summary>
        public void DefinirAliquotaIPI(double? aliquota)
        {
            Rules.DefinirAliquotaIPIItemOrcamento(this.Orcamento, this, aliquota);
        }

        public void DefinirValorIPI(double valor)
        {
            Rules.DefinirValorIPIItemOrcamento(this.Orcamento, this, valor);
        }

        public void DefinirPrecoTinta(double preco)
        {
            Rules.DefinirPrecoTintaItemOrcamento(this.Orcamento, this, preco);
        }
    }
}
