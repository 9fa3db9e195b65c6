/*
 * Declares a WCF service contract for report templates: deleting several by code, listing them
 * page by page with filters, listing those available for printing, fetching one by code or the
 * default one, and saving. Every operation declares GenericFaultException as its typed fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Data.Pagging;
using GalraRo.Comum.Contratos.Relatorio;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Core;

namespace GalraRo.Comum.Servicos
{
    [ServiceContract]
    [ObjectMap("RelatorioService")]
    public interface IRelatorioService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void ExcluirTemplates(IList<int> codigosTemplates);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ListarTemplateRelatorioContract> ListarTemplates(FiltrosListarTemplateRelatorioContract filtros);

        /// <summary>
        /// codigoUsuario is nullable, so a call may carry no user code at all.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ListarTemplateRelatorioContract> ListarTemplatesImpressao(string siglaFuncionalidade, string siglaAcao, int? codigoUsuario);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TemplateRelatorioContract ObterTemplate(int codigo);

        /// <summary>
        /// Unlike ListarTemplatesImpressao, this operation requires a user code because the
        /// parameter is a non-nullable int.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        TemplateRelatorioContract ObterTemplatePadrao(string siglaFuncionalidade, string siglaAcao, int usuarioLogadoOidUsuario);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void SalvarTemplate(SalvarTemplateRelatorioContract templateContract);
    }
}
