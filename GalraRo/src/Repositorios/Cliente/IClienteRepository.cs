/*
 * Declares Cliente data access beyond the IRepositoryBase members: searches and queries built from
 * search contracts, plain lists such as e-mails, segments and credit-file items, lookups by code,
 * and bool checks on related vendors for a client.
 */
using GalraRo.Cliente.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Data;

namespace GalraRo.Repositorios.Cliente
{
    [ObjectMap("ClienteRepository")]
    public interface IClienteRepository : IRepositoryBase<GalraRo.Entidades.Cliente.Cliente>
    {
        /// <summary>
        /// The source arrives as a plain object, and the optional Cliente defaults to null, so a
        /// caller can pass an existing instance or leave it out.
        /// </summary>
        Entidades.Cliente.Cliente CarregarCliente(object clienteDynamic, Entidades.Cliente.Cliente cliente = null);

        PageMessage<Acompanhamento> ConsultarAcompanhamento(PesquisaClienteConsultasPadraoContract pesquisa);

        PageMessage<Credito> ConsultarCreditos(PesquisaClienteConsultasPadraoContract pesquisa);

        PageMessage<FichaCrediario> ConsultarFichaCrediario(PesquisaClienteConsultasPadraoContract pesquisa);

        /// <summary>
        /// FichaFinanceira and LimiteCredito come back as single objects, while the other Consultar
        /// and Pesquisar members return PageMessage pages.
        /// </summary>
        FichaFinanceira ConsultarFichaFinanceira(PesquisaClienteConsultasPadraoContract pesquisa);

        LimiteCredito ConsultarLimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa);

        IList<string> ListarEmails(int codigoCliente);

        /// <summary>
        /// Overloaded: one form filters by TipoPessoa alone, the other by client code as well.
        /// </summary>
        IList<FichaCrediario> ListarItensFichaCrediario(TipoPessoa tipoPessoa);

        IList<FichaCrediario> ListarItensFichaCrediario(int codigoCliente, TipoPessoa tipoPessoa);

        IList<Segmento> ListarSegmentos();

        Entidades.Cliente.Cliente Obter(int codigo);

        Entidades.Cliente.Cliente ObterCliente(int codigoCliente);

        PageMessage<Entidades.Cliente.Cliente> PesquisarClientes(PesquisaClienteContract pesquisa);

        PageMessage<Documento> PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa);

        /// <summary>
        /// PossuiVendedorRelacionado asks about any related vendor, while VendedorRelacionado
        /// checks one given vendor code.
        /// </summary>
        bool PossuiVendedorRelacionado(int codigoCliente);

        bool VendedorRelacionado(int codigoCliente, string codigoVendedor);

    }
}
