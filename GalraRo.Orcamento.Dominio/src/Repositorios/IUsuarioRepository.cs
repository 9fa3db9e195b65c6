/*
 * Marked ObjectMap("UsuarioRepository"). Obter takes no arguments and returns a Usuario, while
 * ObterParametro returns a string value selected by an Enums.Parametros member.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    /// <summary>
    /// Repositorio base para Usuario
    /// </summary>
    [ObjectMap("UsuarioRepository")]
    public interface IUsuarioRepository
    {
        Usuario Obter();
        string ObterParametro(Enums.Parametros nomeInterno);
    }
}
