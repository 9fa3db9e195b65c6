/*
 * User lookups: three parameterless ones, one by code, a paged search by name, and group lists.
 * Usuario relies on Obter(int) and ListarGrupos for its lazily loaded properties.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("UsuarioRepository")]
    public interface IUsuarioRepository
    {
        Usuario Obter();

        Usuario ObterUsuarioLogado();

        PageMessage<Usuario> Listar(string nome, int pagina, int tamanhoPagina);

        Usuario Obter(int codigo);

        IList<Usuario> ListarGrupos(Usuario usuario);

        IList<Usuario> ListarGruposPrincipais();

        Usuario ObterUsuarioAutenticado();
    }
}
