/*
 * Runs client searches and checks how clients relate to sellers. A client search loads one client
 * by code when a code is given, and otherwise sends the filters to the Fenix integration. A second
 * Fenix query lists a client's open receivables one page at a time and labels each document. Both
 * Fenix paths open an InvokeContext over the current FenixSession, set fields on the remote object
 * and return a PageMessage built by context.List. Two NHibernate QueryOver checks join clients to
 * their related sellers and count the matching rows.
 */
namespace GalraRo.Cliente.Repositorios
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Core;
    using Core.Exceptions;
    using Entidades.Cliente;
    using Entidades.Vendedor;
    using Integracao.Fenix;
    using GalraRo.Data.Pagging;
    using GalraRo.Repositorios.Cliente;
    using Cliente.Contratos;
    using NHibernate.Criterion;
    using NHibernate.Linq;
    using NHibernate.SqlCommand;

    using Spring.Data.NHibernate;
    public partial class ClienteRepository : RepositoryBase<Cliente>, IClienteRepository
    {
        public PageMessage<Cliente> PesquisarClientes(PesquisaClienteContract pesquisa)
        {
            PageMessage<Cliente> result;

            // When a code is given, every other filter is ignored and the code goes through
            // ToInt32 to load one client. The result is wrapped as a single page with PageSize 20
            // and page 1, whatever paging the caller asked for.
            if (!string.IsNullOrEmpty(pesquisa.Codigo))
            {
                var lista = new List<Cliente>();

                lista.Add(this.ObterCliente(pesquisa.Codigo.ToInt32()));

                result = new PageMessage<Cliente>()
                         {
                             RowsCount = lista.Count,
                             PageSize = 20,
                             ActualPage = 1,
                             Entities = lista
                         };
            }
            else
            {
                using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarClientesClasse))
                {
                    result = context.List<Cliente>((c, fenixContext) =>
                    {
                        // All six filters are first cleared to null, so only the filters filled in
                        // this search reach the remote object. Empty strings stay null instead of
                        // being sent.
                        c.cFiltroCidadeCliente = null;

                        c.cFiltroCnpjCpfCliente = null;

                        c.cFiltroInscrEstadualCliente = null;

                        c.cFiltroNomeCliente = null;

                        c.cFiltroApelidoCliente = null;

                        c.cFiltroUFCliente = null;

                        // Verifica se o filtro de cidade esta preenchido.
                        if (!string.IsNullOrEmpty(pesquisa.Cidade))
                        {
                            c.cFiltroCidadeCliente = pesquisa.Cidade;
                        }

                        // Verifica se o filtro de cpfcnpj esta preenchido.
                        if (!string.IsNullOrEmpty(pesquisa.CpfCnpj))
                        {
                            // Dots, hyphens and slashes are removed so that a formatted CPF or
                            // CNPJ reaches the filter as plain characters. For example,
                            // "12.345.678/0001-90" becomes "12345678000190".
                            c.cFiltroCnpjCpfCliente = pesquisa.CpfCnpj.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty);
                        }

                        // Verifica se o filtro de incricao estadual esta preenchido.
                        if (!string.IsNullOrEmpty(pesquisa.InscricaoEstadual))
                        {
                            c.cFiltroInscrEstadualCliente = pesquisa.InscricaoEstadual;
                        }

                        // Verifica se o filtro de nome esta preenchido.
                        if (!string.IsNullOrEmpty(pesquisa.Nome))
                        {
                            c.cFiltroNomeCliente = pesquisa.Nome;
                        }

                        // Verifica se o filtro de apelido esta preenchido.
                        if (!string.IsNullOrEmpty(pesquisa.Apelido))
                        {
                            c.cFiltroApelidoCliente = pesquisa.Apelido;
                        }

                        // Verifica se o filtro de uf esta preenchido.
                        if (!string.IsNullOrEmpty(pesquisa.Uf))
                        {
                            c.cFiltroUFCliente = pesquisa.Uf;
                        }

                        // The result of Pesquisar is cast to string and handed to context.List,
                        // which uses it with the requested page size and page number to build the
                        // PageMessage.
                        return (string)c.Pesquisar();
                    }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
                }
            }
            return result;
        }

        /// <summary>
        /// Consultar Documentos
        /// </summary>
        /// <param name="pesquisa">Id do cliente e os dados de paginação</param>
        /// <returns>Lista de Documentos paginada</returns>
        public PageMessage<Documento> PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            // The client id and the query type are set on the remote object by two separate Call
            // invocations. Both must run before ConsultarContaReceberEmAberto is invoked through
            // context.List.
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarDocumentosClasse, false))
            {
                // Define o codigo do cliente.
                context.Call(c =>
                {
                    return c.nIDCliente = (int)pesquisa.CodigoCliente;
                }, true, false);

                // Define o tipo de consulta.
                context.Call(c =>
                {
                    return c.cTipoConsulta = (string)pesquisa.TipoConsulta;
                }, true, false);

                // Consulta os documentos
                var result = context.List<Documento>((c, fenixContext) => (string)c.ConsultarContaReceberEmAberto(), pesquisa.TamanhoPagina, pesquisa.NumeroPagina);

                // A null or empty page raises RegisterNotFoundException rather than returning an
                // empty list. Callers must therefore handle the exception for clients with no open
                // documents.
                if (result == null || !result.HasEntities)
                {
                    throw new RegisterNotFoundException();
                }

                foreach (var item in result.Entities)
                {
                    // The order of the checks matters. A document with a protest registry is
                    // EmProtesto even when it is overdue. Otherwise an Atraso above zero gives
                    // TituloVencido, and zero or a negative value gives ApenasAberto. For example,
                    // an empty CartorioProtesto with Atraso 3 gives TituloVencido.
                    if (!string.IsNullOrEmpty(item.CartorioProtesto))
                    {
                        item.TipoDocumento = (int)GalraRo.Comum.TipoDocumentoAberto.EmProtesto;
                    }
                    else if (item.Atraso > 0)
                    {
                        item.TipoDocumento = (int)GalraRo.Comum.TipoDocumentoAberto.TituloVencido;
                    }
                    else
                    {
                        item.TipoDocumento = (int)GalraRo.Comum.TipoDocumentoAberto.ApenasAberto;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Verifica se o cliente possui vendedores relacionados
        /// </summary>
        /// <param name="codigoCliente">Código do cliente</param>
        /// <returns>Indicador de existência</returns>
        public bool PossuiVendedorRelacionado(Int32 codigoCliente)
        {
            // Cria os alias
            Cliente clienteAlias = null;
            // These aliases stay null. They only name the joined entities inside the QueryOver
            // expressions.
            Vendedor vendedorAlias = null;

            // This is an inner join over VendedoresRelacionados, filtered to the given client,
            // that counts the rows whose seller person code is above 7. A related seller whose
            // Pessoa.Codigo is 7 or lower does not make this return true.
            return this.Session.QueryOver<Cliente>(() => clienteAlias)
                               .JoinAlias(() => clienteAlias.VendedoresRelacionados, () => vendedorAlias)
                               .Where(() => clienteAlias.Codigo == codigoCliente)
                               .Where(() => vendedorAlias.Pessoa.Codigo > 7)
                               .RowCount() > 0;
        }

        /// <summary>
        /// Verifica se o vendedor esta relacionado com um cliente
        /// </summary>
        /// <param name="codigoCliente">Código do cliente</param>
        /// <param name="codigoVendedor">Código do vendedor</param>
        /// <returns>Indicador de existência</returns>
        public bool VendedorRelacionado(Int32 codigoCliente, String codigoVendedor)
        {
            // Cria os alias
            Cliente clienteAlias = null;
            Vendedor vendedorAlias = null;

            // This counts the join rows where the related seller's code equals codigoVendedor. Any
            // count above zero means the seller is related to the client.
            int contador = this.Session.QueryOver<Cliente>(() => clienteAlias)
                                       .JoinAlias(() => clienteAlias.VendedoresRelacionados, () => vendedorAlias)
                                       .Where(() => clienteAlias.Codigo == codigoCliente)
                                       .Where(() => vendedorAlias.Codigo == codigoVendedor)
                                       .Select(Projections.Count(() => vendedorAlias.Codigo))
                                       .SingleOrDefault<int>();

            return (contador > 0);
        }
    }
}
