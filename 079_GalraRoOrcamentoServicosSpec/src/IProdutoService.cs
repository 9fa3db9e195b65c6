using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Comum.Contratos;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de produtos do orçamento (049 ProdutoController, FornecedorController; 045 ProdutoService).
    /// As pesquisas são os contratos de GalraRo.Comum que o serviço recebe; as respostas, os de GalraRo.Orcamento.Comum.
    /// </summary>
    [ServiceContract]
    [ObjectMap("ProdutoService")]
    public interface IProdutoService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.ProdutoContract> PesquisarProdutos(PesquisaProdutoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.EstoqueContract> ConsultarEstoque(PesquisaEstoqueContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.ProdutoContract> ConsultarAgregados(PesquisaProdutoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.ProdutoContract> ConsultarSimilares(PesquisaProdutoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.ReservaProdutoContract> ConsultarReservasProduto(PesquisaProdutoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<Orcamento.Comum.Contratos.ClasseContract> ListarTodasClasses();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.FornecedorContract> PesquisarFornecedor(PesquisaFornecedorContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.PedidoFornecedorContract> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<Orcamento.Comum.Contratos.PedidoClienteContract> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<Orcamento.Comum.Contratos.SistemaTintometricoContract> ConsultarSistemaTintometrico();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<Orcamento.Comum.Contratos.DisponibilidadeContract> ConsultarDisponibilidade();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<Orcamento.Comum.Contratos.HistoricoPesquisaContract> ConsultarPesquisaProduto(int oidUsuario, int idFiltro);
    }
}
