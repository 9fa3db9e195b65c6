/*
 * Limits MVC actions to users signed in through OAuth and, optionally, to users who hold
 * permissions for given features and actions. AuthorizeCore first looks for an AuthSession in the
 * ASP.NET session. If none exists, it tries to complete an OAuth authorization from the request
 * and stores a new session under "AuthSession". The permission check then compares the required
 * Funcionalidade entries with the user's Permissoes. On denial it writes acaoPermitida = false
 * into the session, and HandleUnauthorizedRequest later reads that flag to choose between an
 * access-denied answer and a session-expired answer.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using GalraRo.Core.Security;
using GalraRo.Core.Security.Credentials;
using GalraRo.Web.Security;
using Newtonsoft.Json;
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Web
{
    /// <summary>
    /// Holds one required feature code and the action codes accepted for it. With no actions
    /// listed, any permitted action of the feature is enough.
    /// </summary>
    public class Funcionalidade
    {
        public Funcionalidade(string sigla, params string[] acoes)
        {
            Sigla = sigla;
            Acoes = acoes;
        }

        public string[] Acoes { get; set; }
        public string Sigla { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AuthorizeAttribute : System.Web.Mvc.AuthorizeAttribute
    {
        private string _jsonFuncionalidades;
        /// <summary>
        /// A null or empty list lets every signed-in user through.
        /// </summary>
        public List<Funcionalidade> Funcionalidades;

        public AuthorizeAttribute()
        {

        }

        /// <summary>
        /// Single-feature form: for example, ("X", "A", "B") requires permission for action A or
        /// action B on feature X.
        /// </summary>
        public AuthorizeAttribute(string siglaFuncionalidade, params string[] acoes)
        {
            Funcionalidades = new List<Funcionalidade>() { new Funcionalidade(siglaFuncionalidade, acoes) };
        }

        /// <summary>
        /// Lets an attribute supply several features as a JSON array, since attribute arguments
        /// cannot be lists. A non-empty value replaces Funcionalidades, while null or empty keeps
        /// the current list.
        /// </summary>
        public string JsonFuncionalidades
        {
            get { return _jsonFuncionalidades; }
            set
            {
                _jsonFuncionalidades = value;
                if (!string.IsNullOrEmpty(value)) Funcionalidades = JsonConvert.DeserializeObject<List<Funcionalidade>>(value);
            }
        }

        private bool Authorize(HttpContextBase httpContext)
        {
            try
            {
                AuthSession authSession = GetSession(httpContext);
                // An existing session skips OAuth and only checks permissions.
                if (authSession != null) return UsuarioPermitidoFuncionalidade(httpContext);

                // When no authorization state comes back, access is refused and
                // HandleUnauthorizedRequest takes over.
                var auth = OAuthManager.ProcessUserAuthorization(httpContext.Request);
                if (auth == null) return false;

                var session = new AuthSession()
                {
                    UserData = OAuthManager.GetUserData<UserCredential>(auth),
                    AuthorizationState = auth
                };
                // The session is stored before the permission check because that check reads the
                // user back from the session.
                httpContext.Session["AuthSession"] = session;

                return UsuarioPermitidoFuncionalidade(httpContext);
            }
            catch (Exception ex)
            {
                var logger = Common.Logging.LogManager.GetLogger<AuthorizeAttribute>();
                logger.Error(ex);
                // Errors are logged and rethrown, so a failure here does not count as a plain
                // denial.
                throw;
            }
        }

        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            return Authorize(httpContext);
        }

        private AuthSession GetSession(HttpContextBase httpContext)
        {
            return httpContext?.Session?["AuthSession"] as AuthSession;
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            if (filterContext.HttpContext.Request.IsAjaxRequest())
            {
                // Only the permission check writes this flag, and only as false. Any other value,
                // including a missing one, is reported as an expired session.
                var acaoPermitida = filterContext.HttpContext.Session["acaoPermitida"];
                if (acaoPermitida != null && !(bool)acaoPermitida)
                    filterContext.Result = new JsonResult()
                    {
                        Data = new { message = "Ação não permitida.", innerException = "AccessDenied" },
                        JsonRequestBehavior = JsonRequestBehavior.AllowGet
                    };
                else
                    filterContext.Result = new JsonResult()
                    {
                        Data =
                            new
                            {
                                message = "A sua sessão do aplicativo expirou. Por favor realize o login novamente.",
                                innerException = "SessionExpired"
                            },
                        JsonRequestBehavior = JsonRequestBehavior.AllowGet
                    };
            }
            else
            {
                var authSession = GetSession(filterContext.HttpContext);
                // A signed-in user who lacks permission is sent to Home/Index. A request with no
                // session is started on the OAuth login flow.
                if (authSession != null && !UsuarioPermitidoFuncionalidade(filterContext.HttpContext))
                    filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary { { "action", "Index" }, { "controller", "Home" } });
                else
                    OAuthManager.PrepareRequestUserAuthorization(filterContext.HttpContext);
            }
        }

        private bool UsuarioPermitidoFuncionalidade(HttpContextBase httpContext)
        {
            // This check comes before the user lookup, so an attribute without features never
            // denies a request once a session exists.
            if (Funcionalidades == null || !Funcionalidades.Any()) return true;
            var session = httpContext.Session["AuthSession"] as AuthSession;
            if (session?.UserData == null) return false;
            // Administrators pass every feature check.
            if (session.UserData.Data?.Administrador) return true;
            if (session.UserData.Permissoes == null)
            {
                httpContext.Session["acaoPermitida"] = false;
                return false;
            }

            bool permitido = false;
            // One matching feature is enough. For example, with features {X,[A]} and {Y,[]} and a
            // user allowed only Y/B, X fails because B is not A, and Y passes because it lists no
            // actions. A Permitido of null counts as denied.
            foreach (var funcionalidade in Funcionalidades)
            {
                if (funcionalidade == null) continue;
                permitido = funcionalidade.Acoes != null && funcionalidade.Acoes.Any() ?
                    session.UserData.Permissoes.Any(p => p.SiglaFuncionalidade == funcionalidade.Sigla && funcionalidade.Acoes.Any(a => a == p.SiglaAcao) && p.Permitido.HasValue && p.Permitido.Value) :
                    session.UserData.Permissoes.Any(p => p.SiglaFuncionalidade == funcionalidade.Sigla && p.Permitido.HasValue && p.Permitido.Value);
                if (permitido) break;
            }
            // This flag later makes HandleUnauthorizedRequest answer "access denied" instead of
            // "session expired".
            if (!permitido) httpContext.Session["acaoPermitida"] = false;
            return permitido;
        }
    }
}
