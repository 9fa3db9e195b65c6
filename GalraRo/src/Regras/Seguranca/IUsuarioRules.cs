/*
 * Declares user rules: group changes by int codigoGrupo, setting a password, saving, and password
 * validation. Autenticar returns a UserCredential built from login, password and station, and
 * FazerLogoffUsuario takes such a credential back.
 */
using GalraRo.Core;
using GalraRo.Core.Security.Credentials;
using GalraRo.Entidades.Seguranca;
namespace GalraRo.Regras.Seguranca
{
    [ObjectMap("UsuarioRules")]
    public interface IUsuarioRules
    {
        void AdicionarGrupo(Usuario usuario,int codigoGrupo);

        UserCredential Autenticar(string login, string senha, string estacao);

        void DefinirGrupoPrincipal(Usuario usuario, int codigoGrupo);

        void DefinirSenha(Usuario usuario, string senha);

        void ExcluirGrupo(Usuario usuario, int codigoGrupo);

        void FazerLogoffUsuario(UserCredential credential);

        void Salvar(Usuario usuario);

        bool ValidarSenha(string login, string senha);
    }
}
