/*
 * WCF service contract, tagged with the ObjectMap name "TransporteService", whose single operation
 * returns transport bill contracts for a budget number.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Core;
using GalraRo.Transporte.Contratos.ConhecimentoTransporte;

namespace GalraRo.Transporte.Servicos
{
    [ObjectMap("TransporteService")]
    [ServiceContract]
    public interface ITransporteService
    {
        [OperationContract]
        IList<ConhecimentoTransporteContract> ListarConhecimentoTransportePorOrcamento(int numeroOrcamento);
    }
}
