/*
 * Lists every Modulo in ascending order of Descricao.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using NHibernate.Criterion;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Seguranca.Repositorios
{
    public class ModuloRepository : RepositoryBase<Modulo>, IModuloRepository
    {
        /// <summary>
        /// No filter is applied, and each call queries the table afresh.
        /// </summary>
        public IList<Modulo> Listar()
        {
            return Session.QueryOver<Modulo>()
                .OrderBy(m => m.Descricao).Asc
                .List();
        }
    }
}
