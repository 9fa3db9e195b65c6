/*
 * Reads the TipoEntrega list from Fenix through an InvokeContext on the current session, and finds
 * one entry by code by filtering the list that Listar returns.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Repositorios;
using Spring.Caching;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public class TipoEntregaRepository : RepositoryBase, ITipoEntregaRepository
    {
        private const string TipoEntregaClasse = "TIPODEENTREGA";

        /// <summary>
        /// Spring caching stores the result under the constant key 'Listar', so every call shares
        /// one cached list.
        /// </summary>
        [CacheResult("ListarTiposEntregaCache", "'Listar'")]
        public IList<TipoEntrega> Listar()
        {
            using (var invokeContext = new InvokeContext(FenixSession.GetCurrent(), TipoEntregaClasse, true))
            {
                var list = invokeContext.List<TipoEntrega>((o, c) => o.BuscarLista(), 0, 0, true);

                // When List yields null, null is returned rather than an empty list, and Obter
                // treats null and empty alike.
                return list?.Entities.ToList();
            }
        }

        [CacheResult("ObterTipoEntregaCache", "'codigoTipoEntrega=' + #codigoTipoEntrega")]
        public TipoEntrega Obter(string codigoTipoEntrega)
        {
            var lista = Listar();
            if (lista == null || !lista.Any())
            {
                return null;
            }

            return lista.FirstOrDefault(t => t.Codigo == codigoTipoEntrega);
        }
    }
}
