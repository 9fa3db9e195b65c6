/*
 * Reads per-user action permissions, either all of a user's rows or one specific entry.
 */
using System.Collections.Generic;
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Seguranca.Repositorios
{
    public class UsuarioFuncionalidadeAcaoRepository : RepositoryBase<UsuarioFuncionalidadeAcao>, IUsuarioFuncionalidadeAcaoRepository
    {
        /// <summary>
        /// Returns every permission row for the user across all Funcionalidade and Acao pairs. An
        /// unknown user yields an empty list.
        /// </summary>
        public IList<UsuarioFuncionalidadeAcao> Listar(int codigoUsuario)
        {
            return Session.QueryOver<UsuarioFuncionalidadeAcao>()
                .Where(p => p.CodigoUsuario == codigoUsuario)
                .List();
        }

        /// <summary>
        /// All three parts of the composite key are filtered, so the result is unique. Null means
        /// no explicit permission row exists for that user, Funcionalidade and Acao.
        /// </summary>
        public UsuarioFuncionalidadeAcao Obter(int codigoUsuario, int codigoFuncionalidade, int codigoAcao)
        {
            return Session.QueryOver<UsuarioFuncionalidadeAcao>()
                .Where(u => u.CodigoUsuario == codigoUsuario
                            && u.Funcionalidade.Codigo == codigoFuncionalidade
                            && u.Acao.Codigo == codigoAcao)
                .SingleOrDefault();
        }
    }
}
