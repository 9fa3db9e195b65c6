/*
 * WCF contract for the quote module's client lookups: one client by code, a paged client search,
 * and several per-client consultations. Most consultations share
 * PesquisaClienteConsultasPadraoContract as their filter and return PageMessage pages; the credit
 * limit and financial file return a single contract. Every operation declares
 * GenericFaultException as its fault contract, so that fault reaches clients as a typed fault.
 */
using System.ServiceModel;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using GalraRo.Orcamento.Comum.Pesquisa.Cliente;
using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;

namespace GalraRo.Orcamento.Servicos.Spec
{
    /// <summary>
    /// Serviço de clientes do orçamento (GalraRo.Orcamento.Web ClienteController, RelatorioController; GalraRo.Orcamento.Dominio ClienteService).
    /// </summary>
    [ServiceContract]
    public interface IClienteService
    {
        /// <summary>
        /// The default false for criarInstanciaSeNaoExistir only applies to callers compiled
        /// against this interface; WCF does not carry parameter defaults in the contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        ClienteContract ObterCliente(int codigoCliente, bool criarInstanciaSeNaoExistir = false);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<ClienteContract> PesquisarClientes(PesquisaClienteContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<DocumentoContract> PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<FichaCrediarioContract> ConsultarFichaCrediario(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<CreditoContract> ConsultarCreditos(PesquisaClienteConsultasPadraoContract pesquisa);

        /// <summary>
        /// The only paged consultation here with its own filter type,
        /// PesquisaOrcamentoAbertoContract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<OrcamentoAbertoContract> ConsultarOrcamentosEmAberto(PesquisaOrcamentoAbertoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        PageMessage<AcompanhamentoContract> ConsultarAcompanhamento(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        LimiteCreditoContract ConsultarLimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa);

        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        FichaFinanceiraContract ConsultarFichaFinanceira(PesquisaClienteConsultasPadraoContract pesquisa);
    }
}
