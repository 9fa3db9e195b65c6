using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using DotNetOpenAuth.OAuth2;
using GalraRo.Core.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalraRo.Web.Security
{
    /// <summary>
    /// Cliente OAuth2 (fluxo "authorization code") do servidor de autenticação da seção microAuth
    /// (AuthConfig): usado pelo AuthorizeAttribute.
    /// </summary>
    public static class OAuthManager
    {
        /// <summary>
        /// Redireciona para a página de autorização do servidor, que volta a esta mesma URL com o
        /// parâmetro "code"; encerra a resposta.
        /// </summary>
        public static void PrepareRequestUserAuthorization(HttpContextBase httpContext)
        {
            var url = new UriBuilder(new Uri(new Uri(AuthConfig.ServerBaseAddress), AuthConfig.AuthorizePath))
            {
                Query = string.Format("response_type=code&client_id={0}&redirect_uri={1}",
                    HttpUtility.UrlEncode(AuthConfig.ClientName), HttpUtility.UrlEncode(UrlRetorno(httpContext.Request)))
            };
            httpContext.Response.Redirect(url.Uri.AbsoluteUri, true);
        }

        /// <summary>
        /// Troca o "code" devolvido pelo servidor por um access token; null quando a requisição não
        /// traz "code".
        /// </summary>
        public static IAuthorizationState ProcessUserAuthorization(HttpRequestBase request)
        {
            var code = request.QueryString["code"];
            if (string.IsNullOrEmpty(code)) return null;

            using (var client = new HttpClient())
            {
                var campos = new Dictionary<string, string>
                {
                    { "grant_type", "authorization_code" },
                    { "code", code },
                    { "redirect_uri", UrlRetorno(request) },
                    { "client_id", AuthConfig.ClientName },
                    { "client_secret", AuthConfig.ClientSecret }
                };
                var response = client.PostAsync(new Uri(new Uri(AuthConfig.ServerBaseAddress), AuthConfig.TokenPath), new FormUrlEncodedContent(campos)).Result;
                response.EnsureSuccessStatusCode();
                var token = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                return new AuthorizationState { AccessToken = (string)token["access_token"] };
            }
        }

        /// <summary>
        /// Lê os dados do usuário (JSON) no servidor de recursos com o access token.
        /// </summary>
        public static T GetUserData<T>(IAuthorizationState authorization)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authorization.AccessToken);
                var response = client.GetAsync(new Uri(new Uri(AuthConfig.ResourceBaseAddress), AuthConfig.UserDataPath)).Result;
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// A URL atual sem os parâmetros que o servidor de autorização acrescenta.
        /// </summary>
        private static string UrlRetorno(HttpRequestBase request)
        {
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            query.Remove("code");
            query.Remove("state");
            return new UriBuilder(request.Url) { Query = query.ToString() }.Uri.AbsoluteUri;
        }
    }
}
