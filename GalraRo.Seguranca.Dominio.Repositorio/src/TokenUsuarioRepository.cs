/*
 * Finds a user token by its hash through the inherited NHibernate session, returning null when
 * none is stored.
 */
using System.Linq;
using GalraRo.Seguranca.Dominio.Entidades;
using GalraRo.Seguranca.Dominio.Repositorios;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Data;

namespace GalraRo.Seguranca.Dominio.Repositorio
{
    public class TokenUsuarioRepository : RepositoryBase<TokenUsuario>, ITokenUsuarioRepository
    {
        #region ITokenUsuarioRepository

        public TokenUsuario ObterPorHash(string hash)
        {
            // SingleOrDefault throws if two tokens share a hash, so the hash must be unique for
            // this lookup to work.
            return Session.QueryOver<TokenUsuario>()
                .Where(t => t.Hash == hash)
                .SingleOrDefault();
        }

        #endregion
    }
}
