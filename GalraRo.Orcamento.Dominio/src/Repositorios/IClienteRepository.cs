/*
 * Declares customer data access: loading one customer, searching customers, and a set of
 * per-customer consultations. Searches and most consultations return PageMessage pages.
 * ConsultarLimiteCredito and ConsultarFichaFinanceira take the same
 * PesquisaClienteConsultasPadraoContract input but return a single entity, and the two list
 * methods return a plain IList.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Comum.Pesquisa.Cliente;
using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using System.Collections.Generic;
using System.Dynamic;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("ClienteRepository")]
    public interface IClienteRepository
    {
        #region Métodos Gerais

        Entidades.Clientes.Cliente ObterCliente(int codigoCliente);

        /// <summary>
        /// The first argument is dynamic, so member access on it is bound at run time. The optional
        /// cliente defaults to null, and the method returns a Cliente in either case.
        /// </summary>
        Entidades.Clientes.Cliente CarregarCliente(dynamic clienteDynamic, Entidades.Clientes.Cliente cliente = null);

        PageMessage<Entidades.Clientes.Cliente> PesquisarClientes(PesquisaClienteContract pesquisa);

        PageMessage<Entidades.Clientes.Documento> PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa);

        PageMessage<FichaCrediario> ConsultarFichaCrediario(PesquisaClienteConsultasPadraoContract pesquisa);

        PageMessage<Entidades.Clientes.Credito> ConsultarCreditos(PesquisaClienteConsultasPadraoContract pesquisa);

        PageMessage<Entidades.Clientes.OrcamentoAberto> ConsultarOrcamentosEmAberto(PesquisaOrcamentoAbertoContract pesquisa);

        PageMessage<Entidades.Clientes.Acompanhamento> ConsultarAcompanhamento(PesquisaClienteConsultasPadraoContract pesquisa);

        Entidades.Clientes.LimiteCredito ConsultarLimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa);

        Entidades.Clientes.FichaFinanceira ConsultarFichaFinanceira(PesquisaClienteConsultasPadraoContract pesquisa);

        /// <summary>
        /// Obter(int) has the same parameter list as ObterCliente(int); the overload that follows
        /// finds the customer from an Orcamento instead.
        /// </summary>
        Entidades.Clientes.Cliente Obter(int codigo);

        Entidades.Clientes.Cliente Obter(Entidades.Orcamento.Orcamento orcamento);

        IList<Segmento> ListarSegmentos();

        IList<FichaCrediario> ListarItensFichaCrediario(GalraRo.Comum.TipoPessoa tipoPessoa);

        #endregion
    }
}
