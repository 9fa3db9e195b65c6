/*
 * WCF contract for client data. Every operation is an OperationContract that declares
 * GenericFaultException as its fault type. The Consultar operations and PesquisarDocumentos share
 * PesquisaClienteConsultasPadraoContract as their query. Lists come back as PageMessage pages,
 * except ListarFichaCrediario, ListarSegmentos and ListarCategorias, which return plain lists.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GalraRo.Cliente.Contratos;
using GalraRo.Cliente.Contratos.Atendimento;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;

namespace GalraRo.Cliente.Servicos
{
    [ObjectMap("ClienteService")]
    [ServiceContract]
    public interface IClienteService
    {
        [OperationContract, FaultContract(typeof (GenericFaultException))]
        PageMessage<AcompanhamentoContract> ConsultarAcompanhamento(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        PageMessage<CreditoContract> ConsultarCreditos(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        FichaFinanceiraContract ConsultarFichaFinanceira(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        LimiteCreditoContract ConsultarLimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        ClienteContract CriarCliente();

        /// <summary>
        /// Returns purchased items as ItemPedidoContract pages, filtered by client, products and
        /// dates.
        /// </summary>
        [OperationContract, FaultContract(typeof (GenericFaultException))]
        PageMessage<ItemPedidoContract> ListarCompras(ListarComprasContract filtros);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        IList<FichaCrediarioContract> ListarFichaCrediario(int codigoCliente);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        PageMessage<HistoricoLimiteCreditoContract> ListarHistoricoLimiteCredito(ListarHistoricoLimiteCreditoContract filtros);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        IList<SegmentoContract> ListarSegmentos();

        /// <summary>
        /// Same item type as ListarCompras, but filtered only by client code.
        /// </summary>
        [OperationContract, FaultContract(typeof (GenericFaultException))]
        PageMessage<ItemPedidoContract> ListarUltimasCompras(ListarUltimasComprasContract listarUltimasCompras);

        /// <summary>
        /// Takes the CPF or CNPJ as a string and answers with a single flag.
        /// </summary>
        [OperationContract, FaultContract(typeof(GenericFaultException))]
        bool ObrigatorioInformarEmail(string numeroCpfCnpj);

        /// <summary>
        /// The optional flag defaults to false for C# callers of this interface.
        /// </summary>
        [OperationContract, FaultContract(typeof (GenericFaultException))]
        ClienteContract ObterCliente(int codigoCliente, bool criarInstanciaSeNaoExistir = false);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        PageMessage<ClienteContract> PesquisarClientes(PesquisaClienteContract pesquisa);

        [OperationContract, FaultContract(typeof (GenericFaultException))]
        PesquisarDocumentosAbertoContract PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa);

        /// <summary>
        /// Returns a ClienteContract rather than nothing, so callers get a record back from the
        /// save.
        /// </summary>
        [OperationContract, FaultContract(typeof (GenericFaultException))]
        ClienteContract Salvar(ClienteContract clienteContract);

        [OperationContract, FaultContract(typeof(GenericFaultException))]
        IList<CategoriaContract> ListarCategorias();
    }
}
