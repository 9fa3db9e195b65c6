/*
 * Authentication failure error whose message falls back to a fixed default text when none, or an
 * empty one, is given.
 */
namespace GalraRo.Core.Exceptions
{
    public class AuthenticationFailureException : DomainLayerException
    {
        public AuthenticationFailureException(string mensagem = null)
            : base(!string.IsNullOrEmpty(mensagem) ? mensagem : "Usuário ou senha inválido")
        {
        }
    }
}
