/*
 * Declares the rule operations for an Orcamento: adding and editing items, vendors, professionals
 * and installments; setting payment plan, discounts, freight, delivery and per-item options; and
 * validating, saving, finishing or duplicating it. Every member except IniciarOrcamento and
 * Duplicar takes an existing Orcamento as its first argument. Most members return void. ObjectMap
 * attaches the name OrcamentoRules to the interface.
 */
using GalraRo.Venda.Contratos.Orcamento.Cliente;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Produto.Contratos;
using GalraRo.Venda;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Produto;
using System;
using GalraRo.Vendedor.Contratos;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Fornecedor.Contratos;

namespace GalraRo.Regras.Venda.Orcamento
{
    [ObjectMap("OrcamentoRules")]
    public interface IOrcamentoRules
    {        
        /// <summary>
        /// AdicionarItemTinta, AdicionarItem and AdicionarProdutoForaEstoque each return an
        /// ItemOrcamento, while AdicionarItens takes a list and returns nothing.
        /// </summary>
        ItemOrcamento AdicionarItemTinta(Entidades.Venda.Orcamento.Orcamento orcamento, ProdutoContract produto);

        /// <summary>
        /// atualizarTotais is optional with a default of true. C# takes an optional parameter's
        /// default from the declaration the caller compiles against, so calls through this
        /// interface that omit it pass true, whatever default an implementation declares.
        /// </summary>
        ItemOrcamento AdicionarItem(Entidades.Venda.Orcamento.Orcamento orcamento, ProdutoContract produto, bool atualizarTotais = true);

        void AdicionarItens(Entidades.Venda.Orcamento.Orcamento orcamento, IList<ProdutoContract> produtos);

        ItemOrcamento AdicionarProdutoForaEstoque(Entidades.Venda.Orcamento.Orcamento orcamento, ProdutoForaEstoqueContract produto);

        /// <summary>
        /// A single senhaVendedor string accompanies the whole list of vendors, both when adding
        /// and when removing them.
        /// </summary>
        void AdicionarVendedores(Entidades.Venda.Orcamento.Orcamento orcamento, IList<VendedorContract> vendedores, string senhaVendedor);

        void RemoverVendedores(Entidades.Venda.Orcamento.Orcamento orcamento, IList<VendedorContract> vendedores, string senhaVendedor);

        /// <summary>
        /// Installments are added and updated as ParcelaContract values but removed by an int code
        /// through ExcluirParcela; AtualizarParcelaContrato has the same parameter list as
        /// AtualizarParcela under a different name.
        /// </summary>
        void AdicionarParcela(Entidades.Venda.Orcamento.Orcamento orcamento, ParcelaContract parcela);

        void AtualizarParcela(Entidades.Venda.Orcamento.Orcamento orcamento, ParcelaContract parcela);

        void AdicionarProfissionais(Entidades.Venda.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais);

        void SalvarProfissionais(Entidades.Venda.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais);

        void RemoverProfissionais(Entidades.Venda.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais);

        void ExcluirParcela(Entidades.Venda.Orcamento.Orcamento orcamento, int codigo);

        /// <summary>
        /// Both password parameters default to null from this declaration, so a call passing only
        /// the client code sends no passwords.
        /// </summary>
        void AtualizaClienteOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoCliente, string senha = null, string senhaVendedorRelacionado = null);

        /// <summary>
        /// AtualizarEnderecos is overloaded: one form takes a list of EnderecoContract, the other
        /// only the Orcamento.
        /// </summary>
        void AtualizarEnderecos(Entidades.Venda.Orcamento.Orcamento orcamento, IList<GalraRo.Comum.Contratos.EnderecoContract> enderecos);

        void AtualizarEnderecos(Entidades.Venda.Orcamento.Orcamento orcamento);

        void AtualizarFinalidade(Entidades.Venda.Orcamento.Orcamento orcamento, string finalidadeVenda);

        /// <summary>
        /// DefinirCarenciaPlanoPagamento, DefinirParcelaPlanoPagamento and
        /// DefinirValorEntradaPlanoPagamento take nullable values, so null is a valid argument by
        /// type; DefinirPlanoPagamentoValorEntrada takes a double that cannot be null.
        /// </summary>
        void DefinirCarenciaPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int? codigoCarencia);

        void DefinirParcelaPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int? codigoParcela);

        void DefinirValorEntradaPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, double? valorEntrada);

        void AtualizarRecalcularParcelas(Entidades.Venda.Orcamento.Orcamento orcamento, bool recalcular);

        void DefinirPlanoPagamentoComEntrada(Entidades.Venda.Orcamento.Orcamento orcamento, bool comEntrada);

        void DefinirPlanoPagamentoValorEntrada(Entidades.Venda.Orcamento.Orcamento orcamento, double valorEntrada);

        void DefinirFreteCarga(Entidades.Venda.Orcamento.Orcamento orcamento, FreteContract frete);

        void DefinirTransportadora(Entidades.Venda.Orcamento.Orcamento orcamento, TransportadoraOrcamentoContract transportadora);

        void DefinirTipoEntregaCargaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, TipoEntregaOrcamentoContract itemOrcamento);

        /// <summary>
        /// GerarParcelas takes only the Orcamento, while GerarParcelasPlanoPagamento also takes a
        /// GerarParcelasContract.
        /// </summary>
        void GerarParcelas(Entidades.Venda.Orcamento.Orcamento orcamento);

        void GerarParcelasPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Comum.Contratos.GerarParcelasContract gerarParcelasContract);

        void ExcluirItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento item);

        /// <summary>
        /// Receives an ItemOrcamento and also returns one, so the caller gets an item back from the
        /// edit.
        /// </summary>
        ItemOrcamento EditarItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento item);

        void DefinirPedidoCompraOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, string pedidoCompra);

        void DefinirIndicador(Entidades.Venda.Orcamento.Orcamento orcamento, IndicadorOrcamentoContract indicador);

        /// <summary>
        /// The per-item members pair the Orcamento with an ItemOrcamento; those with nullable
        /// parameters, such as turnoEntrega, the two delivery dates, tipoFaturamento and
        /// precoProduto, accept null by type.
        /// </summary>
        void DefinirEntregaPosteriorItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool entregaPosterior);

        void DefinirFilialRetiradaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoFilialRetirada);

        void DefinirFilialTransferenciaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoFilialTransferencia);

        void DefinirTurnoEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, TurnosEntrega? turnoEntrega);

        void DefinirTipoEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoTipoEntrega);

        void DefinirDataMarcadaEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, DateTime? dataMarcadaEntrega);

        void DefinirDataPrevisaoEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, DateTime? dataPrevisaoEntrega);

        void DefinirTipoFaturamentoItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, TiposFaturamentoItemOrcamento? tipoFaturamento);

        void DefinirPrecoProdutoItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double? precoProduto);

        /// <summary>
        /// Returns a bool for a candidate preco on an item, whereas
        /// DefinirPrecoProdutoItemOrcamento returns nothing and takes a nullable price.
        /// </summary>
        bool DescontoPendenteItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double preco);

        void DefinirPrecoTintaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double preco);

        void DefinirDespesasInclusasItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool despesasInclusas);

        /// <summary>
        /// The IPI rate is nullable, while the IPI value below is a plain double.
        /// </summary>
        void DefinirAliquotaIPIItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double? aliquota);

        void DefinirValorIPIItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double valor);

        void AlterarPedidoCompraCliente(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string pedidoCompraCliente);

        /// <summary>
        /// RemoverAutorizado, RemoverCliente, RemoverIndicador, RemoverFormaPagamento and
        /// RemoverPlanoPagamento each take only the Orcamento, with no code or contract.
        /// </summary>
        void DefinirAutorizado(Entidades.Venda.Orcamento.Orcamento orcamento, DefinirAutorizadoEntradaContract definirAutorizado);

        void RemoverAutorizado(Entidades.Venda.Orcamento.Orcamento orcamento);
        
        void RemoverCliente(Entidades.Venda.Orcamento.Orcamento orcamento);

        void AtualizarAmbiente(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string ambiente);
        
        void AtualizarDadosOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, OrcamentoContract orcamentoContract);
                        
        void AtualizarEntrega(Entidades.Venda.Orcamento.Orcamento orcamento, DateTime? dataPrevisaoEntrega, DateTime? dataMarcadaEntrega, TurnosEntrega? turnoEntrega, bool entregaPosterior);

        void RemoverIndicador(Entidades.Venda.Orcamento.Orcamento orcamento);

		void RemoverFormaPagamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// validar is required here; codigoTipoDocumento is the only nullable parameter.
        /// </summary>
        void AtualizarFormaPagamentoOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoFormaPagamento, int? codigoTipoDocumento, bool validar);

        void RemoverPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Discounts can be set as a percentage or as a value, plain or accumulated, and all four
        /// setters take a nullable double.
        /// </summary>
        void DefinirPercentualDesconto(Entidades.Venda.Orcamento.Orcamento orcamento, double? percentualDesconto);

        void DefinirValorDesconto(Entidades.Venda.Orcamento.Orcamento orcamento, double? valorDesconto);

        /// <summary>
        /// The first parameter is named descontoAcumulado but is the Orcamento, typed as in the
        /// neighboring members.
        /// </summary>
        void DefinirPercentualDescontoAcumulado(Entidades.Venda.Orcamento.Orcamento descontoAcumulado, double? percentualDescontoAcumulado);

        void DefinirValorDescontoAcumulado(Entidades.Venda.Orcamento.Orcamento orcamento, double? valorDescontoAcumulado);

        /// <summary>
        /// Financial surcharge and freight values are non-nullable doubles, unlike the discount
        /// setters above.
        /// </summary>
        void DefinirValorAcrescimoFinanceiro(Entidades.Venda.Orcamento.Orcamento orcamento, double valorAcrescimoFinanceiro);

        void DefinirValorFrete(Entidades.Venda.Orcamento.Orcamento orcamento, double valorFrete);

        void DefinirVendaSobEncomendaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool vendaSobEncomenda);

        void DefinirAdquirirQuantidadeTotalItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool adquirirQuantidadeTotal);

        void DefinirDocumentoEntrada(Entidades.Venda.Orcamento.Orcamento orcamento, int? codigoDocumentoEntrada);

        void FinalizaOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        string ObterDAV(Entidades.Venda.Orcamento.Orcamento orcamento);

        string ObterDescricaoTemporaria(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento);

        void DefinirDespesasInclusas(Entidades.Venda.Orcamento.Orcamento orcamento, double valorDespesas);

        string ObterPedidoCompraCliente(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Returns an Orcamento from a branch oid and a vendor code instead of receiving one.
        /// </summary>
        GalraRo.Entidades.Venda.Orcamento.Orcamento IniciarOrcamento(int oidFilial, string codigoVendedor);

        void Sair(Entidades.Venda.Orcamento.Orcamento orcamento);

        void DefinirDescricaoProdutoItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao);

        void DefinirDescricaoProdutoForaEstoqueItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao);

        void DefinirQuantidadeItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double quantidade);

        void DefinirPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoPlanoPagamento);

        /// <summary>
        /// Reports its outcome as a bool, as Validar and LiberarPendencias do.
        /// </summary>
        bool SalvarOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// The delivery insurance percentage is a plain double, while its value in
        /// DefinirValorSeguroEntrega is nullable.
        /// </summary>
        void DefinirPercentualSeguroEntrega(Entidades.Venda.Orcamento.Orcamento orcamento, double percentualSeguroEntrega);

        void DefinirValorSeguroEntrega(Entidades.Venda.Orcamento.Orcamento orcamento, double? valorSeguroEntrega);

        void AtualizarParcelaContrato(Entidades.Venda.Orcamento.Orcamento orcamento, ParcelaContract parcela);

        void ResponderPerguntas(Entidades.Venda.Orcamento.Orcamento orcamento, IList<TipoInconsistenciaContract> inconsistencias);

        /// <summary>
        /// jogarExcecaoSeInvalido defaults to false from this declaration when it is omitted;
        /// validity comes back as the returned bool.
        /// </summary>
        bool Validar(Entidades.Venda.Orcamento.Orcamento orcamento, bool jogarExcecaoSeInvalido = false);

        /// <summary>
        /// Takes an order number and a vendor code and returns a string, not an Orcamento.
        /// </summary>
        string Duplicar(int numero, string codigoVendedor);

        void AtualizarTotaisOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Returns the LoteProduto entity for the LoteProdutoContract it receives.
        /// </summary>
        LoteProduto ReservarLote(Entidades.Venda.Orcamento.Orcamento orcamento, LoteProdutoContract lote);

        /// <summary>
        /// Takes a release password and a reason text together and returns a bool.
        /// </summary>
        bool LiberarPendencias(Entidades.Venda.Orcamento.Orcamento orcamento, string senhaLiberacaoPendencia, string motivoLiberacaoPendencia);
    }
}
