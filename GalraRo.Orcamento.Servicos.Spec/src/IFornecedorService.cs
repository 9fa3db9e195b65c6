/*
 * Declares a WCF contract with two supplier operations, each reporting failures as a
 * GenericFaultException fault.
 */
using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Pesquisa;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de fornecedores do orçamento (GalraRo.Orcamento.Dominio FornecedorService).
    /// </summary>
    [ServiceContract]
    public interface IFornecedorService
    {
        /// <summary>
        /// IProdutoService declares this operation with the same signature.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<FornecedorContract> PesquisarFornecedor(PesquisaFornecedorContract pesquisa);

        /// <summary>
        /// IProdutoService also declares this operation with the same signature.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<PedidoFornecedorContract> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa);
    }
}
