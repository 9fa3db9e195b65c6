/*
 * Declares the WCF contract for product lookups. ProdutoService implements it by fetching each
 * result from a repository and converting it to these contract types. Every operation declares a
 * GenericFaultException fault. ProdutoService's public methods that are not listed here, such as
 * PesquisarClasses, ConsultarEstoqueDeposito and PesquisarCor, are not service operations.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Pesquisa;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de produtos do orçamento (GalraRo.Orcamento.Web ProdutoController, FornecedorController; GalraRo.Orcamento.Dominio ProdutoService).
    /// </summary>
    [ServiceContract]
    public interface IProdutoService
    {
        /// <summary>
        /// ProdutoService answers null, not an empty page, when its repository returns no page.
        /// Most of the paged operations here behave the same way.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ProdutoContract> PesquisarProdutos(PesquisaProdutoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<EstoqueContract> ConsultarEstoque(PesquisaEstoqueContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ProdutoContract> ConsultarAgregados(PesquisaProdutoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ProdutoContract> ConsultarSimilares(PesquisaProdutoContract pesquisa);

        /// <summary>
        /// The request needs both Codigo and CodigoFilial, because ProdutoService reads both to get
        /// the deposit quantity.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ReservaProdutoContract> ConsultarReservasProduto(PesquisaProdutoContract pesquisa);

        /// <summary>
        /// Returns every class without paging. ProdutoService's paged PesquisarClasses is not part
        /// of this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ClasseContract> ListarTodasClasses();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<FornecedorContract> PesquisarFornecedor(PesquisaFornecedorContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<PedidoFornecedorContract> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<PedidoClienteContract> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa);

        /// <summary>
        /// An unpaged list that takes no filter.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<SistemaTintometricoContract> ConsultarSistemaTintometrico();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<DisponibilidadeContract> ConsultarDisponibilidade();

        /// <summary>
        /// Calling this writes to the user's search history, so repeating the call is not free of
        /// side effects.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<HistoricoPesquisaContract> ConsultarPesquisaProduto(int oidUsuario, int idFiltro);
    }
}
