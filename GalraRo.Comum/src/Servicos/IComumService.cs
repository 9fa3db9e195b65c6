/*
 * Declares a WCF service contract for shared lookup operations: sending email, listing
 * neighbourhoods, cities of a state, states, address classifications, units of measure and
 * reasons, and reading an address by postal code, an item by code, parameter values and a version
 * string. Each operation declares GenericFaultException as its typed fault, and no operation
 * requires another to be called first.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;

namespace GalraRo.Comum.Servicos
{
    [ObjectMap("ComumService")]
    [ServiceContract]
    public interface IComumService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void EnviarEmail(EnviarEmailContract email);

        /// <summary>
        /// The null default for bairro is filled in by the C# compiler at each call site, so it
        /// only applies to callers compiled against this interface; the message sent to the service
        /// carries whatever value the caller passed.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<BairroContract> ListarBairrosPreCadastrados(string bairro = null);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<CidadeContract> ListarCidades(int codigoEstado);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ClassificacaoEnderecoContract> ListarClassificacoesEndereco();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<EstadoContract> ListarEstados();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<UnidadeMedidaContract> ListarUnidadesMedida();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        EnderecoContract ObterEnderecoPorCep(string cep);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ItemContract ObterItemPorCodigoItem(string codigoItem);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        string ObterParametro(string nomeInterno);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ParametroContract> ObterParametros(IList<string> nomes);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        string ObterVersaoDLL();

        /// <summary>
        /// caseSensitive defaults to false in the same way, only for callers compiled against this
        /// interface.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        bool ParametroIgual(string nomeInterno, string valor, bool caseSensitive = false);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<MotivoContract> ListarMotivos();

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<MotivoContract> ListarMotivosPorNome(string nome);
    }
}
