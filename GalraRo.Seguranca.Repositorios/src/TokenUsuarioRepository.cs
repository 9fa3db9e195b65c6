/*
 * Resolves a TokenUsuario from its Hash value.
 */
using GalraRo.Entidades.Seguranca;
using GalraRo.Repositorios.Seguranca;
using NHibernate.Criterion;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Seguranca.Repositorios
{
    public class TokenUsuarioRepository : RepositoryBase<TokenUsuario>, ITokenUsuarioRepository
    {
        /// <summary>
        /// Returns null when the hash is unknown. If two tokens share a hash, SingleOrDefault
        /// throws.
        /// </summary>
        public TokenUsuario ObterPorHash(string hash)
        {
            return Session.QueryOver<TokenUsuario>()
                .Where(t => t.Hash == hash)
                .SingleOrDefault();
        }
    }
}
