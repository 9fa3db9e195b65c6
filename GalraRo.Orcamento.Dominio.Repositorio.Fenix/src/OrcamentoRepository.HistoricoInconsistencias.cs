/*
 * Adds three query methods to the repository. Each one opens an InvokeContext, lets a lambda set
 * fields on the context's object `o` and call one of its query methods, then disposes the context
 * when the block ends. The history and quote-list queries go through context.List, which takes the
 * page size and page number from the request. The inconsistency query goes through Execute. The
 * quote list also reads a grand total from the same context after the page query and stores it on
 * the returned page.
 */
using GalraRo.Integracao.Fenix;
using System.Collections.Generic;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Data.Pagging;
using System;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Security;
using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {

        /// <summary>
        /// Filial, seller password and order number are copied from the request without any checks,
        /// so null or empty values are passed through as they are.
        /// </summary>
        public PageMessage<HistoricoOrcamento> ListarHistoricoOrcamento(PesquisaHistoricoOrcamentoContract pesquisa)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarHistoricoOrcamentoClasse))
            {
                return context.List<HistoricoOrcamento>((o, c) =>
                {
                    o.cFiltroFilialPedido = pesquisa.CodigoFilial;
                    o.cSenhaVendedor = pesquisa.SenhaVendedor;
                    o.nNumeroPedido = pesquisa.NumeroPedido;

                    return o.Consultar();
                },
              pesquisa.TamanhoPagina, pesquisa.NumeroPagina);
            }
        }

        /// <summary>
        /// The context is built from the quote and `true`, not from a session and class. The action
        /// returns the string from ConsultarInconsistencias, and
        /// Execute&lt;List&lt;Inconsistencia&gt;&gt; produces the typed list from it.
        /// </summary>
        public IList<Inconsistencia> ListarInconsistencias(Entidades.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento, true))
            {
                Func<dynamic, FenixContext, string> action = (o, c) =>
                {
                    return o.ConsultarInconsistencias();
                };

                return context.Execute<List<Inconsistencia>>(action);
            }
        }

        public PageMessage<OrcamentoLista> ListarOrcamentos(FiltrosPesquisarOrcamentoContract filtros)
        {
            using (InvokeContext context = new InvokeContext(FenixSession.GetCurrent(), ConsultarOrcamentoListaClasse))
            {
                // This value is read once, before the lambda runs. The null-conditional chain
                // yields null when there is no logged-in user or credential, and in that case the
                // seller filter below is skipped.
                string codigoVendedorLogado = UsuarioLogado.Current?.UserCredential?.GetData<string>("CodigoVendedor");

                var page = context.List<OrcamentoLista>((o, c) =>
                {
                    // Each filter is set only when it has a value. For example, if NumeroPedido is
                    // null and Situacao is "", neither nFiltroNumeroPedido nor
                    // cFiltroSituacaoPedido is assigned. The logged-in seller filter and
                    // CodigoVendedor can both be set at once.
                    if (!string.IsNullOrEmpty(codigoVendedorLogado))
                    {
                        o.cFiltroCodigoVendedorLogado = codigoVendedorLogado;
                    }
                    if (filtros.NumeroPedido.HasValue)
                    {
                        o.nFiltroNumeroPedido = filtros.NumeroPedido.Value;
                    }
                    if (!string.IsNullOrEmpty(filtros.CodigoVendedor))
                    {
                        o.cFiltroCodigoVendedor = filtros.CodigoVendedor;
                    }
                    if (filtros.DataInicial.HasValue)
                    {
                        o.dFiltroDataInicial = filtros.DataInicial.Value;
                    }
                    if (filtros.DataFinal.HasValue)
                    {
                        o.dFiltroDataFinal = filtros.DataFinal.Value;
                    }
                    if (!string.IsNullOrEmpty(filtros.CodigoFilial))
                    {
                        o.cFiltroFilial = filtros.CodigoFilial;
                    }
                    if (filtros.CodigoCliente.HasValue)
                    {
                        o.nFiltroOIDCliente = filtros.CodigoCliente.Value;
                    }
                    if (!string.IsNullOrEmpty(filtros.Situacao))
                    {
                        o.cFiltroSituacaoPedido = filtros.Situacao;
                    }

                    return o.Pesquisar();
                }, filtros.TamanhoPagina, filtros.NumeroPagina);

                // This runs after the page query, inside the same context. ObterTotalOrcamentos is
                // read and attached to the page as a double under "ValorTotalOrcamentos".
                page.AddData<double>("ValorTotalOrcamentos", context.Read((i) =>
                {
                    return i.ObterTotalOrcamentos();
                }));

                return page;
            }
        }

        
    }
}
