/*
 * Loads the list of states through a Fenix invoke context opened on the current session for the
 * "Provincia" class. It drops the entry whose Codigo is 7, and Spring caches the result under one
 * fixed key, so later calls reuse it.
 */
using System.Collections.Generic;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Data.Pagging;
using System.Linq;
using Spring.Caching;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class EstadoRepository : RepositoryBase, IEstadoRepository
    {
        private const string EstadoClasse = "Provincia";
        [CacheResult("ListarEstadosCache", "'ListarEstados'")]
        public IList<Estado> ListarEstados()
        {
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(), EstadoClasse))
            {
                var ctxResult = ctx.List<Estado>((o, c) => o.BuscarLista());
                // A null context result makes the method return null instead of an empty list.
                return ctxResult?.Entities.Where(e => e.Codigo != 7).ToList();
            }
        }
    }
}
