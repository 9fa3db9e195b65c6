/*
 * Declares a WCF service contract, registered through ObjectMap under the name FranquiaService,
 * with three string-keyed operations: two return lists of data contracts and one returns a single
 * string.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Empresa.Franquia.Contratos;
using GalraRo.Produto.Contratos.Preco;

namespace GalraRo.Empresa.Franquia.Servicos
{
    [ObjectMap("FranquiaService")]
    [ServiceContract]
    public interface IFranquiaService
    {
        /// <summary>
        /// Each operation declares GenericFaultException as a fault, so WCF clients can catch it
        /// typed.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<CargaContract> ListarCargasValidas(string numeroCnpjFranquia);

        /// <summary>
        /// Needs both a product code and a CPF or CNPJ number, whereas ListarCargasValidas takes
        /// only a CNPJ.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<OfertaProdutoContract> ListarGruposOfertasValidas(string codigoProduto, string numeroCpfCnpjFranquia);

        /// <summary>
        /// Returns a plain string rather than a contract list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        string BuscarCodigoMensagem(string codigoNCM);
    }
}
