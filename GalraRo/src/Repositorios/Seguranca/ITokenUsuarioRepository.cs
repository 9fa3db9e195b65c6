/*
 * Repository contract for TokenUsuario entities, adding a lookup that finds a token from a hash
 * string.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("TokenUsuarioRepository")]
    public interface ITokenUsuarioRepository : IRepositoryBase<TokenUsuario>
    {
        TokenUsuario ObterPorHash(string hash);
    }
}
