/*
 * Signals an expired application session with a fixed re-login message; it has no inner exception,
 * so nothing is logged.
 */
namespace GalraRo.Core.Exceptions
{
    public class SessionExpiredException : BaseException
    {
        public SessionExpiredException()
            : base("A sua sessão do aplicativo expirou. Por favor realize o login novamente.")
        {

        }
    }
}
