/*
 * Client operations exposed as a service, each delegating to static members of the Cliente entity
 * (its Rules and Repository), Segmento or Orcamento, then mapping the entity result to a contract
 * with Transform or TransformList. The class keeps no instance state, so methods can be called in
 * any order. Query methods pass a null repository result straight back as null instead of mapping
 * it. Salvar is the only write path: it loads or creates the entity, lets the entity persist
 * itself from the contract, then reloads it before mapping.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using GalraRo.Orcamento.Comum.Pesquisa.Cliente;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Servicos.Spec;

namespace GalraRo.Orcamento.Dominio.Servicos
{
    [Serializable]
    public class ClienteService : IClienteService
    {
        public RegrasClienteContract ObterRegrasCadastroCliente
            (string parametroEmail, string parametroTelefone)
        {
            // Registration rules come from the entity's static Rules, with the email and phone
            // parameters passed through unchanged.
            return Entidades.Clientes.Cliente.Rules.ObterRegrasCadastroCliente
                (parametroEmail, parametroTelefone);
        }

        public ClienteContract ObterCliente(int codigoCliente, bool criarInstanciaSeNaoExistir = false)
        {
            // A missing code does not yield null: a new empty Cliente is mapped instead, so
            // callers always receive a contract.
            var cliente = Entidades.Clientes.Cliente.Repository.ObterCliente(codigoCliente) ?? new Entidades.Clientes.Cliente();

            return cliente.Transform<ClienteContract>();
        }

        public ClienteContract CriarCliente()
        {
            // Builds the contract from a fresh, unsaved entity without touching the repository.
            return new Entidades.Clientes.Cliente().Transform<ClienteContract>();
        }

        public PageMessage<ClienteContract> PesquisarClientes(PesquisaClienteContract pesquisa)
        {
            var pageMessage = Entidades.Clientes.Cliente.Repository.PesquisarClientes(pesquisa);
            // A null page is returned as null rather than mapped, so callers must check for it;
            // the other page queries below follow the same rule.
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<ClienteContract>>();
        }

        public PageMessage<DocumentoContract>
            PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var pageMessage = Entidades.Clientes.Cliente.Repository.PesquisarDocumentos(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<DocumentoContract>>();
        }

        public PageMessage<FichaCrediarioContract> ConsultarFichaCrediario
            (PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var pageMessage = Entidades.Clientes.Cliente.Repository.ConsultarFichaCrediario(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<FichaCrediarioContract>>();
        }

        public PageMessage<CreditoContract> ConsultarCreditos
            (PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var pageMessage = Entidades.Clientes.Cliente.Repository.ConsultarCreditos(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<CreditoContract>>();
        }

        public PageMessage<OrcamentoAbertoContract> ConsultarOrcamentosEmAberto
            (Comum.Pesquisa.Orcamento.PesquisaOrcamentoAbertoContract pesquisa)
        {
            var pageMessage = Entidades.Clientes.Cliente.Repository.ConsultarOrcamentosEmAberto(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<OrcamentoAbertoContract>>();
        }

        public PageMessage<AcompanhamentoContract> ConsultarAcompanhamento
            (PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var pageMessage = Entidades.Clientes.Cliente.Repository.ConsultarAcompanhamento(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<AcompanhamentoContract>>();
        }

        public LimiteCreditoContract ConsultarLimiteCredito
            (PesquisaClienteConsultasPadraoContract pesquisa)
        {
            // Single-result queries such as this one and ConsultarFichaFinanceira also return null
            // when the repository finds nothing.
            var response = Entidades.Clientes.Cliente.Repository.ConsultarLimiteCredito(pesquisa);
            if (response == null)
                return null;

            return response.Transform<LimiteCreditoContract>();
        }

        public FichaFinanceiraContract ConsultarFichaFinanceira
            (PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var response = Entidades.Clientes.Cliente.Repository.ConsultarFichaFinanceira(pesquisa);
            if (response == null)
                return null;

            return response.Transform<FichaFinanceiraContract>();
        }

        public ClienteContract Salvar(ClienteContract clienteContract)
        {
            // Looking up by the contract's Codigo and falling back to a new entity lets one method
            // cover both inserting and updating.
            var cliente = Entidades.Clientes.Cliente.Repository.ObterCliente(clienteContract.Codigo) ?? new Entidades.Clientes.Cliente();
            cliente.Salvar(clienteContract);
            // Reloading by the entity's Codigo after Salvar makes the returned contract reflect
            // what the repository holds, not the in-memory entity.
            cliente = Entidades.Clientes.Cliente.Repository .ObterCliente(cliente.Codigo);
            return cliente.Transform<ClienteContract>();
        }

        public IList<SegmentoContract> ListarSegmentos()
        {
            var segmentos = Segmento.Repository.ListarSegmentos();
            if (segmentos == null)
                return null;

            return segmentos.TransformList<SegmentoContract>();
        }

        public IList<FichaCrediarioContract> ListarFichaCrediario(string cpfCnpj)
        {
            // ToTipoPessoa yields a nullable value; when the document can't be classified, null is
            // returned without querying.
            var tipoPessoa = cpfCnpj.ToTipoPessoa() ;
            if (tipoPessoa == null)
                return null;
            // Only the person type reaches the repository, so two documents of the same type get
            // the same item list.
            var itens = Entidades.Clientes.Cliente.Repository.ListarItensFichaCrediario(tipoPessoa.Value);

            if (itens == null)
                return null;

            return itens.TransformList<FichaCrediarioContract>();
        }

        public ClienteContract ObterClienteOrcamento(string identificadorOrcamento)
        {
            // The client is read from the budget found by its identifier; a budget without a
            // client gives null.
            var cliente = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).Cliente;
            if (cliente == null)
                return null;

            return cliente.Transform<ClienteContract>();
        }
    }
}
