/*
 * Read-only NHibernate queries over Acao through the Session that RepositoryBase exposes. Each
 * method builds one QueryOver, so every call runs its own query and does not depend on any other
 * call.
 */
using System.Collections.Generic;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using NHibernate.Criterion;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Seguranca.Repositorios
{
    public class AcaoRepository : RepositoryBase<Acao>, IAcaoRepository
    {
        /// <summary>
        /// Returns only the actions whose Funcionalidade reference is null. The result is marked
        /// Cacheable, so with a query cache enabled, repeated calls can be served without reaching
        /// the database.
        /// </summary>
        public IList<Acao> Listar()
        {
            return Session.QueryOver<Acao>()
                .WhereRestrictionOn(a => a.Funcionalidade).IsNull
                .Cacheable()
                .List();
        }

        /// <summary>
        /// The filter on Funcionalidade.Codigo compares against the CodigoFuncionalidade column
        /// from AcaoMap. An unknown code yields an empty list, not null.
        /// </summary>
        public IList<Acao> Listar(int codigoFuncionalidade)
        {
            return Session.QueryOver<Acao>()
                .Where(a => a.Funcionalidade.Codigo == codigoFuncionalidade)
                .List();
        }

        public Acao Obter(int codigo)
        {
            return Session.QueryOver<Acao>()
                .Where(a => a.Codigo == codigo)
                .SingleOrDefault();
        }

        /// <summary>
        /// Take(1) keeps SingleOrDefault from throwing when several rows share the pair. With no
        /// ordering, which of those rows comes back is not fixed. No match gives null.
        /// </summary>
        public Acao Obter(int codigoFuncionalidade, string sigla)
        {
            return Session.QueryOver<Acao>()
                .Where(q => q.Funcionalidade.Codigo == codigoFuncionalidade)
                .Where(q => q.Sigla == sigla)
                .Take(1)
                .SingleOrDefault();
        }
    }
}
