/*
 * Declares the WCF contract for building a quote: starting it, reading it by identifier or by
 * number, changing its client, items and payment method, and saving it. Every operation reports
 * failures as a GenericFaultException fault. Apart from IniciarOrcamento, ObterOrcamentoPorNumero
 * and SalvarOrcamento, each operation takes the quote's string identifier as its first argument.
 * ProdutoService.PesquisarProdutos also resolves a quote from the IdentificadorOrcamento on its
 * search contract.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço do orçamento (GalraRo.Orcamento.Web OrcamentoController, RelatorioController; GalraRo.Orcamento.Dominio OrcamentoService).
    /// Cada operação depois de IniciarOrcamento recebe o identificador do orçamento na sessão do Fenix.
    /// </summary>
    [ServiceContract]
    public interface IOrcamentoService
    {
        /// <summary>
        /// Takes the branch as an int oid, whereas the product search contracts carry string branch
        /// codes.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract IniciarOrcamento(int oidFilial, string codigoVendedor);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract ObterOrcamento(string identificadorOrcamento);

        /// <summary>
        /// Looks the quote up by its int number, the alternative to the string identifier that
        /// ObterOrcamento takes.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract ObterOrcamentoPorNumero(int numeroOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TotaisOrcamentoContract ObterTotaisOrcamento(string identificadorOrcamento);

        /// <summary>
        /// Takes the client as an int code and answers with a reply type of its own rather than the
        /// full quote.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AtualizaClienteOrcamentoContract AtualizaClienteOrcamento(string identificadorOrcamento, int codigoCliente);

        /// <summary>
        /// Adds a whole list of products in one call and answers with the same reply type as
        /// ExcluirItensOrcamento.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract AdicionarItens(string identificadorOrcamento, IList<GalraRo.Orcamento.Comum.Contratos.ProdutoContract> produtos);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ItemOrcamentoContract> ObterItensOrcamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItemOrcamentoContract EditarItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item);

        /// <summary>
        /// Removes one item and returns nothing, unlike ExcluirItensOrcamento, so a caller that
        /// needs the totals reads them with ObterTotaisOrcamento.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void ExcluirItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItensTotaisOrcamentoContract ExcluirItensOrcamento(string identificadorOrcamento, IList<ItemOrcamentoContract> itens);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ParcelaContract> ObterParcelas(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<FormaPagamentoContract> ListarFormasPagamento(string identificadorOrcamento);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        FormaPagamentoContract ObterFormaPagamento(string identificadorOrcamento);

        /// <summary>
        /// Document types are listed per payment method code, so that code comes from a method
        /// picked from ListarFormasPagamento.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<TipoDocumentoContract> ListarTiposDocumento(string identificadorOrcamento, int codigoFormaPagamento);

        /// <summary>
        /// The document type is nullable, so a payment method can be set without choosing one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AtualizarFormaPagamentoOrcamentoContract AtualizarFormaPagamentoOrcamento(string identificadorOrcamento, int codigoFormaPagamento, int? codigoTipoDocumento);

        /// <summary>
        /// Takes the whole quote contract and no separate identifier argument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        OrcamentoContract SalvarOrcamento(OrcamentoContract orcamentoContract);
    }
}
