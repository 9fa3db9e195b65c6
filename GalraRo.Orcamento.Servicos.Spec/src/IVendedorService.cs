using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Orcamento.Comum.Contratos;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de vendedor do orçamento (GalraRo.Orcamento.Web VendedorController; GalraRo.Orcamento.Dominio VendedorService).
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
