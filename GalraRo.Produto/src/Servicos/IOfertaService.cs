/*
 * Declares a WCF service contract whose one operation returns product offers selected by a filter
 * contract, wrapped in a PageMessage.
 */
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Produto.Contratos.Preco;
using System.ServiceModel;

namespace GalraRo.Produto.Servicos
{
    [ObjectMap("OfertaService")]
    [ServiceContract]
    public interface IOfertaService
    {
        /// <summary>
        /// Failures reach clients as GenericFaultException faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<OfertaProdutoContract> ListarOfertasProduto(FiltrosListarOfertasProdutoContract filtros);
    }

}
