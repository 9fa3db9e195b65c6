/*
 * WCF service contract for stock: paged stock per filter, paged reservations for a product search,
 * products outside stock, a deposit quantity per product and branch, and a save call keyed by
 * product and branch codes. Each of the five operations declares GenericFaultException as a fault
 * contract, so errors reach clients as that typed fault.
 */
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Estoque;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Produto.Servicos
{
  [ObjectMap("EstoqueService")]
  [ServiceContract]
  public interface IEstoqueService
  {
    [OperationContract]
    [FaultContract(typeof(GenericFaultException))]
    PageMessage<EstoqueContract> Consultar(FiltrosConsultarEstoqueContract filtros);

    [OperationContract]
    [FaultContract(typeof(GenericFaultException))]
    PageMessage<ReservaProdutoContract> ConsultarReservasProduto(FiltrosListarProdutosContract pesquisa);

    [OperationContract]
    [FaultContract(typeof(GenericFaultException))]
    IList<ProdutoForaEstoqueContract> ListarProdutosForaEstoque();

    [OperationContract]
    [FaultContract(typeof(GenericFaultException))]
    bool Salvar(string codigoProduto, string codigoFilial);

    [OperationContract]
    [FaultContract(typeof(GenericFaultException))]
    double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial);
  }
}
