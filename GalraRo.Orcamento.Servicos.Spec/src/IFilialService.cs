/*
 * WCF contract for the quote module's branches: listing branches, fetching one by its string code,
 * and reading or saving a branch's configuration. GenericFaultException is declared as the fault
 * of every operation.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de filiais do orçamento (GalraRo.Orcamento.Web ConfiguracoesController, RelatorioController; GalraRo.Orcamento.Dominio FilialService).
    /// </summary>
    [ServiceContract]
    public interface IFilialService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<FilialContract> ListarFiliais();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        FilialContract ObterFilial(string codigoFilial);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ConfiguracaoFilialContract ObterConfiguracao(string codigoFilial);

        /// <summary>
        /// Takes and returns ConfiguracaoFilialContract, so callers receive a contract back from
        /// the save.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ConfiguracaoFilialContract SalvarConfiguracao(ConfiguracaoFilialContract configuracaoFilial);
    }
}
