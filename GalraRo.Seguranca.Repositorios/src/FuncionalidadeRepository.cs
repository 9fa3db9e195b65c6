/*
 * Looks up Funcionalidade rows by module name, by primary key or by Sigla. Every method uses the
 * inherited Session.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using NHibernate;
using NHibernate.Criterion;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Seguranca.Repositorios
{
    public class FuncionalidadeRepository : RepositoryBase<Funcionalidade>, IFuncionalidadeRepository
    {
        /// <summary>
        /// JoinAlias produces an inner join to Modulo, so a Funcionalidade without a module never
        /// appears. The name match is exact equality on Modulo.Nome.
        /// </summary>
        public IList<Funcionalidade> ListarPorModulo(string nomeModulo)
        {
            Modulo moduloAlias = null;
            return Session.QueryOver<Funcionalidade>()
                .JoinAlias(f => f.Modulo, () => moduloAlias)
                .Where(() => moduloAlias.Nome == nomeModulo)
                .List();
        }

        public Funcionalidade Obter(int codigo)
        {
            return Session.QueryOver<Funcionalidade>()
                .Where(f => f.Codigo == codigo)
                .SingleOrDefault();
        }

        /// <summary>
        /// As in AcaoRepository, Take(1) turns duplicate siglas into an arbitrary single hit
        /// instead of an exception. No match returns null.
        /// </summary>
        public Funcionalidade Obter(string sigla)
        {
            return Session.QueryOver<Funcionalidade>()
                .Where(q => q.Sigla == sigla)
                .Take(1)
                .SingleOrDefault();
        }
    }
}
