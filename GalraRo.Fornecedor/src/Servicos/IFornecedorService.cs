/*
 * WCF service contract for suppliers. It offers paged searches of suppliers and of their orders,
 * lookup of a supplier by integer code or by CPF/CNPJ number, and saving a supplier. It can also
 * update one address or one communication entry of a supplier identified by code. Every operation
 * declares GenericFaultException as its fault contract, so WCF clients receive failures as that
 * typed fault.
 */
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Fornecedor.Contratos;
using System.ServiceModel;
using GalraRo.Comum.Contratos;

namespace GalraRo.Fornecedor.Servicos
{
    [ObjectMap("FornecedorService")]
    [ServiceContract]
    public interface IFornecedorService
    {
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<PedidoFornecedorContract> ConsultarPedidoFornecedor(Contratos.PesquisaPedidoFornecedorContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<FornecedorContract> PesquisarFornecedor(Contratos.PesquisaFornecedorContract pesquisa);

        /// <summary>
        /// The lookup takes the same integer type as FornecedorContract.Codigo.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        FornecedorContract Obter(int codigo);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        FornecedorContract ObterPorCpfCnpj(string numeroCpfCnpj);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        int Salvar(FornecedorContract fornecedor);

        /// <summary>
        /// The supplier is named by its code, separate from the address, so a single entry is sent
        /// without the whole FornecedorContract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void AtualizarEndereco(int codigoFornecedor, EnderecoPessoaContract endereco);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        void AtualizarComunicacao(int codigoFornecedor, ComunicacaoContract comunicacao);
    }
}
