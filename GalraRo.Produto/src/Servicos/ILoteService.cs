/*
 * WCF contract for listing a product's lots and its reserved lots; both operations declare
 * GenericFaultException as their fault and return a list contract for the given filter.
 */
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Produto.Contratos.Lote;
using System.ServiceModel;

namespace GalraRo.Produto.Servicos
{
  /// <summary>
  /// Registered under "LoteService"; both operations take the same filter type.
  /// </summary>
  [ObjectMap("LoteService")]
  [ServiceContract]
  public interface ILoteService
  {
    [OperationContract]
    [FaultContract(typeof(GenericFaultException))]
    ListarLotesProdutoContract ListarLotesProduto(FiltrosListarLotesProdutoConsultaContract filtros);

    [OperationContract]
    [FaultContract(typeof(GenericFaultException))]
    ListarLotesReservadosProdutoContract ListarLotesReservados(FiltrosListarLotesProdutoConsultaContract filtros);
  }
}
