/*
 * Reads competitor records through the NHibernate session inherited from RepositoryBase. It offers
 * one filtered list, whose filter value comes from a system parameter, and two single lookups, by
 * name or by code.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Repositorios.Empresa;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Empresa.Repositorios
{
    public class ConcorrenteRepository : RepositoryBase<Concorrente>, IConcorrenteRepository
    {
        public IList<Concorrente> ListarConcorrentes()
        {
            Concorrente concorrenteAlias = null;
            // Only "S" or "N" is ever used as the filter, so rows whose flag is null or any other
            // value never appear in the list.
            string parametro = Parametro.Igual("UTILIZAR_CONCORRENTE_POR_CLASSIFICACAO", "S", false) ? "S" : "N";

            return Session.QueryOver(() => concorrenteAlias)
                .Where(() => concorrenteAlias.UtilizarConcorrentePorClassificacao == parametro)
                .List();
        }

        /// <summary>
        /// SingleOrDefault gives null when no competitor has that name.
        /// </summary>
        public Concorrente ObterConcorrentePorNome(string nomeConcorrente)
        {
            return Session.QueryOver<Concorrente>()
                .Where(q => q.Nome == nomeConcorrente)
                .SingleOrDefault();
        }

        public Concorrente Obter(int codigoConcorrente)
        {
            return Session.QueryOver<Concorrente>()
                .Where(q => q.Codigo == codigoConcorrente)
                .SingleOrDefault();
        }
    }
}
