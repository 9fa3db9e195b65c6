/*
 * Declares the user rules tagged "UsuarioRules": authenticating and logging off credentials, plus
 * the password, main-group, group and save operations that Usuario forwards to its Rules.
 */
using GalraRo.Core;
using GalraRo.Core.Security.Credentials;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Regras
{
    [ObjectMapAttribute("UsuarioRules")]
    public interface IUsuarioRules
    {
        UserCredential Autenticar(string login, string senha, string estacao);

        void FazerLogoffUsuario(UserCredential credential);

        void DefinirSenha(Usuario usuario, string senha);

        void DefinirGrupoPrincipal(Usuario usuario, int codigoGrupo);

        void ExcluirGrupo(Usuario usuario, int codigoGrupo);

        void AdicionarGrupo(Usuario usuario, int codigoGrupo);

        void Salvar(Usuario usuario);
    }
}
