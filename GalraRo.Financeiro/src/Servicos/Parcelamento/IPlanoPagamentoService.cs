/*
 * WCF service contract for payment plans whose listings narrow step by step: plans first, then
 * parcel options for a plan code, then carencia options for a parcel code. Each operation declares
 * GenericFaultException as a fault that clients may receive.
 */
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Financeiro.Contratos.Parcelamento;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Financeiro.Servicos.Parcelamento
{
    [ObjectMap("PlanoPagamentoService")]
    [ServiceContract]
    public interface IPlanoPagamentoService
    {
        #region CarenciaParcelaPlanoPagamento

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<CarenciaParcelaPlanoPagamentoContract> ListarCarenciasParcelaPlanoPagamento(int codigoParcela);

        #endregion

        #region ParcelaPlanoPagamento

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ParcelaPlanoPagamentoContract> ListarParcelasPlanoPagamento(int codigoPlanoPagamento);

        #endregion

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<PlanoPagamentoContract> ListarPlanosPagamento();

        #region SimularFinanciamento

        /// <summary>
        /// Takes and returns the same contract type, so the request's codes and amounts travel in
        /// the same shape as the simulated result.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        SimularFinanciamentoContract SimularFinanciamento(SimularFinanciamentoContract simularFinanciamento);

        #endregion
    }
}
