/*
 * Returns every unit of measure sorted by Sigla in ascending order.
 */
using System.Collections.Generic;
using System.Linq;

using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorios
{
    public class UnidadeMedidaRepository : RepositoryBase<UnidadeMedida>, IUnidadeMedidaRepository
    {
        #region IUnidadeMedidaRepository Members

        public IList<UnidadeMedida> Listar()
        {
            return Session.QueryOver<UnidadeMedida>()
                .OrderBy(q => q.Sigla).Asc
                .List();
        }

        #endregion
    }
}
