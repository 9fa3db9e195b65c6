/*
 * Finds activities whose description starts with the given text, ignoring case, and returns every
 * match as a list.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Cliente.Atendimento;
using GalraRo.Repositorios.Cliente.Atendimento;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Cliente.Repositorios.Atendimento
{
    public class AtividadeRepository : RepositoryBase<Entidades.Cliente.Atendimento.Atividade>, IAtividadeRepository
    {
        public IList<Atividade> ListarPorDescricao(string descricao)
        {
            Atividade atividade = null;

            // With MatchMode.Start, "vis" matches "Visita" but not "Revisão". When nothing
            // matches, an empty list is returned.
            var retorno = Session.QueryOver(() => atividade)
                .WhereRestrictionOn(() => atividade.Descricao).IsInsensitiveLike(descricao, MatchMode.Start)
                .List();

            return retorno;
        }
    }
}
