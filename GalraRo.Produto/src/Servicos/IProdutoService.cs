/*
 * Declares the WCF service contract for product operations: querying products, aggregates, similar
 * products, availability, customer orders, search history, tint systems, classes, statuses and
 * branches, plus saving products, classes, statuses and promotions. Each operation declares
 * GenericFaultException as its fault contract, so failures reach clients as typed SOAP faults.
 * Most operations that take a filter or search contract return a PageMessage, and the
 * parameterless lookups return plain lists.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Preco;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Produto.Servicos
{
    [ObjectMap("ProdutoService")]
    [ServiceContract]
    public interface IProdutoService
    {
        /// <summary>
        /// Takes the same FiltrosListarProdutosContract input as Listar and ConsultarSimilares.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Contratos.ProdutoContract> ConsultarAgregados(FiltrosListarProdutosContract pesquisa);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<Contratos.DisponibilidadeContract> ConsultarDisponibilidade();
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<PedidoClienteContract> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa);
        /// <summary>
        /// Looks up history entries by user id and filter id, both passed as plain integers rather
        /// than inside a contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<Contratos.HistoricoPesquisaContract> ConsultarPesquisaProduto(Int32 oidUsuario, Int32 idFiltro);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ProdutoSimilarContract> ConsultarSimilares(FiltrosListarProdutosContract pesquisa);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<SistemaTintometricoContract> ConsultarSistemaTintometrico();
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Contratos.ProdutoContract> Listar(FiltrosListarProdutosContract filtros);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ClasseContract> ListarClasses(FiltrosListarClassesContract filtros);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<StatusProdutoContract> ListarStatusProdutos();
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ClasseContract> ListarTodasClasses();
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        Contratos.ProdutoContract ObterProduto(String id);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ClasseContract> PesquisarClasses(PesquisaPadraoContract pesquisa);
        /// <summary>
        /// Takes and returns the same PesquisarCorContract type, so the filter and the result
        /// travel in one contract shape.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        Contratos.PesquisarCorContract PesquisarCor(Contratos.PesquisarCorContract filtros);
        /// <summary>
        /// Keyed by a product code string, and returns one ProdutoFiliaisContract rather than a
        /// list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ProdutoFiliaisContract ListarFiliaisProduto(String codigoProduto);
        /// <summary>
        /// Saving a product returns a String, while SalvarClasse returns a Boolean and
        /// SalvarStatusProdutos returns nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        String Salvar(Contratos.ProdutoContract produto);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        Boolean SalvarClasse(ClasseContract contract);
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void SalvarStatusProdutos(StatusProdutoContract contract);
        /// <summary>
        /// Has no return value, so apart from success the only outcome a client can observe is a
        /// declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void VerificarUnidadeCadastrada(IList<UnidadeMedidaContract> listaOriginal);
        /// <summary>
        /// Takes the offers as a list, together with one separate product code string for the whole
        /// batch.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void SalvarPromocao(IList<OfertaProdutoContract> contract, String codigoProdutoNovo);
    }
}
