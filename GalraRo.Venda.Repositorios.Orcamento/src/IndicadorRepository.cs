/*
 * Reads indicators through a Fenix InvokeContext in two ways: a paged, name-filtered list for a
 * given budget, or a single indicator found by code in the full list under the current session.
 * Each method opens its own context in a using block, so the context is disposed as soon as the
 * result is returned.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Cliente;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public class IndicadorRepository : RepositoryBase, IIndicadorRepository
    {
        #region Constantes

        /// <summary>
        /// Class name passed to InvokeContext in Obter, which takes no budget to open the context
        /// on.
        /// </summary>
        private const string IndicadorClasse = "OrcamentoVenda";

        #endregion

        #region Implementação dos Métodos

        public PageMessage<Indicador> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento,
                                             FiltrosIndicadorContract filtros)
        {
            using (var invoke = new InvokeContext(orcamento, true))
            {
                // The filter flag is negated before it reaches ObterLista, so
                // SomenteIndicadoresRelacionadosPesquisa = true passes false as the first
                // argument.
                return invoke.List<Indicador>((o, c) => 
                                                  o.ObterLista(!filtros.SomenteIndicadoresRelacionadosPesquisa, filtros.Nome),
                                              i => i.oIndicador, 
                                              filtros.TamanhoPagina, 
                                              filtros.NumeroPagina, 
                                              true);
            }
        }

        public Indicador Obter(int codigoIndicador)
        {
            using (var invoke = new InvokeContext(FenixSession.GetCurrent(true), IndicadorClasse, false))
            {
                PageMessage<Indicador> list = invoke.List<Indicador>((o, c) => 
                                                  o.oIndicador.ObterLista(true, null),
                                              0,
                                              0,
                                              true);
                // The match by codigoIndicador is done in memory over the whole returned list.
                // Null comes back when the page or its entities are null or empty, or when no
                // entry matches.
                return list != null && list.Entities != null && list.Entities.Any()
                           ? list.Entities.FirstOrDefault(e => e.Codigo == codigoIndicador)
                           : null;
            }
        }

        #endregion
    }
}
