/*
 * Lists the Motivo records whose name starts with the given text, ignoring letter case.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace GalraRo.Dominio.Repositorios
{
    public class MotivoRepository : RepositoryBase<Motivo>, IMotivoRepository
    {
        public IList<Motivo> ListarPorNome(string nome)
        {
            Motivo motivoAlias = null;

            return Session
                .QueryOver(() => motivoAlias)
                .WhereRestrictionOn(() => motivoAlias.Nome).IsInsensitiveLike(nome, MatchMode.Start)
                 .List();
        }
    }
}
