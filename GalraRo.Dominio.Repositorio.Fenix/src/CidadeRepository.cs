/*
 * Lists a state's cities through a Fenix session and caches each list by state code. A dynamic
 * callback filters and fetches the records, and the entities come back as a list.
 */
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using Spring.Caching;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class CidadeRepository : RepositoryBase, ICidadeRepository
    {
        #region Atributos

        private const string CidadeClasse = "Cidade";
        #endregion

        #region Metodos

        /// <summary>
        /// The key holds the state code, so state 12 is cached under 'codigoEstado=12', apart from
        /// other states.
        /// </summary>
        [CacheResult("ListarCidadesPorEstadoCache", "'codigoEstado=' + #codigoEstado")]
        public IList<Cidade> ListarCidadesPorEstado(int codigoEstado)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), CidadeClasse, false))
            {
                var result = context.List<Cidade>((dynamic o, FenixContext c) =>
                {
                    // Clearing first leaves the state code as the only filter.
                    o.LimparFiltro();
                    o.AdicionarFiltro(o.oEnum.ENum_Provincia(), codigoEstado);
                    return o.BuscarLista();
                }, CidadeClasse, 0, 0, true);
                // Null, not an empty list, when the result or its entities are null.
                return result?.Entities?.ToList();
            }
        }

        #endregion
    }
}
