/*
 * ItemOrcamento holds the state of one item inside an Orcamento: quantity, prices, taxes, delivery
 * and pickup data, and the alerts raised for it. Most changes go through the Definir methods,
 * which pass the owning Orcamento and this item to the Rules object inherited from DomainBase.
 * Some of them assign the local property only after that call returns, so a rule that throws
 * leaves the item unchanged. Branch and delivery-type objects are looked up through repositories
 * and kept on the item, while several read-only properties derive totals, stock availability and
 * display strings from the stored values. Alerts pile up in Alertas with no duplicates, fed by the
 * Pendencia and PendenciaLocalRetirada setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto;
using GalraRo.Repositorios.Empresa;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Utils;
using GalraRo.Venda;
using GalraRo.Venda.Contratos.Orcamento.Produto;
using Newtonsoft.Json;
using GalraRo.Repositorios.Produto;
using GalraRo.Regras.Produto;
using GalraRo.Produto.Contratos;

namespace GalraRo.Entidades.Venda.Orcamento {
    public class ItemOrcamento : DomainBase<ItemOrcamento, IOrcamentoRepository, IOrcamentoRules> {
        #region Fields

        /// <summary>
        /// Backing value for CodigoTipoEntrega; the public setter also resolves the matching
        /// TipoEntrega object.
        /// </summary>
        private string _codigoTipoEntrega;
        /// <summary>
        /// Filled on the first read of FilialRetirada that finds a branch, and kept afterward even
        /// if CodigoFilialRetirada changes.
        /// </summary>
        private Filial _filialRetirada;
        /// <summary>
        /// Filled on the first read of FilialTransferencia that finds a branch, and kept afterward.
        /// </summary>
        private Filial _filialTransferencia;
        private Produto.Produto _produto;
        private string _pendencia;

        #endregion

        #region Constructors

        protected ItemOrcamento() {

        }
        /// <summary>
        /// Orcamento stays null with this constructor until it is assigned.
        /// </summary>
        public ItemOrcamento(object dynamicInstance)
            : this() {
            DynamicInstance = dynamicInstance;
        }

        public ItemOrcamento(Orcamento orcamento)
            : this() {
            Orcamento = orcamento;
        }

        public ItemOrcamento(Orcamento orcamento, object dynamicInstance) {
            DynamicInstance = dynamicInstance;
            Orcamento = orcamento;
        }

        #endregion

        #region Properties
        public bool? AdquirirQuantidadeTotal { get; set; }

        public IList<AlertaItemOrcamento> Alertas { get; set; }

        public double AliquotaIPI { get; set; }

        public string Ambiente { get; set; }

        [JsonProperty("BloqueadoEstoque")]
        public bool BloqueadoEstoque { get; set; }

        public string Carga { get; set; }

        public string Classe { get; set; }

        public string Codigo { get; set; }

        public string CodigoCorTinta { get; set; }

        public string CodigoFilialReserva { get; set; }

        public string CodigoFilialRetirada { get; set; }

        public string CodigoFilialTransferencia { get; set; }

        public int CodigoItemOrcamento { get; set; }

        public string CodigoProduto { get; set; }

        [JsonProperty("IDProdutoTinta")]
        public string CodigoProdutoTinta { get; set; }

        public int? CodigoTinta { get; set; }

        /// <summary>
        /// Storing the code also calls SetTipoEntrega, so TipoEntrega follows it; a null or empty
        /// code leaves the current TipoEntrega in place.
        /// </summary>
        public string CodigoTipoEntrega {
            get { return _codigoTipoEntrega; }
            set {
                _codigoTipoEntrega = value;
                SetTipoEntrega(value);
            }
        }

        public bool? ControleLote { get; set; }

        public string Cor { get; set; }

        public DateTime? DataMarcadaEntrega { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }

        public bool DescontoPendente { get; set; }

        public string DescricaoProduto { get; set; }

        /// <summary>
        /// Looks up the description by the enum member's name, and gives null when no
        /// TipoFaturamento is set.
        /// </summary>
        public string DescricaoTipoFaturamento {
            get { return TipoFaturamento != null ? EnumHelper.GetItemDescription(typeof(TiposFaturamentoItemOrcamento), TipoFaturamento.ToString()) : null; }
        }

        public string DescricaoTurnoEntrega {
            get { return TurnoEntrega != null ? EnumHelper.GetItemDescription(typeof(TurnosEntrega), TurnoEntrega.ToString()) : null; }
        }

        public bool DespesasInclusas { get; set; }

        /// <summary>
        /// Queries the repository on every read; nothing is cached.
        /// </summary>
        public EncomendaItemOrcamentoContract Encomenda {
            get { return Repository.ObterEncomendaItemOrcamento(Orcamento, this); }
        }

        public bool EntregaPosterior { get; set; }

        /// <summary>
        /// For example, with Quantidade 10, QuantidadeEstoque 6 and PedidosFornecedor 5, this is
        /// true only when CONSIDERAR_QTD_PEDIDA is "S", because 10 &lt;= 11; otherwise 10 &lt;= 6
        /// gives false.
        /// </summary>
        public bool EstoqueProdutoDisponivel {
            get { return ConsideraPedidosFornecedor ? (Quantidade <= (QuantidadeEstoque + PedidosFornecedor)) : (Quantidade <= QuantidadeEstoque); }
        }

        public double PedidosFornecedor { get; set; }

        public bool ConsideraPedidosFornecedor {
            get { return Parametro.Igual("CONSIDERAR_QTD_PEDIDA", "S", false); }
        }

        /// <summary>
        /// A null lookup result is not stored, so the repository is asked again on the next read.
        /// </summary>
        public Filial FilialRetirada {
            get { return _filialRetirada ?? (_filialRetirada = DomainBaseNoRules<Filial, IFilialRepository>.Repository.ObterFilial(CodigoFilialRetirada)); }
        }

        public Filial FilialTransferencia {
            get { return _filialTransferencia ?? (_filialTransferencia = DomainBaseNoRules<Filial, IFilialRepository>.Repository.ObterFilial(CodigoFilialTransferencia)); }
        }

        public int Identificador { get; set; }

        public string IdentificadorErro { get; set; }

        public int Index { get; set; }

        public List<ItemOrcamento> Itens { get; set; }

        public string Lote { get; set; }

        public double? MenorFracaoVenda { get; set; }

        public Orcamento Orcamento { get; set; }

        public string PedidoCompraCliente { get; set; }

        /// <summary>
        /// Any non-empty value adds a "Sem estoque" alert; setting it back to null or empty does
        /// not remove that alert.
        /// </summary>
        [JsonProperty("Pendencia")]
        public string Pendencia {
            get { return _pendencia; }
            set {
                _pendencia = value;
                if (!string.IsNullOrEmpty(_pendencia))
                    AdicionarAlerta(TipoAlertaItemOrcamento.Geral, "Sem estoque");
            }
        }

        public double PercentualDesconto { get; set; }

        [JsonProperty("descontomaximo")]
        public double PercentualMaximoDesconto { get; set; }

        public bool PermiteAlterarPreco { get; set; }

        /// <summary>
        /// True for items whose Classe is not the subordinate one and that carry a non-zero
        /// CodigoTinta.
        /// </summary>
        public bool PossuiSubItens {
            get { return Classe != "Itempedidovendasubordinado" && CodigoTinta.HasValue && CodigoTinta.Value != 0; }
        }

        public double PrecoProduto { get; set; }

        public string PrecoProdutoFormatado {
            get { return PrecoProduto.ToString("C2"); }
        }

        public double? PrecoTinta { get; set; }

        /// <summary>
        /// Computed from unit price and quantity, for example 12.5 * 4 = 50; it is separate from
        /// the stored ValorTotal.
        /// </summary>
        public double PrecoTotal {
            get { return PrecoProduto * Quantidade; }
        }

        public double PrecoUnitarioTabela { get; set; }

        public virtual Produto.Produto Produto {
            get { return _produto; }
            set { _produto = value; }
        }

        /// <summary>
        /// Items whose product code begins with the letter "T" count as outside stock.
        /// </summary>
        public virtual bool ProdutoForaEstoque {
            get { return !string.IsNullOrEmpty(CodigoProduto) && CodigoProduto.StartsWith("T"); }
        }

        public double Quantidade { get; set; }

        public string QuantidadeFormatada {
            get { return OrcamentoUtil.FormatarQuantidade(Quantidade); }
        }

        public double QuantidadeEstoque { get; set; }

        public string QuantidadeEstoqueFormatado {
            get { return QuantidadeEstoque.ToString("N2"); }
        }

        /// <summary>
        /// Null while nothing is reserved; otherwise, for example, Quantidade 10 with
        /// QuantidadeReservada 7 gives 3, and the result is negative if more is reserved than
        /// ordered.
        /// </summary>
        public double? QuantidadeFaltante {
            get { return QuantidadeReservada != null ? (Quantidade - QuantidadeReservada.Value) : (double?)null; }
        }

        public double? QuantidadeReservada { get; set; }

        public TipoEntrega TipoEntrega { get; set; }

        public TiposFaturamentoItemOrcamento? TipoFaturamento { get; set; }

        public TipoVendaSobEncomenda? TipoVendaSobEncomenda { get; set; }

        public TurnosEntrega? TurnoEntrega { get; set; }

        public string Unidade { get; set; }

        public double ValorIPI { get; set; }

        public double ValorSubstituicao { get; set; }

        public double ValorTotal { get; set; }

        public bool VendaSobEncomenda { get; set; }

        /// <summary>
        /// Write-only flag: true adds a fixed alert, and false does nothing.
        /// </summary>
        public bool PendenciaLocalRetirada {
            set {
                if (value)
                {
                    this.AdicionarAlerta(TipoAlertaItemOrcamento.Geral,
                        "Dados Retirada alterado");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates the list on first use and skips an alert whose type and message are already
        /// present, so repeated setter calls leave a single entry.
        /// </summary>
        public void AdicionarAlerta(TipoAlertaItemOrcamento tipo, string mensagem) {
            Alertas = Alertas ?? new List<AlertaItemOrcamento>();

            if (Alertas.Any(a => a.Tipo == tipo && a.Mensagem == mensagem)) return;

            Alertas.Add(
                new AlertaItemOrcamento {
                    Tipo = tipo,
                    Mensagem = mensagem
                });
        }


        public void AlterarPedidoCompraCliente(string pedidoCompraCliente) {
            Rules.AlterarPedidoCompraCliente(Orcamento, this, pedidoCompraCliente);
        }

        /// <summary>
        /// A null contract is ignored. Fields are copied first, so Rules.EditarItemOrcamento sees
        /// the new values. The delivery type is set through SetTipoEntrega, which does not update
        /// the stored CodigoTipoEntrega.
        /// </summary>
        public void Atualizar(ItemOrcamentoContract item) {
            if (item == null) return;
            Quantidade = item.Quantidade;
            DespesasInclusas = item.DespesasInclusas;
            SetTipoEntrega(item.CodigoTipoEntrega);
            DataPrevisaoEntrega = item.DataPrevisaoEntrega;
            DataMarcadaEntrega = item.DataMarcadaEntrega;
            TurnoEntrega = (TurnosEntrega?)item.TurnoEntrega;
            EntregaPosterior = item.EntregaPosterior;
            Rules.EditarItemOrcamento(Orcamento, this);
        }

        /// <summary>
        /// Unlike most Definir methods, the value is assigned before the rules run.
        /// </summary>
        public void AtualizarAmbiente(string ambiente) {
            Ambiente = ambiente;

            Rules.AtualizarAmbiente(Orcamento, this, ambiente);
        }

        public void DefinirAdquirirQuantidadeTotal(bool adquirirQuantidadeTotal) {
            Rules.DefinirAdquirirQuantidadeTotalItemOrcamento(Orcamento, this, adquirirQuantidadeTotal);
        }

        public void DefinirAliquotaIPI(double? aliquota) {
            Rules.DefinirAliquotaIPIItemOrcamento(Orcamento, this, aliquota);
        }

        public void DefinirDataMarcadaEntrega(DateTime? dataMarcadaEntrega) {
            // Midnight today in local time, so any time today passes and any earlier day is
            // rejected; a null date skips the check and goes to the rules.
            var dataMinima = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            if (dataMarcadaEntrega.HasValue && dataMarcadaEntrega.Value < dataMinima)
                throw new DomainLayerException("O campo\"Data Marcada\" nao pode ser menor do que a data atual.");

            Rules.DefinirDataMarcadaEntregaItemOrcamento(Orcamento, this, dataMarcadaEntrega);
        }

        public void DefinirDataPrevisaoEntrega(DateTime? dataPrevisaoEntrega) {
            // Same midnight-today limit as DefinirDataMarcadaEntrega, applied to the forecast
            // date.
            var dataMinima = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            if (dataPrevisaoEntrega.HasValue && dataPrevisaoEntrega.Value < dataMinima)
                throw new DomainLayerException("O campo\"Data Prevista\" nao pode ser menor do que a data atual.");

            Rules.DefinirDataPrevisaoEntregaItemOrcamento(Orcamento, this, dataPrevisaoEntrega);
        }

        public void DefinirDescricaoProduto(string descricao) {
            Rules.DefinirDescricaoProdutoItemOrcamento(Orcamento, this, descricao);
        }

        public void DefinirDescricaoProdutoForaEstoque(string descricao) {
            Rules.DefinirDescricaoProdutoForaEstoqueItemOrcamento(Orcamento, this, descricao);
        }

        public void DefinirDespesasInclusas(bool despesasInclusas) {
            // The local property changes only if the rules call returns without throwing.
            Rules.DefinirDespesasInclusasItemOrcamento(Orcamento, this, despesasInclusas);

            DespesasInclusas = despesasInclusas;
        }

        public void DefinirEntregaPosterior(bool entregaPosterior) {
            // The local property changes only if the rules call returns without throwing.
            Rules.DefinirEntregaPosteriorItemOrcamento(Orcamento, this, entregaPosterior);

            EntregaPosterior = entregaPosterior;
        }

        public void DefinirFilialRetirada(string codigoFilialRetirada) {
            Rules.DefinirFilialRetiradaItemOrcamento(Orcamento, this, codigoFilialRetirada);
        }

        public void DefinirFilialTransferencia(string codigoFilialTransferencia) {
            Rules.DefinirFilialTransferenciaItemOrcamento(Orcamento, this, codigoFilialTransferencia);
        }

        public void DefinirPrecoProduto(double? precoProduto) {
            Rules.DefinirPrecoProdutoItemOrcamento(Orcamento, this, precoProduto);
        }

        public void DefinirPrecoTinta(double preco) {
            Rules.DefinirPrecoTintaItemOrcamento(Orcamento, this, preco);
        }

        /// <summary>
        /// The step is MenorFracaoVenda, or 1 when it is null or zero; for example, 2.5 with a
        /// fraction of 0.5 becomes 3.0. The new value goes through DefinirQuantidade, so the same
        /// rules apply.
        /// </summary>
        public void IncrementarQuantidadeMenorFracao() {
            DefinirQuantidade(Quantidade + ((MenorFracaoVenda.HasValue && MenorFracaoVenda.Value != 0) ? MenorFracaoVenda.Value : 1));
        }

        public void DefinirQuantidade(double? quantidade) {
            // Null is rejected before the rules are called; Quantidade is assigned only after they
            // return.
            if (quantidade == null) throw new DomainLayerException("O valor do campo \"Quantidade\" é inválido.");

            Rules.DefinirQuantidadeItemOrcamento(Orcamento, this, quantidade.Value);

            Quantidade = quantidade.Value;
        }

        public void DefinirTipoEntrega(string codigoTipoEntrega) {
            // The rules run first. SetTipoEntrega then resolves the object but leaves the stored
            // CodigoTipoEntrega as it was.
            Rules.DefinirTipoEntregaItemOrcamento(Orcamento, this, codigoTipoEntrega);

            SetTipoEntrega(codigoTipoEntrega);
        }

        public void DefinirTipoFaturamento(TiposFaturamentoItemOrcamento? tipoFaturamento) {
            Rules.DefinirTipoFaturamentoItemOrcamento(Orcamento, this, tipoFaturamento);
        }

        public void DefinirTurnoEntrega(TurnosEntrega? turnoEntrega) {
            Rules.DefinirTurnoEntregaItemOrcamento(Orcamento, this, turnoEntrega);
        }

        public void DefinirValorIPI(double valor) {
            Rules.DefinirValorIPIItemOrcamento(Orcamento, this, valor);
        }

        public void DefinirVendaSobEncomenda(bool vendaSobEncomenda) {
            Rules.DefinirVendaSobEncomendaItemOrcamento(Orcamento, this, vendaSobEncomenda);
        }

        public void Excluir() {
            Rules.ExcluirItemOrcamento(Orcamento, this);
        }

        /// <summary>
        /// Works on the arguments passed in, not necessarily on this item or its Orcamento.
        /// </summary>
        public string ObterDescricaoTemporaria(Orcamento orcamento, ItemOrcamento itemOrcamento) {
            return Rules.ObterDescricaoTemporaria(orcamento, itemOrcamento);
        }

        /// <summary>
        /// The repository is queried only when no TipoEntrega is loaded or its code differs from
        /// the new one. The method returns this so calls can be chained.
        /// </summary>
        public ItemOrcamento SetTipoEntrega(string codigoTipoEntrega) {
            if (string.IsNullOrEmpty(codigoTipoEntrega))
                return this;

            if (this.TipoEntrega == null || this.TipoEntrega.Codigo != codigoTipoEntrega)
                this.TipoEntrega = DomainBaseNoRules<TipoEntrega, ITipoEntregaRepository>.Repository.Obter(codigoTipoEntrega);

            return this;
        }

        public SimularDescontoItemOrcamentoContract SimularDesconto(double? preco, double? percentualDesconto) {
            // With neither value given, there is nothing to simulate.
            if (preco == null && percentualDesconto == null)
                return null;

            // A given price wins and the percentage is derived from it: with a table price of 200
            // and a price of 150, (50/200)*100 = 25. A percentage alone gives the price: 10 gives
            // 200*0.9 = 180. When both are given, both are kept as passed.
            var retorno = new SimularDescontoItemOrcamentoContract
                          {
                              Preco = preco ?? (PrecoUnitarioTabela * (1 - percentualDesconto.Value / 100)),
                              PercentualDesconto = percentualDesconto ?? (((PrecoUnitarioTabela - preco.Value) / PrecoUnitarioTabela) * 100)
                          };

            // The pending-discount flag comes from the rules, using the price that was given or
            // derived.
            retorno.DescontoPendente = Rules.DescontoPendenteItemOrcamento(Orcamento, this, retorno.Preco.Value);

            return retorno;
        }

        public ProdutoFiliaisContract ListarEstoquesFiliais() {
            // Reloads the product by its code instead of using the loaded Produto. A null result
            // makes the method return null.
            var produto = DomainBase<GalraRo.Entidades.Produto.Produto, IProdutoRepository, IProdutoRules>.Repository.Obter(this.Produto.Codigo);
            var retorno = produto != null ? produto.Transform<ProdutoFiliaisContract>() : null;
            // Falls back to the Orcamento's own branch when no pickup branch resolves.
            var codigoFilialRetirada = this.FilialRetirada != null ? this.FilialRetirada.Codigo : this.Orcamento.Filial.Codigo;

            if(retorno != null)
            {
                foreach (var item in retorno.Estoques)
                {
                    // Only the pickup branch shows the ordered quantity; every other branch gets 0
                    // and a null difference.
                    item.QuantidadePedida = item.CodigoFilial == codigoFilialRetirada ? this.Quantidade : 0;
                    item.QuantidadeDisponivel = item.Quantidade - item.QuantidadeReservada;
                    // For example, ordering 10 with stock 8 and 2 reserved gives 6 available and a
                    // difference of 4; with 12 available the difference is -2. When available
                    // stock is negative, the whole ordered quantity is the difference.
                    item.QuantidadeDiferenca = item.QuantidadePedida == 0 ? (double?)null :
                                               (item.QuantidadeDisponivel < 0 ? item.QuantidadePedida : item.QuantidadePedida - item.QuantidadeDisponivel) ;
                }
            }

            return retorno;
        }

        #endregion
    }
}
