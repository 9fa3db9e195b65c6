/*
 * Admits a request to a controller or action only when its session holds an entry under "vendedor"
 * and the base authorization also passes. When that check fails on an AJAX call, the first failure
 * gets a JSON reply with a message, a code and the Vendedor/Autenticar URL. The session is then
 * flagged so that later failures go to the standard unauthorized handling.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace GalraRo.Orcamento.Web.Base
{

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class VendedorAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            // The checks short-circuit in order: a missing session, an empty session or no
            // "vendedor" entry each deny before the base user check runs.
            return httpContext?.Session != null
                && httpContext.Session.Count > 0
                && httpContext.Session["vendedor"] != null
                && base.AuthorizeCore(httpContext);
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            if (filterContext.HttpContext.Request.IsAjaxRequest())
            {
                // The SessaoVendedorExpirada flag limits the JSON notice to the first failing AJAX
                // call; once it is set, later calls fall through to the base handler.
                // ControllerBase clears the flag when the seller is set to null, which re-arms the
                // notice for the next login.
                if (filterContext.HttpContext.Session == null || filterContext.HttpContext.Session["SessaoVendedorExpirada"] == null)
                {
                    if (filterContext.HttpContext.Session != null)
                    {
                        filterContext.HttpContext.Session["SessaoVendedorExpirada"] = true;
                    }

                    var urlHelper = new UrlHelper(filterContext.Controller.ControllerContext.RequestContext);

                    filterContext.Result = new JsonResult
                    {
                        Data = new
                        {
                            Mensagem = "A sua sessão de vendedor expirou. Por favor realize o login novamente.",
                            Codigo = "VendedorSessionExpired",
                            Redirect = urlHelper.Action("Autenticar", "Vendedor")
                        },
                        JsonRequestBehavior = JsonRequestBehavior.AllowGet
                    };
                    return;
                }



            }

            // Non-AJAX requests, and AJAX requests after the flag is set, receive the standard MVC
            // unauthorized result.
            base.HandleUnauthorizedRequest(filterContext);
        }
    }
}
