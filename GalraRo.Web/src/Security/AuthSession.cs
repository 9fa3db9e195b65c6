/*
 * Extends AuthSessionBase with a settable DotNetOpenAuth OAuth2 authorization state.
 */
using DotNetOpenAuth.OAuth2;
using GalraRo.Core.Security;

namespace GalraRo.Web.Security
{
    public class AuthSession : AuthSessionBase
    {
        public IAuthorizationState AuthorizationState { get; set; }
    }
}
