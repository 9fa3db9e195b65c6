using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Orcamento.Comum.Contratos;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de usuário do orçamento (GalraRo.Orcamento.Web UsuarioController; GalraRo.Orcamento.Dominio UsuarioService).
    /// </summary>
    [ServiceContract]
    public interface IUsuarioService
    {
        /// <summary>
        /// Faz o login do usuário no Fenix e devolve a credencial com a configuração da filial.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        AutenticacaoContract Autenticar(string usuario, string senha);

        /// <summary>
        /// Valor do parâmetro do Fenix pelo nome interno (um nome de Enums.Parametros).
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        string ObterParametro(string nomeInterno);
    }
}
