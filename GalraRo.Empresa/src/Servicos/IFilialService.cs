/*
 * Declares the WCF service contract for branches. It lists them, fetches one by integer oid or by
 * string code, and reads or saves a branch's configuration by code. Each operation declares
 * GenericFaultException as a fault it may send to callers. The two ObterFilial overloads need
 * distinct WCF operation names, so the code lookup is exposed as ObterFilialPorCodigo.
 */
using GalraRo.Core;
using GalraRo.Empresa.Contratos;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Empresa.Servicos
{
    [ServiceContract]
    [ObjectMap("FilialService")]
    public interface IFilialService
    {
        /// <summary>
        /// Listar as filiais
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Core.Services.Exceptions.GenericFaultException))]
        IList<FilialContract> ListarFiliais();

        /// <summary>
        /// Fetches the configuration for the branch with the given code: its colour, logo bytes,
        /// image extension and logo URL.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Core.Services.Exceptions.GenericFaultException))]
        ConfiguracaoFilialContract ObterConfiguracao(string codigoFilial);

        /// <summary>
        /// Obter a filial pelo o oid
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Core.Services.Exceptions.GenericFaultException))]
        FilialContract ObterFilial(int oidFilial);

        /// <summary>
        /// Obter a filial pelo o codigo da filial
        /// </summary>
        [OperationContract(Name = "ObterFilialPorCodigo")]
        [FaultContract(typeof(Core.Services.Exceptions.GenericFaultException))]
        FilialContract ObterFilial(string codigoFilial);

        /// <summary>
        /// Takes a whole configuration contract and returns a configuration contract to the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Core.Services.Exceptions.GenericFaultException))]
        ConfiguracaoFilialContract SalvarConfiguracao(ConfiguracaoFilialContract configuracaoFilial);

    }
}
