/*
 * Declares authenticating by user and password, which returns a credential, and logging off.
 */
using GalraRo.Core.Security.Credentials;

namespace GalraRo.Security
{
    public interface IAutenticacaoService
    {
        UserCredential Autenticar(string usuario, string senha);
        void FazerLogoffUsuario(UserCredential credential);
    }
}
