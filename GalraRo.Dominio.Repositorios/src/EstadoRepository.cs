/*
 * Loads every state except the one with code 7, sorted by abbreviation in ascending order, and
 * caches the list under one fixed key.
 */
using System.Collections.Generic;
using System.Linq;

using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using Spring.Caching;

namespace GalraRo.Dominio.Repositorios
{
    public class EstadoRepository : RepositoryBase<Estado>, GalraRo.Repositorios.Comum.IEstadoRepository
    {
        /// <summary>
        /// Lista todos os Estados
        /// </summary>
        /// <returns>Lista de Estados</returns>
        [CacheResult("ListarEstadosCache", "'ListarEstados'")]
        public IList<Estado> Listar()
        {
            // Because the cache key is constant, later calls can be served the stored list without
            // querying the database.
            return this.Session.QueryOver<Estado>()
                .Where(q => q.Codigo != 7)
                .OrderBy(q => q.Sigla).Asc
                .List();
        }
    }
}
