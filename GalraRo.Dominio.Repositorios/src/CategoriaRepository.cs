/*
 * Lists the categories below a given category, following the Descendencia rows where it is the
 * upper category, and sorts them by name.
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
    public class CategoriaRepository : RepositoryBase<Categoria>, ICategoriaRepository
    {
        #region ICategoriaRepository Members

        public IList<Categoria> ListarDescendentes(int classificacaoCliente)
        {
            Categoria categoriaAlias = null;
            Descendencia descendenciaAlias = null;

            return Session
                    .QueryOver(() => categoriaAlias)
                    .JoinAlias(() => categoriaAlias.Descendencias, () => descendenciaAlias)
                    .Where(() => descendenciaAlias.CategoriaSuperior.Codigo == classificacaoCliente && descendenciaAlias.CategoriaInferior.Codigo != classificacaoCliente)
                    .OrderBy(() => categoriaAlias.Nome).Asc
                    .List();
        }

        #endregion
    }
}
