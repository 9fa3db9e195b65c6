/*
 * Declares the operations on a quote entity, Entidades.Orcamento.Orcamento, and on its
 * ItemOrcamento lines. IniciarOrcamento builds an entity from a branch id and a seller code, and
 * Duplicar works from a quote number. Every other member takes an existing entity as its first
 * argument, so callers keep the entity and pass it back on each call. Most members return void, so
 * their effect shows only through the entity passed in; a few return a bool, a string, an item or
 * a lot. The interface itself sets no call order.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.MotorRegras
{
    /// <summary>
    /// Tags the interface with the key "OrcamentoRules", which is the interface name without its
    /// leading I; each repository interface below follows the same pattern with its own name.
    /// </summary>
    [ObjectMap("OrcamentoRules")]
    public interface IOrcamentoRules
    {
        #region Métodos de acesso a propriedades da entidade Orcamento

        /// <summary>
        /// The entity is written as Entidades.Orcamento.Orcamento throughout because, inside this
        /// namespace, the bare name Orcamento resolves first to the enclosing GalraRo.Orcamento
        /// namespace and not to the class.
        /// </summary>
        void DefinirPedidoCompraOrcamento(Entidades.Orcamento.Orcamento orcamento, string pedidoCompra);

        /// <summary>
        /// Reads a string back from the entity alone, with no item argument, unlike
        /// AlterarPedidoCompraCliente, which also takes an ItemOrcamento.
        /// </summary>
        string ObterPedidoCompraCliente(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region Métodos Gerais

        /// <summary>
        /// The only member that returns a quote entity without being given one; it needs an int
        /// branch id and a seller code string.
        /// </summary>
        Entidades.Orcamento.Orcamento IniciarOrcamento(int oidFilial, string codigoVendedor);

        void AtualizaClienteOrcamento(Entidades.Orcamento.Orcamento orcamento, int codigoCliente);

        /// <summary>
        /// Returns an ItemOrcamento, and the contract does not say whether it is the same instance
        /// as the argument, so code that needs the edited line should use the return value.
        /// </summary>
        ItemOrcamento EditarItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento item);

        void ExcluirItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento item);

        /// <summary>
        /// The document type is nullable and the payment form code is not, so callers may pass null
        /// for the first but must always supply the second.
        /// </summary>
        void AtualizarFormaPagamentoOrcamento(Entidades.Orcamento.Orcamento orcamento, int codigoFormaPagamento, int? codigoTipoDocumento);

        /// <summary>
        /// Reports its outcome as a bool instead of void, unlike FinalizaOrcamento, so the caller
        /// has to check for a false result.
        /// </summary>
        bool SalvarOrcamento(Entidades.Orcamento.Orcamento orcamento);

        void FinalizaOrcamento(Entidades.Orcamento.Orcamento orcamento);

        /// <summary>
        /// atualizarTotais is optional and defaults to true, so callers that omit it get true;
        /// AtualizarTotaisOrcamento is a separate member that takes only the entity. The product
        /// type is written with its full namespace so the Orcamento.Comum contract is used and not
        /// any ProdutoContract in the also imported GalraRo.Comum.Contratos.
        /// </summary>
        ItemOrcamento AdicionarItem(Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Comum.Contratos.ProdutoContract produto, bool atualizarTotais = true);

        ItemOrcamento AdicionarItemTinta(Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Comum.Contratos.ProdutoContract produto);

        /// <summary>
        /// Takes its own ProdutoForaEstoqueContract instead of the ProdutoContract used by
        /// AdicionarItem and AdicionarItemTinta.
        /// </summary>
        ItemOrcamento AdicionarProdutoForaEstoque(Entidades.Orcamento.Orcamento orcamento, ProdutoForaEstoqueContract produto);

        void AtualizarTotaisOrcamento(Entidades.Orcamento.Orcamento orcamento);

        void DefinirDespesasInclusas(Entidades.Orcamento.Orcamento orcamento, double valorDespesas);

        void AtualizarAmbiente(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string ambiente);

        /// <summary>
        /// The four discount setters take nullable doubles, so null is a legal argument at the type
        /// level. DefinirPercentualDescontoAcumulado calls its entity parameter descontoAcumulado,
        /// but it has the same entity type as elsewhere.
        /// </summary>
        void DefinirPercentualDesconto(Entidades.Orcamento.Orcamento orcamento, double? percentualDesconto);

        void DefinirValorDesconto(Entidades.Orcamento.Orcamento orcamento, double? valorDesconto);

        void DefinirPercentualDescontoAcumulado(Entidades.Orcamento.Orcamento descontoAcumulado, double? percentualDescontoAcumulado);

        void DefinirValorDescontoAcumulado(Entidades.Orcamento.Orcamento orcamento, double? valorDescontoAcumulado);

        void DefinirPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int codigoPlanoPagamento);

        /// <summary>
        /// The installment and grace codes are nullable, while DefinirPlanoPagamento takes a plain
        /// int plan code that cannot be null.
        /// </summary>
        void DefinirParcelaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int? codigoParcela);

        void DefinirCarenciaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int? codigoCarencia);

        void DefinirValorEntradaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, double? valorEntrada);

        void GerarParcelasPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, GerarParcelasContract gerarParcelasContract);

        void DefinirPlanoPagamentoComEntrada(Entidades.Orcamento.Orcamento orcamento, bool comEntrada);

        void DefinirPlanoPagamentoValorEntrada(Entidades.Orcamento.Orcamento orcamento, double valorEntrada);

        void DefinirDocumentoEntrada(Entidades.Orcamento.Orcamento orcamento, int? codigoDocumentoEntrada);

        /// <summary>
        /// Sets several delivery fields in one call: two nullable dates, a nullable TurnosEntrega
        /// shift and a non-null entregaPosterior flag. Per-item versions of each follow, and each
        /// of those takes the entity and the ItemOrcamento.
        /// </summary>
        void AtualizarEntrega(Entidades.Orcamento.Orcamento orcamento, DateTime? dataPrevisaoEntrega, DateTime? dataMarcadaEntrega, TurnosEntrega? turnoEntrega, bool entregaPosterior);

        void DefinirValorAcrescimoFinanceiro(Entidades.Orcamento.Orcamento orcamento, double valorAcrescimoFinanceiro);

        void DefinirQuantidadeItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double quantidade);

        void DefinirDespesasInclusasItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool despesasInclusas);

        void DefinirTipoEntregaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoTipoEntrega);

        void DefinirDataPrevisaoEntregaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, DateTime? dataPrevisaoEntrega);

        void DefinirDataMarcadaEntregaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, DateTime? dataMarcadaEntrega);

        void DefinirTurnoEntregaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, TurnosEntrega? turnoEntrega);

        /// <summary>
        /// Returns validity as a bool and also takes jogarExcecaoSeInvalido, which has no default,
        /// so every caller must pass the flag explicitly.
        /// </summary>
        bool Validar(Entidades.Orcamento.Orcamento orcamento, bool jogarExcecaoSeInvalido);

        /// <summary>
        /// Takes two strings, a release password and a reason, and reports its outcome as a bool.
        /// </summary>
        bool LiberarPendencias(Entidades.Orcamento.Orcamento orcamento, string senhaLiberacaoPendencia, string motivoLiberacaoPendencia);

        void DefinirEntregaPosteriorItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool entregaPosterior);

        void DefinirVendaSobEncomendaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool vendaSobEncomenda);

        void DefinirAdquirirQuantidadeTotalItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool adquirirQuantidadeTotal);

        void RemoverFormaPagamento(Entidades.Orcamento.Orcamento orcamento);

        void RemoverPlanoPagamento(Entidades.Orcamento.Orcamento orcamento);

        void DefinirFilialRetiradaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoFilialRetirada);

        void DefinirFilialTransferenciaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoFilialTransferencia);

        void DefinirTipoFaturamentoItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, TiposFaturamentoItemOrcamento? tipoFaturamento);

        void DefinirDescricaoProdutoForaEstoqueItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao);

        void DefinirPrecoProdutoItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double? precoProduto);

        void AlterarPedidoCompraCliente(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string pedidoCompraCliente);

        void DefinirDescricaoProdutoItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string descricao);

        /// <summary>
        /// Returns a string that it derives from the entity alone.
        /// </summary>
        string ObterDAV(Entidades.Orcamento.Orcamento orcamento);

        string ObterDescricaoTemporaria(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento);

        void AtualizarSituacao(Entidades.Orcamento.Orcamento orcamento, string situacao);

        void AtualizarFinalidade(Entidades.Orcamento.Orcamento orcamento, string finalidadeVenda);

        void AtualizarDadosOrcamento(Entidades.Orcamento.Orcamento orcamento, OrcamentoContract orcamentoContract);

        void ResponderPerguntas(Entidades.Orcamento.Orcamento orcamento, IList<TipoInconsistenciaContract> inconsistencias);

        void AtualizarParcela(Entidades.Orcamento.Orcamento orcamento, ParcelaContract parcela);

        void AdicionarParcela(Entidades.Orcamento.Orcamento orcamento, ParcelaContract parcela);

        void DefinirAliquotaIPIItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double? aliquota);

        void DefinirValorIPIItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double valor);

        /// <summary>
        /// Removes an installment by its int code, while AtualizarParcela and AdicionarParcela take
        /// a whole ParcelaContract.
        /// </summary>
        void ExcluirParcela(Entidades.Orcamento.Orcamento orcamento, int codigo);

        /// <summary>
        /// AtualizarEnderecos is overloaded: this form takes an explicit EnderecoContract list, and
        /// the other form takes only the entity.
        /// </summary>
        void AtualizarEnderecos(Entidades.Orcamento.Orcamento orcamento, IList<EnderecoContract> enderecos);

        void DefinirIndicador(Entidades.Orcamento.Orcamento orcamento, IndicadorOrcamentoContract indicador);

        void DefinirTransportadora(Entidades.Orcamento.Orcamento orcamento, TransportadoraOrcamentoContract transportadora);

        void RemoverIndicador(Entidades.Orcamento.Orcamento orcamento);

        void DefinirValorSeguroEntrega(Entidades.Orcamento.Orcamento orcamento, double? valorSeguroEntrega);

        void DefinirValorFrete(Entidades.Orcamento.Orcamento orcamento, double valorFrete);

        void DefinirPercentualSeguroEntrega(Entidades.Orcamento.Orcamento orcamento, double percentualSeguroEntrega);

        /// <summary>
        /// Adding and removing sellers both need a password string next to the list, while the
        /// professional methods take no password. VendedorContract is written with its full
        /// GalraRo.Comum.Contratos namespace so that namespace's type is the one used.
        /// </summary>
        void AdicionarVendedores(Entidades.Orcamento.Orcamento orcamento, IList<GalraRo.Comum.Contratos.VendedorContract> vendedores, string senhaVendedor);

        void RemoverVendedores(Entidades.Orcamento.Orcamento orcamento, IList<GalraRo.Comum.Contratos.VendedorContract> vendedores, string senhaVendedor);

        void AdicionarProfissionais(Entidades.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais);

        void RemoverProfissionais(Entidades.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais);

        void SalvarProfissionais(Entidades.Orcamento.Orcamento orcamento, IList<ProfissionalContract> profissionais);

        void DefinirAutorizado(Entidades.Orcamento.Orcamento orcamento, DefinirAutorizadoEntradaContract definirAutorizado);

        void RemoverAutorizado(Entidades.Orcamento.Orcamento orcamento);

        void DefinirPrecoTintaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double preco);

        void DefinirFreteCarga(Entidades.Orcamento.Orcamento orcamento, FreteContract frete);

        void DefinirTipoEntregaCargaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, TipoEntregaOrcamentoContract itemOrcamento);

        /// <summary>
        /// Works from an int quote number and a seller code instead of an entity, and returns a
        /// string, not an entity.
        /// </summary>
        string Duplicar(int numero, string codigoVendedor);

        /// <summary>
        /// Returns Entidades.LoteProduto, the same type that ILoteProdutoRepository lists and
        /// fetches.
        /// </summary>
        Entidades.LoteProduto ReservarLote(Entidades.Orcamento.Orcamento orcamento, LoteProdutoContract lote);

        void RemoverCliente(Entidades.Orcamento.Orcamento orcamento);

        void AtualizarEnderecos(Entidades.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Bulk form of AdicionarItem: it takes a list of products and returns nothing, so no
        /// per-item result reaches the caller.
        /// </summary>
        void AdicionarItens(Entidades.Orcamento.Orcamento orcamento, IList<GalraRo.Orcamento.Comum.Contratos.ProdutoContract> produtos);

        void GerarParcelas(Entidades.Orcamento.Orcamento orcamento);

        void Sair(Entidades.Orcamento.Orcamento orcamento);

        #endregion
    }
}
