using GalraRo.Core;
using GalraRo.Core.Security.Credentials;

namespace GalraRo.Orcamento.Dominio.MotorRegras
{
    /// <summary>
    /// Regras de negocio para Usuario
    /// </summary>
    [ObjectMap("UsuarioRules")]
    public interface IUsuarioRules
    {
        /// <summary>
        /// Autenticar usuario
        /// </summary>
        UserCredential Autenticar(string login, string senha);

        /// <summary>
        /// Faz o logoff do Usuario
        /// </summary>
        void FazerLogoffUsuario(UserCredential credential);
    }
}
