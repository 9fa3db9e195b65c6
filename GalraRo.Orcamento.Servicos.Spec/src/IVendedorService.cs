using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Orcamento.Comum.Contratos;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de vendedor do orçamento (049 VendedorController; 045 VendedorService).
    /// </summary>
    [ServiceContract]
    public interface IVendedorService
    {
        /// <summary>
        /// Login do vendedor pela senha; devolve o vendedor com a sua filial.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        VendedorContract Autenticar(VendedorContract vendedor);
    }
}
