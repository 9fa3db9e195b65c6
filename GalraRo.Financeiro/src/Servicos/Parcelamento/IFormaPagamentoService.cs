/*
 * WCF service contract for payment forms: Listar returns the available forms, and
 * ListarTiposDocumento returns the document types for one form's code. Each operation declares
 * GenericFaultException as a fault that clients may receive.
 */
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Financeiro.Contratos;
using GalraRo.Financeiro.Contratos.Parcelamento;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Financeiro.Servicos.Parcelamento
{
    [ObjectMap("FormaPagamentoService")]
    [ServiceContract]
    public interface IFormaPagamentoService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<FormaPagamentoContract> Listar();
        
        #region Tipo Documento

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<TipoDocumentoContract> ListarTiposDocumento(int codigoFormaPagamento);

        #endregion
    }
}
