/*
 * Plain interface, without WCF attributes, for user authentication and administration. It covers
 * sign-in by station or by IP with a token, token validation and lookup, logoff, paged listing and
 * editing of users, group lists, per-user grid layouts and module permissions.
 */
using System.Collections.Generic;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Contratos.Seguranca;
using GalraRo.Core.Security;
using GalraRo.Core.Security.Credentials;
using GalraRo.Data.Pagging;
using GalraRo.Security;
using GalraRo.Seguranca.Comum.Contratos;

namespace GalraRo.Seguranca.Servicos.Spec
{
    /// <summary>
    /// Serviço de usuários da geração anterior (GalraRo.Seguranca.Dominio UsuarioService), sobre os contratos de GalraRo.Comum e 055.
    /// </summary>
    public interface IUsuarioService
    {
        AutenticacaoContract Autenticar(string usuario, string senha, string estacao);

        TokenUsuarioContract AutenticarGerarToken(string usuario, string senha, string ip);

        UserCredential ValidarToken(string token, string ip);

        UsuarioContract ObterUsuarioPorToken(string token);

        void FazerLogoffUsuario(UserCredential credential);

        PageMessage<UsuarioContract> Listar(string nome, int pagina, int tamanhoPagina);

        UsuarioEdicaoContract ObterEdicao(int codigoUsuario);

        UsuarioEdicaoContract Salvar(UsuarioEdicaoContract usuarioContract);

        IList<UsuarioContract> ListarGruposPrincipais();

        IList<UsuarioContract> ListarGruposUsuario(int codigoUsuario);

        /// <summary>
        /// Grid layouts are keyed by user code, module and grid name; this takes the columns for
        /// that key and returns the resulting GridContract.
        /// </summary>
        GridContract AtualizarGridUsuario(int codigoUsuario, string modulo, string nomeGrid, IList<ColunaGridContract> colunas);

        GridContract ObterGridUsuario(int codigoUsuario, string modulo, string nomeGrid);

        List<PermissaoContract> ListarPermissoes(string modulo, int codigoUsuario);
    }
}
