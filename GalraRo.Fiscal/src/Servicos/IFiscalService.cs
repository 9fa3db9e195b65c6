namespace GalraRo.Fiscal.Servicos
{
    using System;
    using System.ServiceModel;
    using GalraRo.Core;
    using GalraRo.Core.Services.Exceptions;
    using GalraRo.Data.Pagging;
    using GalraRo.Fiscal.Contratos;


    /// <summary>
    /// Representa a interface de serviço relacionada a consulta fiscal.
    /// </summary>
    [ServiceContract]
    [ObjectMap("FiscalService")]
    public interface IFiscalService
    {
        /// <summary>
        /// Lista as classificações fiscais de acordo com os filtros informados.
        /// </summary>
        /// <param name="filtros">O filtro das classifcações fiscais.</param>
        /// <returns>Retorna mensagem de paginação com classificações fiscais.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ClassificacaoFiscalContract> ListarClassificacoes(FiltrosListarClassificacoesFiscaisContract filtros);

        /// <summary>
        /// Salvar a classificação fiscal.
        /// </summary>
        /// <param name="contract">O contrato de classificação fiscal.</param>
        /// <returns> true se salvar com sucesso </returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        Boolean SalvarClassificacaoFiscal(ClassificacaoFiscalContract contract);
    }
}
