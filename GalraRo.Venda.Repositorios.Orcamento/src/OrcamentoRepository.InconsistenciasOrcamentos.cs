/*
 * Reads budgets through an InvokeContext opened on the current session and disposed by each using
 * block. ListarInconsistencias loads one budget by number and seller password, runs Validar,
 * fetches its inconsistencies, then calls LimparPropriedades and returns them grouped by type.
 * ListarOrcamentos runs a paged, filtered search and adds a grand total to the returned page.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Security;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public IList<TipoInconsistencia> ListarInconsistencias(int numeroOrcamento, string senhaVendedor, string filtroIconsistencias = "")
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), OrcamentoClasse))
            {
                // Buscar runs first in the same context, so Validar, ConsultarInconsistencias and
                // LimparPropriedades all follow it.
                context.CallWithoutUserMessages(i => i.Buscar(numeroOrcamento, senhaVendedor));

                bool valido = context.Call(i => i.Validar());

                var inconsistencias = context.Execute<List<Inconsistencia>>((o, c) => o.ConsultarInconsistencias(filtroIconsistencias));

                context.Call(i => i.LimparPropriedades());

                if (inconsistencias != null && inconsistencias.Any())
                {
                    // Groups by Tipo and orders by its integer value. For example, items of type
                    // 2, 1 and 2 give two groups, type 1 then type 2. Each group's Cor comes from
                    // its first item.
                    var retorno = inconsistencias
                        .GroupBy(i => i.Tipo)
                        .OrderBy(i => i.Key.ToInt32())
                        .Select(i => new TipoInconsistencia
                        {
                            Tipo = i.Key,
                            Cor = i.First().Cor,
                            Inconsistencias = i.ToList()
                        })
                        .ToList();

                    return retorno;
                }

                // Returns null, not an empty list, when the query gives null or no items, so
                // callers must check for null.
                return null;
            }
        }

        public PageMessage<OrcamentoLista> ListarOrcamentos(FiltrosPesquisarOrcamentoContract filtros)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), ConsultarOrcamentoListaClasse))
            {
                // The null-conditional chain yields null when no user or credential is present.
                // Then the logged-seller filter is not set.
                var codigoVendedor = UsuarioLogado.Current?.UserCredential?.GetData<string>("CodigoVendedor");

                var page = context.List<OrcamentoLista>(
                    (o, c) =>
                        {
                            // Each filter is assigned only when it is supplied, so a missing
                            // filter leaves that field of the query object untouched.
                            if (!string.IsNullOrEmpty(codigoVendedor))
                                o.cFiltroCodigoVendedorLogado = codigoVendedor;

                            if (filtros.NumeroPedido.HasValue)
                                o.nFiltroNumeroPedido = filtros.NumeroPedido.Value;

                            if (!string.IsNullOrEmpty(filtros.CodigoVendedor))
                                o.cFiltroCodigoVendedor = filtros.CodigoVendedor;

                            if (filtros.DataInicial.HasValue)
                                o.dFiltroDataInicial = filtros.DataInicial.Value;

                            if (filtros.DataFinal.HasValue)
                                o.dFiltroDataFinal = filtros.DataFinal.Value;

                            if (!string.IsNullOrEmpty(filtros.CodigoFilial))
                                o.cFiltroFilial = filtros.CodigoFilial;

                            if (filtros.CodigoCliente.HasValue)
                                o.nFiltroOIDCliente = filtros.CodigoCliente.Value;

                            if (!string.IsNullOrEmpty(filtros.Situacao))
                                o.cFiltroSituacaoPedido = filtros.Situacao;

                            return o.Pesquisar();
                        }, filtros.TamanhoPagina, filtros.NumeroPagina);

                // The total is read from the same context after the page is listed and is stored
                // on the page under the key ValorTotalOrcamentos.
                page.AddData<double>("ValorTotalOrcamentos", context.Read(i => i.ObterTotalOrcamentos()));
                return page;
            }
        }
    }
}
