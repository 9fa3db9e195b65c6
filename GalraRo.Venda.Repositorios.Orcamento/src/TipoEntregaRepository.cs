/*
 * Reads delivery types from the Fenix integration under the current session, caches the whole
 * list, and answers single-code lookups by filtering that list, with each lookup's result cached
 * separately under its code.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Repositorios.Venda.Orcamento;
using Spring.Caching;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public class TipoEntregaRepository : RepositoryBase, ITipoEntregaRepository
    {
        private const string TipoEntregaClasse = "TIPODEENTREGA";

        /// <summary>
        /// Spring caches the result under one fixed key, so calls after the first get the same list
        /// back until that cache entry is cleared.
        /// </summary>
        [CacheResult("ListarTiposEntregaCache", "'Listar'")]
        public IList<TipoEntrega> Listar()
        {
            using (var invocation = new InvokeContext(FenixSession.GetCurrent(), TipoEntregaClasse))
            {
                var pageMessage = invocation.List<TipoEntrega>(delegate(dynamic o, FenixContext c)
                {
                    string BuscarListaTipodeentrega = o.BuscarLista(string.Empty);

                    return BuscarListaTipodeentrega;
                });

                return pageMessage?.Entities.ToList();
            }
        }

        /// <summary>
        /// The key includes the argument, so a lookup for "X" is cached as "codigoTipoEntrega=X".
        /// </summary>
        [CacheResult("ObterTipoEntregaCache", "'codigoTipoEntrega=' + #codigoTipoEntrega")]
        public TipoEntrega Obter(string codigoTipoEntrega)
        {
            var tiposEntrega = Listar();

            // Returns null when the list is null, is empty, or has no item whose Codigo exactly
            // equals the argument; if codes repeat, the first in list order is returned.
            return tiposEntrega != null && tiposEntrega.Any() ? tiposEntrega.FirstOrDefault(t => t.Codigo == codigoTipoEntrega) : null;
        }
    }
}
