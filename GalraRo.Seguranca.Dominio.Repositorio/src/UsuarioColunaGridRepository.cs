/*
 * Reads a user's column choices from the inherited NHibernate session, either as all choices for
 * one grid through a join to ColunaGrid or as the single choice for one column.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Seguranca.Dominio.Entidades;
using GalraRo.Seguranca.Dominio.Repositorios;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Data;

namespace GalraRo.Seguranca.Dominio.Repositorio
{
    public class UsuarioColunaGridRepository : RepositoryBase<UsuarioColunaGrid>, IUsuarioColunaGridRepository
    {
        #region IUsuarioColunaGridRepository
        
        public IList<UsuarioColunaGrid> ListarColunas(int codigoUsuario, int codigoGrid)
        {
            // colunaAlias stays null at runtime; NHibernate only reads the expression to name the
            // joined ColunaGrid, which lets the filter reach its Grid key.
            ColunaGrid colunaAlias = null;
            return Session.QueryOver<UsuarioColunaGrid>()
                .JoinAlias(u => u.Coluna, () => colunaAlias)
                .Where(u => u.CodigoUsuario == codigoUsuario && colunaAlias.Grid.Codigo == codigoGrid)
                .List();
        }

        public UsuarioColunaGrid ObterColuna(int codigoUsuario, int codigoColuna)
        {
                // User code and column key make up the composite key, so at most one row matches
                // and SingleOrDefault returns it or null.
                return Session.QueryOver<UsuarioColunaGrid>()
                    .Where(u => u.CodigoUsuario == codigoUsuario && u.Coluna.Codigo == codigoColuna)
                    .SingleOrDefault();
        }

        #endregion
    }
}
