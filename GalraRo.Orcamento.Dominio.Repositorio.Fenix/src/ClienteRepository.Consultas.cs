/*
 * Runs client queries against Fenix. Each method opens an InvokeContext on the current
 * FenixSession for one Fenix class, sets fields on the dynamic object the lambda receives, and
 * calls a query method. It passes that result to List to get a page of entities. A search by
 * client code skips Fenix and wraps ObterCliente in a hand-built page. Open documents are
 * classified after they are fetched. The financial summary and the credit limit share one Fenix
 * class and read only the first row.
 */
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Pesquisa.Cliente;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    /// <summary> 
    /// Cliente Repository
    /// </summary>
    public partial class ClienteRepository : RepositoryBase, IClienteRepository
    {
        /// <summary>
        /// Pesquisa clientes de acordo com os filtros informados.
        /// </summary>
        public PageMessage<Entidades.Clientes.Cliente> PesquisarClientes(PesquisaClienteContract pesquisa)
        {
            // A non-empty Codigo overrides every other filter, and the client is fetched directly.
            // Codigo must convert through ToInt32. For example, "123" gives a page with RowsCount
            // 1 and ActualPage 1.
            if (!String.IsNullOrEmpty(pesquisa.Codigo))
            {
                var ls = new List<Entidades.Clientes.Cliente>();
                // The ObterCliente result is added without a check, so the page always reports
                // exactly one row.
                ls.Add(ObterCliente(pesquisa.Codigo.ToInt32()));

                var page = new PageMessage<Entidades.Clientes.Cliente>();
                page.RowsCount = ls.Count;
                // PageSize is fixed at 20 here and does not use pesquisa.TamanhoPagina.
                page.PageSize = 20;
                page.ActualPage = 1;
                page.Entities = ls;

                return page;
            }

            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarClientesClasse))
            {
                return context.List<Entidades.Clientes.Cliente>(delegate(dynamic o, FenixContext c)
                {
                    // All six filters are set to null first, so only the non-empty contract fields
                    // below reach Fenix.
                    o.cFiltroCidadeCliente = null;
                    o.cFiltroCnpjCpfCliente = null;
                    o.cFiltroInscrEstadualCliente = null;
                    o.cFiltroNomeCliente = null;
                    o.cFiltroApelidoCliente = null;
                    o.cFiltroUFCliente = null;

                    if (!String.IsNullOrEmpty(pesquisa.Cidade))
                        o.cFiltroCidadeCliente = pesquisa.Cidade;

                    if (!String.IsNullOrEmpty(pesquisa.CpfCnpj))
                        o.cFiltroCnpjCpfCliente = pesquisa.CpfCnpj.Replace(".", String.Empty).Replace("-", String.Empty).Replace("/", String.Empty);

                    if (!String.IsNullOrEmpty(pesquisa.InscricaoEstadual))
                        o.cFiltroInscrEstadualCliente = pesquisa.InscricaoEstadual;

                    if (!String.IsNullOrEmpty(pesquisa.Nome))
                        o.cFiltroNomeCliente = pesquisa.Nome;

                    if (!String.IsNullOrEmpty(pesquisa.Apelido))
                        o.cFiltroApelidoCliente = pesquisa.Apelido;

                    if (!String.IsNullOrEmpty(pesquisa.Uf))
                        o.cFiltroUFCliente = pesquisa.Uf;

                    // List receives the Pesquisar(0) result together with the requested page size
                    // and page number.
                    return o.Pesquisar(0);

                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }

        /// <summary>
        /// Pesquisa documentos do cliente (ContaAReceber)
        /// </summary>
        public PageMessage<Documento> PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarDocumentosClasse, false))
            {
                // The client id and the query type are set in separate Call invocations before
                // List. ConsultarContaReceberEmAberto then runs on the object that already holds
                // both values.
                context.Call(delegate(dynamic o) {
                    return o.nIDCliente = pesquisa.CodigoCliente;
                }, true, false, null);

                context.Call(delegate(dynamic o) {
                    return o.cTipoConsulta = pesquisa.TipoConsulta;
                }, true, false, null);

                PageMessage<Documento> page = context.List<Documento>(delegate(dynamic o, FenixContext c)
                {
                    return o.ConsultarContaReceberEmAberto(0);
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);

                // An empty or missing result is treated as an error. It throws
                // DomainLayerException ("Nenhum registro encontrado.") instead of returning an
                // empty page.
                if (page == null || !page.HasEntities)
                    throw new DomainLayerException("Nenhum registro encontrado.");

                foreach (var documento in page.Entities)
                {
                    // Overdue days take precedence over protest. A document with Atraso 5 and a
                    // CartorioProtesto set becomes TituloVencido. Atraso 0 with a CartorioProtesto
                    // becomes EmProtesto. Atraso 0 without one becomes ApenasAberto.
                    if (documento.Atraso > 0)
                        documento.TipoDocumento = (int)GalraRo.Orcamento.Comum.Enum.TipoDocumentoAberto.TituloVencido;
                    else if (!String.IsNullOrEmpty(documento.CartorioProtesto))
                        documento.TipoDocumento = (int)GalraRo.Orcamento.Comum.Enum.TipoDocumentoAberto.EmProtesto;
                    else 
                        documento.TipoDocumento = (int)GalraRo.Orcamento.Comum.Enum.TipoDocumentoAberto.ApenasAberto;
                }

                return page;
            }
        }

        public PageMessage<FichaCrediario> ConsultarFichaCrediario(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarFichaCreditoClasse, false))
            {
                return context.List<FichaCrediario>(delegate(dynamic o, FenixContext c)
                {
                    // Consultar is called only after the person type and the client id are both
                    // set.
                    o.cTipoPessoa = pesquisa.TipoPessoa;
                    o.nOidCliente = pesquisa.CodigoCliente;
                    return o.Consultar(0);
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }

        public PageMessage<Credito> ConsultarCreditos(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            // This query and ConsultarAcompanhamento use the two-argument constructor and the
            // three-argument List. Their lambdas call Consultar with no argument and cast its
            // result to string.
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), ConsultarCreditosClasse))
            {
                return inv.List<Credito>((o, c) =>
                {
                    o.nOidCliente = pesquisa.CodigoCliente;
                    return (string)o.Consultar();
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
            }
        }

        public PageMessage<Acompanhamento> ConsultarAcompanhamento(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), ConsultarAcompanhamentoClasse))
            {
                return inv.List<Acompanhamento>((o, c) =>
                {
                    // The client code goes into nIdConsultar here, not into nOidCliente as in
                    // ConsultarCreditos.
                    o.nIdConsultar = pesquisa.CodigoCliente;
                    return (string)o.Consultar();
                }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
            }
        }

        /// <summary>
        /// Resumo financeiro do cliente, numa página de uma linha; null quando o Fenix não devolve nenhum.
        /// </summary>
        public FichaFinanceira ConsultarFichaFinanceira(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), ConsultarFichaFinanceiraClasse))
            {
                // The query asks for a page of size 1, page number 0. FirstOrDefault returns null
                // when the page, its entities or its rows are missing.
                var pm = inv.List<FichaFinanceira>((o, c) =>
                {
                    o.nIDCliente = pesquisa.CodigoCliente;
                    return (string)o.ConsultarFichaResumida();
                }, 1, 0);

                return pm?.Entities?.FirstOrDefault();
            }
        }

        /// <summary>
        /// Mesma classe do Fenix da ficha financeira, com a data de referência.
        /// </summary>
        public LimiteCredito ConsultarLimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), ConsultarFichaFinanceiraClasse))
            {
                // This uses the same setup as ConsultarFichaFinanceira, adds dDataReferencia, and
                // calls ObterLimiteCredito. It returns null under the same conditions.
                var pm = inv.List<LimiteCredito>((o, c) =>
                {
                    o.nIDCliente = pesquisa.CodigoCliente;
                    o.dDataReferencia = pesquisa.DataReferencia;
                    return (string)o.ObterLimiteCredito();
                }, 1, 0);

                return pm?.Entities?.FirstOrDefault();
            }
        }

        /// <summary>
        /// Itens da ficha de crediário do tipo de pessoa ("F" ou "J", como Cliente.TipoPessoa), pela classe
        /// de ficha de crédito do Fenix sem cliente (GalraRo.Cliente.Repositorios lê os mesmos itens do banco).
        /// </summary>
        public IList<FichaCrediario> ListarItensFichaCrediario(GalraRo.Comum.TipoPessoa tipoPessoa)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarFichaCreditoClasse, false))
            {
                // No client id is set and List gets no paging arguments. If the page or its
                // entities are null, the method returns null. Otherwise it returns a copied list.
                return context.List<FichaCrediario>(delegate(dynamic o, FenixContext c)
                {
                    // Any TipoPessoa other than Fisica is sent as "J".
                    o.cTipoPessoa = tipoPessoa == GalraRo.Comum.TipoPessoa.Fisica ? "F" : "J";
                    return o.Consultar(0);
                }, false)?.Entities?.ToList();
            }
        }
    }
}
