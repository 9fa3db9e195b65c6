/*
 * Declares the WCF service contract through which clients work on quotes (Orcamento) and their
 * items, customers, sellers, delivery, payment and lists. The operations exchange data-contract
 * objects from the imported Contratos namespaces. Many operations address a quote by a string
 * identificadorOrcamento, per-item operations add an int item identifier, and a few address a
 * quote by its int number instead. Many Definir operations return a snapshot contract such as
 * ItensTotaisOrcamentoContract or ParcelasItensTotaisOrcamentoContract rather than void.
 * Overloaded C# methods are given explicit operation Names so that each has its own name on the
 * wire.
 */
using GalraRo.Venda.Contratos.Orcamento.Produto;
using GalraRo.Venda.Contratos.Orcamento.Cliente;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Cliente.Contratos;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Financeiro.Contratos;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Lote;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Vendedor.Contratos;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// ServiceContract makes the interface a WCF contract, so only members marked OperationContract
    /// become remote operations. ObjectMap from GalraRo.Core is given the name "OrcamentoService".
    /// </summary>
    [ServiceContract]
    [ObjectMap("OrcamentoService")]
    public interface IOrcamentoService
    {
        /// <summary>
        /// Each operation here is marked OperationContract and declares GenericFaultException as a
        /// fault contract. The service can therefore send it as typed fault detail, and a proxy
        /// generated from this contract can catch it as
        /// FaultException&lt;GenericFaultException&gt;. This operation takes a whole product list
        /// in one call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract AdicionarItens(
            string identificadorOrcamento,
            IList<Produto.Contratos.ProdutoContract> produtos);

        /// <summary>
        /// Returns the resulting list of ItemOrcamentoContract rather than the
        /// ItensTotaisOrcamentoContract snapshot that AdicionarItens returns. The product type is
        /// written with its Produto.Contratos prefix to bind the contract type under that
        /// namespace.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ItemOrcamentoContract> AdicionarProdutosForaEstoque(
            string identificadorOrcamento,
            IList<Produto.Contratos.ProdutoForaEstoqueContract> produtos);

        /// <summary>
        /// Professionals are added as a list. RemoverProfissionais and SalvarProfissionais take the
        /// same identifier-plus-list shape and each return their own result contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AdicionarProfissionaisContract AdicionarProfissionais(
            string identificadorOrcamento,
            IList<ProfissionalContract> profissionais);

        /// <summary>
        /// The seller list travels with senhaVendedor, a password parameter that RemoverVendedores
        /// also takes. Both write the list type with the Vendedor.Contratos prefix.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AdicionarVendedoresContract AdicionarVendedores(
            string identificadorOrcamento,
            IList<Vendedor.Contratos.VendedorContract> vendedores,
            string senhaVendedor);

        /// <summary>
        /// Takes the string identificadorOrcamento plus an int identificador, the same parameter
        /// pair that the Definir...ItemOrcamento operations below use.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract AlterarPedidoCompraCliente(
            string identificadorOrcamento,
            int identificador,
            string numPedidoCompraCliente);

        /// <summary>
        /// senha and senhaVendedorRelacionado default to null. C# applies those defaults at the
        /// call site only when code calls through this interface type. A proxy generated from
        /// service metadata does not carry these default values.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AtualizaClienteOrcamentoContract AtualizaClienteOrcamento(
            string identificadorOrcamento,
            int codigoCliente,
            bool validarCliente,
            string senha = null,
            string senhaVendedorRelacionado = null);

        /// <summary>
        /// Takes the whole OrcamentoContract and no separate identifier string, the same
        /// single-argument shape as SalvarOrcamento.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AtualizarDadosOrcamentoContract AtualizarDadosOrcamento(OrcamentoContract orcamentoContract);

        /// <summary>
        /// The same contract type is both the argument and the return value, so the caller receives
        /// an AtualizarEntregaContract back from the call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AtualizarEntregaContract AtualizarEntrega(AtualizarEntregaContract atualizarEntrega);

        /// <summary>
        /// codigoTipoDocumento is nullable, so a caller can send a payment method code with no
        /// document type. validar is a plain flag carried to the service with the call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AtualizarFormaPagamentoOrcamentoContract AtualizarFormaPagamentoOrcamento(
            string identificadorOrcamento,
            int codigoFormaPagamento,
            int? codigoTipoDocumento,
            bool validar);

        /// <summary>
        /// Addresses a quote by int number together with a seller password. It has the same
        /// parameter shape as the int overload of EditarOrcamento, while ObterOrcamentoPorNumero
        /// takes a number but no password.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract ConsultarOrcamento(int numeroOrcamento, string senhaVendedor);

        /// <summary>
        /// Criar and IniciarOrcamento both return an OrcamentoContract without taking a quote
        /// identifier, unlike the many operations that address an existing quote.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract Criar(CriarOrcamentoContract orcamentoContract);

        /// <summary>
        /// A bool per-item setter. DefinirDespesasInclusasItemOrcamento,
        /// DefinirEntregaPosteriorItemOrcamento and DefinirVendaSobEncomendaItemOrcamento follow
        /// the same shape and return type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirAdquirirQuantidadeTotalItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            bool adquirirQuantidadeTotal);

        /// <summary>
        /// The rate is double?, so null is a value the caller can send apart from 0. The contract
        /// sets no range for it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirAliquotaIPIItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            double? aliquota);

        /// <summary>
        /// Input and output use different contract types: DefinirAutorizadoEntradaContract goes in
        /// and DefinirAutorizadoContract comes back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        DefinirAutorizadoContract DefinirAutorizado(DefinirAutorizadoEntradaContract definirAutorizado);

        /// <summary>
        /// DateTime? lets a caller send null for the date. DefinirDataPrevisaoEntregaItemOrcamento
        /// below has the identical shape.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirDataMarcadaEntregaItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            DateTime? dataMarcadaEntrega);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirDataPrevisaoEntregaItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            DateTime? dataPrevisaoEntrega);

        /// <summary>
        /// This operation and DefinirDescricaoProdutoItemOrcamento share the same parameters and
        /// return type and differ only by operation name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirDescricaoProdutoForaEstoqueItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            string descricao);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirDescricaoProdutoItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            string descricao);

        /// <summary>
        /// The amount is sent as a string, unlike the numeric money setters in this contract.
        /// Callers therefore pass it as text, and it returns the larger
        /// ParcelasItensTotaisOrcamentoContract snapshot.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirDespesasInclusas(
            string identificadorOrcamento,
            string valorDespesasInclusas);

        /// <summary>
        /// This is the per-item counterpart of DefinirDespesasInclusas: a bool for one item instead
        /// of a text amount for the quote.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirDespesasInclusasItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            bool despesasInclusas);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirEntregaPosteriorItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            bool entregaPosterior);

        /// <summary>
        /// Filial codes are passed as strings here and in DefinirFilialTransferenciaItemOrcamento,
        /// while IniciarOrcamento takes an int oidFilial.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirFilialRetiradaItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            string codigoFilialRetirada);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirFilialTransferenciaItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            string codigoFilialTransferencia);

        /// <summary>
        /// Sends a FreteContract and receives a FreteContract back for the quote given by
        /// identificadorOrcamento.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        FreteContract DefinirFreteCarga(
            string identificadorOrcamento,
            FreteContract frete);

        /// <summary>
        /// In and out use IndicadorOrcamentoContract. ObterIndicador reads it and RemoverIndicador
        /// clears it by quote identifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IndicadorOrcamentoContract DefinirIndicador(
            string identificadorOrcamento,
            IndicadorOrcamentoContract indicador);

        /// <summary>
        /// A void operation. It is not marked IsOneWay, so it stays request-reply: the caller waits
        /// for completion and can still receive the declared fault. The same holds for the other
        /// void operations in this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void DefinirPedidoCompraOrcamento(string identificadorOrcamento, string pedidoCompra);

        /// <summary>
        /// Quote-level discount setters take double?, so null can be sent. Each one returns
        /// ParcelasItensTotaisOrcamentoContract instead of the item-level snapshot.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirPercentualDesconto(
            string identificadorOrcamento,
            double? percentualDesconto);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirPercentualDescontoAcumulado(
            string identificadorOrcamento,
            double? percentualDescontoAcumulado);

        /// <summary>
        /// Unlike the nullable discount setters, this percentage is a plain double, so a caller
        /// cannot send null and must send a number such as 0.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirPercentualSeguroEntrega(
            string identificadorOrcamento,
            double percentualSeguroEntrega);

        /// <summary>
        /// Price is double?, so null can be sent for one item. Tint pricing in the next operation
        /// instead goes through a single wrapper contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirPrecoProdutoItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            double? precoProduto);

        /// <summary>
        /// All inputs, including any quote or item reference, travel inside
        /// DefinirPrecoTintaContract rather than as separate parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirPrecoTintaItemOrcamento(
            DefinirPrecoTintaContract definirPrecoTinta);

        /// <summary>
        /// Quantity is double?, so fractional quantities such as 2.5 and null are both sendable for
        /// the selected item.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirQuantidadeItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            double? quantidade);

        /// <summary>
        /// Despite the ItemOrcamento suffix, this operation takes no item identifier: it sends a
        /// TipoEntregaOrcamentoContract for the quote and gets the same type back.
        /// DefinirTipoEntregaItemOrcamento below takes an item identifier and a string code
        /// instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TipoEntregaOrcamentoContract DefinirTipoEntregaCargaItemOrcamento(
            string identificadorOrcamento,
            TipoEntregaOrcamentoContract tipoEntrega);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirTipoEntregaItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            string codigoTipoEntrega);

        /// <summary>
        /// The nullable enum TiposFaturamentoItemOrcamento? allows null besides the enum's own
        /// members.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirTipoFaturamentoItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            TiposFaturamentoItemOrcamento? tipoFaturamento);

        /// <summary>
        /// Takes TransportadoraOrcamentoContract but returns DefinirTransportadoraContract.
        /// ObterTransportadora returns the TransportadoraOrcamentoContract type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        DefinirTransportadoraContract DefinirTransportadora(
            string identificadorOrcamento,
            TransportadoraOrcamentoContract transportadora);

        /// <summary>
        /// TurnosEntrega? is nullable, so the item's delivery shift can be sent as null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirTurnoEntregaItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            TurnosEntrega? turnoEntrega);

        /// <summary>
        /// A plain double, so null cannot be sent here, unlike DefinirValorDesconto and
        /// DefinirValorDescontoAcumulado, which take double?.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirValorAcrescimoFinanceiro(
            string identificadorOrcamento,
            double valorAcrescimoFinanceiro);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirValorDesconto(
            string identificadorOrcamento,
            double? valorDesconto);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirValorDescontoAcumulado(
            string identificadorOrcamento,
            double? valorDescontoAcumulado);

        /// <summary>
        /// Freight value is a non-nullable double, like DefinirValorAcrescimoFinanceiro.
        /// DefinirValorSeguroEntrega takes double? instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirValorFrete(
            string identificadorOrcamento,
            double valorFrete);

        /// <summary>
        /// The IPI value is a plain double, while DefinirAliquotaIPIItemOrcamento takes a nullable
        /// rate for the same item.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirValorIPIItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            double valor);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ParcelasItensTotaisOrcamentoContract DefinirValorSeguroEntrega(
            string identificadorOrcamento,
            double? valorSeguroEntrega);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract DefinirVendaSobEncomendaItemOrcamento(
            string identificadorOrcamento,
            int identificador,
            bool vendaSobEncomenda);

        /// <summary>
        /// Addresses the source quote by int numero and a string seller code, not by the string
        /// quote identifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        DuplicarOrcamentoContract DuplicarOrcamento(int numero, string codigoVendedor);

        /// <summary>
        /// The item here is named identificadorItem, but it has the same int-item role as
        /// identificador in the other per-item operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract EditarAmbienteItem(string identificadorOrcamento, int identificadorItem, string ambiente);

        /// <summary>
        /// Sends a whole ItemOrcamentoContract and returns a single ItemOrcamentoContract, not a
        /// totals snapshot.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItemOrcamentoContract EditarItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item);

        /// <summary>
        /// These two methods share the name EditarOrcamento. One addresses the quote by int
        /// number and the other by string identifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract EditarOrcamento(int numeroOrcamento, string senhaVendedor);

        /// <summary>
        /// The explicit Name gives this overload the wire name EditarOrcamentoPorIdentificador,
        /// while the int overload keeps EditarOrcamento. WCF requires distinct operation names
        /// within a contract, so the host would reject two operations both named EditarOrcamento.
        /// </summary>
        [OperationContract(Name = "EditarOrcamentoPorIdentificador")]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract EditarOrcamento(string identificadorOrcamento, string senhaVendedor);

        /// <summary>
        /// Deletes one item and returns nothing. ExcluirItensOrcamento below takes a list and
        /// returns an items-and-totals snapshot.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void ExcluirItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract ExcluirItensOrcamento(string identificadorOrcamento, IList<ItemOrcamentoContract> itens);

        /// <summary>
        /// FinalizaOrcamento, GerarParcelas and Sair take only the quote identifier and return
        /// void, so success is signalled only by the absence of a fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void FinalizaOrcamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void GerarParcelas(string identificadorOrcamento);

        /// <summary>
        /// Takes an int oidFilial and a string codigoVendedor and returns a full OrcamentoContract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract IniciarOrcamento(int oidFilial, string codigoVendedor);

        /// <summary>
        /// Takes the password and reason as separate strings. LiberarPendenciasSalvar below takes
        /// one input contract and returns the same LiberarPendenciasOrcamentoContract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        LiberarPendenciasOrcamentoContract LiberarPendencias(string identificadorOrcamento, string senhaLiberacaoPendencia, string motivoLiberacaoPendencia);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        LiberarPendenciasOrcamentoContract LiberarPendenciasSalvar(LiberarPendenciasSalvarOrcamentoContract contract);

        /// <summary>
        /// Filter-driven list operations such as this one return PageMessage&lt;T&gt; from
        /// GalraRo.Data.Pagging, while lists addressed by quote identifier return a plain
        /// IList&lt;T&gt;.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<AutorizadoContract> ListarAutorizados(FiltrosListarAutorizadosContract filtros);

        /// <summary>
        /// numeroCpfCnpj defaults to null for C# callers of this interface, so the call can be made
        /// with no argument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ClassificacaoEnderecoContract> ListarClassificacoesEndereco(string numeroCpfCnpj = null);

        /// <summary>
        /// Returns the e-mail addresses as plain strings in an IList for the given quote.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<string> ListarEmailsCliente(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<EnderecoContract> ListarEnderecos(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<FreteContract> ListarFretes(FiltrosListarFretesContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<InconsistenciaContract> ListarInconsistencias(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<IndicadorContract> ListarIndicadores(FiltrosIndicadorContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<OrcamentoListaContract> ListarOrcamentos(FiltrosPesquisarOrcamentoContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<PedidoEmAbertoContract> ListarPedidosEmAberto(ListarPedidosEmAbertoContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ProdutoControleLoteContract> ListarProdutosControleLote(FiltrosListarProdutosControleLoteContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ProfissionalContract> ListarProfissionais(FiltrosListarProfissionaisContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<RoteiroEntregaContract> ListarRoteirosEntrega(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<SituacaoOrcamentoContract> ListarSituacoesOrcamento(string identificadorOrcamento);

        /// <summary>
        /// ListarSituacoesVenda and ListarTiposEntrega take no parameters, so their results do not
        /// depend on any quote.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<SituacaoVendaContract> ListarSituacoesVenda();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<TipoEntregaContract> ListarTiposEntrega();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<TipoEntregaOrcamentoContract> ListarTiposEntregaOrcamento(FiltrosListarTiposEntregaContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<TipoOperacaoContract> ListarTiposOperacaoOrcamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<TransportadoraContract> ListarTransportadoras(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<TransportadoraContract> ListarTransportadorasRedespacho(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Vendedor.Contratos.VendedorContract> ListarVendedores(FiltrosListarVendedoresContract filtros);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AutorizadoContract ObterAutorizado(string identificadorOrcamento);

        /// <summary>
        /// Returns a single string for the quote rather than a contract object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        string ObterDAV(string identificadorOrcamento);

        /// <summary>
        /// The item is passed as int itemOrcamento, alongside the quote's string identifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        string ObterDescricaoTemporaria(string identificadorOrcamento, int itemOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        EncomendaItemOrcamentoContract ObterEncomendaItemOrcamento(string identificadorOrcamento, int identificador);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        EntregaContract ObterEntrega(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        HistoricoOrcamentoContract ObterHistoricoOrcamento(PesquisaHistoricoOrcamentoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IndicadorOrcamentoContract ObterIndicador(string identificadorOrcamento, int? codigoIndicador);

        /// <summary>
        /// This overload keeps the default name ObterInformacoesEnvioEmailCliente on the wire. Its
        /// int sibling is renamed so the two stay distinct.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        EnviarEmailContract ObterInformacoesEnvioEmailCliente(string identificadorOrcamento);

        /// <summary>
        /// These two methods share the name ObterInformacoesEnvioEmailCliente. One addresses the
        /// quote by string identifier and the other by order number.
        /// </summary>
        [OperationContract(Name = "ObterInformacoesEnvioEmailClientePorNumeroPedido")]
        [FaultContract(typeof(GenericFaultException))]
        EnviarEmailContract ObterInformacoesEnvioEmailCliente(int numeroPedido);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ItemOrcamentoContract> ObterItensOrcamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ItemOrcamentoContract> ObterItensPendenteOrcamento(int numeroOrcamento);

        /// <summary>
        /// ObterLotesProduto and ReservarLote both return LotesProdutoContract. The first is driven
        /// by filters, the second by a quote identifier and one LoteProdutoContract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        LotesProdutoContract ObterLotesProduto(FiltrosListarLotesProdutoContract filtros);

        /// <summary>
        /// These two methods share the name ObterMarkup. Both require a password, and they
        /// differ only in whether the quote is addressed by string or by int.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        MarkupContract ObterMarkup(string identificadorOrcamento, string senha);

        /// <summary>
        /// The Name makes this overload ObterMarkupPorNumero on the wire. Its int parameter is
        /// still called identificadorOrcamento.
        /// </summary>
        [OperationContract(Name = "ObterMarkupPorNumero")]
        [FaultContract(typeof(GenericFaultException))]
        MarkupContract ObterMarkup(int identificadorOrcamento, string senha);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract ObterOrcamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoImpressaoContract ObterOrcamentoImpressao(int numeroOrcamento);

        /// <summary>
        /// somenteLeitura defaults to true, so C# callers through this interface that omit it get
        /// true. A caller must pass false explicitly to get anything else.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract ObterOrcamentoPorNumero(int numeroOrcamento, bool somenteLeitura = true);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        string ObterPedidoCompraCliente(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ResumoOrcamentoContract ObterResumoOrcamento(string identificadorOrcamento);

        /// <summary>
        /// Returns TotaisOrcamentoContract for the quote, the same type RemoverFormaPagamento
        /// returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TotaisOrcamentoContract ObterTotaisOrcamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TransportadoraOrcamentoContract ObterTransportadora(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void RemoverAutorizado(string identificadorOrcamento);

        /// <summary>
        /// Returns AtualizaClienteOrcamentoContract, the same type AtualizaClienteOrcamento returns
        /// when a customer is set.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AtualizaClienteOrcamentoContract RemoverCliente(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TotaisOrcamentoContract RemoverFormaPagamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void RemoverIndicador(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        RemoverPlanoPagamentoContract RemoverPlanoPagamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        RemoverProfissionaisContract RemoverProfissionais(string identificadorOrcamento, IList<ProfissionalContract> profissionais);

        /// <summary>
        /// Takes the seller list plus senhaVendedor, matching AdicionarVendedores.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        RemoverVendedoresContract RemoverVendedores(string identificadorOrcamento, IList<Vendedor.Contratos.VendedorContract> vendedores, string senhaVendedor);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        LotesProdutoContract ReservarLote(string identificadorOrcamento, LoteProdutoContract lote);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void Sair(string identificadorOrcamento);

        /// <summary>
        /// Sends and returns a ClienteContract, scoped by the quote identifier.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ClienteContract SalvarCliente(string identificadorOrcamento, ClienteContract clienteContract);

        /// <summary>
        /// The addresses are sent as a list in one call and the result is a
        /// SalvarEnderecoOrcamentoContract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        SalvarEnderecoOrcamentoContract SalvarEndereco(
            string identificadorOrcamento,
            IList<EnderecoContract> enderecos);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract SalvarOrcamento(OrcamentoContract orcamentoContract);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        SalvarProfissionaisContract SalvarProfissionais(string identificadorOrcamento, IList<ProfissionalContract> profissionais);

        /// <summary>
        /// The same contract type is sent and returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        SimularDescontoItemOrcamentoContract SimularDescontoItemOrcamento(SimularDescontoItemOrcamentoContract simularDesconto);

        /// <summary>
        /// Validar, ValidarSemPerguntas and the int overload of ValidarOrcamento all take an int
        /// number and a seller password and return ValidarOrcamentoContract. They are separate
        /// operations only by name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ValidarOrcamentoContract Validar(int numeroOrcamento, string senhaVendedor);

        /// <summary>
        /// These two methods share the name ValidarOrcamento. One addresses the quote by string
        /// identifier and the other by number and seller password.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ValidarOrcamentoContract ValidarOrcamento(string identificadorOrcamento);

        /// <summary>
        /// The Name makes this overload ValidarOrcamentoPorNumero on the wire, so it does not clash
        /// with the string overload named ValidarOrcamento.
        /// </summary>
        [OperationContract(Name = "ValidarOrcamentoPorNumero")]
        [FaultContract(typeof(GenericFaultException))]
        ValidarOrcamentoContract ValidarOrcamento(int numero, string senhaVendedor);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ValidarOrcamentoContract ValidarSemPerguntas(int numeroOrcamento, string senhaVendedor);

        /// <summary>
        /// Takes a seller code and a quote identifier and returns a bool answer.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        bool VendedorPermitidoAlterarVendedorRelacionadoCliente(string codigoVendedor, string identificadorOrcamento);
    }
}
