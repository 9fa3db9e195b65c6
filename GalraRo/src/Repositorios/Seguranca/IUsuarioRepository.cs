/*
 * Repository contract for Usuario entities: list the groups of a user or the main groups, page
 * users by name, and fetch a single user.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("UsuarioRepository")]
    public interface IUsuarioRepository : IRepositoryBase<Usuario>
    {
        IList<Usuario> ListarGrupos(Usuario usuario);
        Usuario Obter();
        Usuario Obter(int codigo);
        /// <summary>
        /// Paging here takes an explicit page number and page size instead of a filter contract.
        /// </summary>
        PageMessage<Usuario> Listar(string nome, int pagina, int tamanhoPagina);
        IList<Usuario> ListarGruposPrincipais();
        Usuario ObterUsuarioLogado();

    }
}
