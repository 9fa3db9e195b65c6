/*
 * Reads a user's saved column selections. It works either for a whole grid or for a single column.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Seguranca.Repositorios
{
    public class UsuarioColunaGridRepository : RepositoryBase<UsuarioColunaGrid>, IUsuarioColunaGridRepository
    {
        /// <summary>
        /// Joins each selection to its ColunaGrid and compares the column's CodigoGrid with
        /// codigoGrid. For example, user 5 and grid 2 returns every row of user 5 whose column
        /// belongs to grid 2.
        /// </summary>
        public IList<UsuarioColunaGrid> ListarColunas(int codigoUsuario, int codigoGrid)
        {
            ColunaGrid colunaAlias = null;
            return Session.QueryOver<UsuarioColunaGrid>()
                .JoinAlias(u => u.Coluna, () => colunaAlias)
                .Where(u => u.CodigoUsuario == codigoUsuario && colunaAlias.Grid.Codigo == codigoGrid)
                .List();
        }

        /// <summary>
        /// Uses both parts of the composite key, so at most one row matches. Null means the user
        /// has no stored choice for that column.
        /// </summary>
        public UsuarioColunaGrid ObterColuna(int codigoUsuario, int codigoColuna)
        {
            return Session.QueryOver<UsuarioColunaGrid>()
                .Where(u => u.CodigoUsuario == codigoUsuario && u.Coluna.Codigo == codigoColuna)
                .SingleOrDefault();
        }
    }
}
