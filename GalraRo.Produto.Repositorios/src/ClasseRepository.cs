/*
 * Reads Classe entities through the NHibernate session inherited from RepositoryBase, either all
 * of them sorted by Descricao ascending or one filtered page. The paged variant adds an exact
 * Codigo match and a case-insensitive substring match on Descricao, each only when its filter
 * value is present, then passes the page number and page size to Page.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using GalraRo.Produto.Contratos;
using GalraRo.Data.Pagging;

namespace GalraRo.Produto.Repositorios
{
    public class ClasseRepository : RepositoryBase<Classe>, IClasseRepository
    {
        public IList<Classe> Listar()
        {
            return Session.QueryOver<Classe>()
                .OrderBy(q => q.Descricao).Asc
                .List<Classe>();
        }

        public PageMessage<Classe> Listar(FiltrosListarClassesContract filtros)
        {
            var query = Session.QueryOver<Classe>();

            // Null or empty filter values are skipped, so a contract with neither filter returns a
            // page over every Classe.
            if (!string.IsNullOrEmpty(filtros.Codigo))
                query.Where(q => q.Codigo == filtros.Codigo);

            if (!string.IsNullOrEmpty(filtros.Descricao))
                query.WhereRestrictionOn(q => q.Descricao).IsInsensitiveLike(filtros.Descricao, MatchMode.Anywhere);

            return query.Page<Classe>(new PageMessage
            {
                ActualPage = filtros.NumeroPagina,
                PageSize = filtros.TamanhoPagina
            });
        }
    }
}
