/*
 * Exception with a fixed message telling the user the session expired and asking them to log in
 * again.
 */
#region Using Directives
using Common.Logging;
#endregion

namespace GalraRo.Core.Exceptions
{
  public class SessionExpiredException : BaseException
  {
    public SessionExpiredException() : base("A sua sessão do aplicativo expirou. Por favor realize o login novamente.")
    {
    }
  }
}
