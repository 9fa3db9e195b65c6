/*
 * WCF service contract for seller operations: password change, authentication, and seller listings
 * by branch, by name or by subordinate relationship. Each operation declares GenericFaultException
 * as its fault contract, and the interface carries the ObjectMap name VendedorService.
 */
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Vendedor.Contratos;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Vendedor.Servicos
{
    [ObjectMap("VendedorService")]
    [ServiceContract]
    public interface IVendedorService
    {
        /// <summary>
        /// Takes no seller identifier, only the current and new passwords.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void AlterarSenha(string senhaAtual, string novaSenha);

        /// <summary>
        /// Input and result share the VendedorContract type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        VendedorContract Autenticar(VendedorContract vendedor);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<VendedorContract> ListarPorFilial(string codigoFilial);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<VendedorContract> ListarSubordinadosVendedor(string codigoVendedor);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<VendedorContract> ListarSubordinadosVendedorPorFilial(string codigoVendedor, string codigoFilial);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<VendedorContract> ListarPorNome(string nome);

        /// <summary>
        /// Takes no parameter, unlike the other listing operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<VendedorContract> ListarVendedoresRelacionados();
    }
}
