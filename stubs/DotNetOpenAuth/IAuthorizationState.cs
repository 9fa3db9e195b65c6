// A small replacement of DotNetOpenAuth's OAuth2 authorization state written for GalraRo: the
// access token a web-server client holds after the authorization server granted it (kept in
// GalraRo.Web AuthSession, filled by GalraRo.Web OAuthManager).
namespace DotNetOpenAuth.OAuth2
{
    public interface IAuthorizationState
    {
        string AccessToken { get; set; }
    }

    public class AuthorizationState : IAuthorizationState
    {
        public string AccessToken { get; set; }
    }
}
