using System;
using System.Web.Mvc;
using System.Web.Routing;
using System.ServiceModel;
using GalraRo.Core;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;
using GalraRo.Web.Security;

namespace GalraRo.Web
{
    public abstract class ControllerBase : Controller
    {
        /// <summary>
        /// Null when no one has signed in on this session.
        /// </summary>
        public AuthSession AuthSession => Session["AuthSession"] as AuthSession;

        public UserCredential UsuarioLogado
        {
            get
            {
                var authSession = Session["AuthSession"] as AuthSession;
                return authSession?.UserData;
            }
            // The log-in (GalraRo.Orcamento.Web UsuarioController) keeps the credential where this getter, [Authorize]
            // and UsuarioLogado.Current read it.
            set
            {
                // Setting this replaces the whole AuthSession, so any authorization state held in
                // the previous one is dropped. Null removes the session entry entirely.
                Session["AuthSession"] = value == null ? null : new AuthSession { UserData = value };
            }
        }

        public ActionResult ExecuteResult(Action action)
        {
            try
            {
                action();
                // Success answers with the plain text "OK", while failures arrive as JSON.
                return Content("OK");
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        public ActionResult GetJsonResult<T>(Func<T> action)
        {
            try
            {
                // AllowGet is needed because MVC otherwise refuses to return JSON to GET requests.
                return new JsonResult { Data = action(), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        public ActionResult GetPartialViewResult(string viewName, Action action = null)
        {
            try
            {
                // The action is optional; the view is rendered without a model either way.
                action?.Invoke();
                return PartialView(viewName);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        public ActionResult GetPartialViewResult<T>(string viewName, Func<T> action)
        {
            try
            {
                var result = action();
                // A DomainLayerException at Info level still renders this view, with its
                // DomainData as the model. Any other level, or any other exception, becomes a JSON
                // error.
                return PartialView(viewName, result);
            }
            catch (DomainLayerException dle)
            {
                // Liberar propriedades do objeto de domínio para ajustes no controller!
                return dle.Level == ErrorLevel.Info ?
                    PartialView(viewName, dle.DomainData) :
                    HandleException(dle);
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        public ActionResult GetResult<T>(Func<T> action)
            where T : ActionResult
        {
            try
            {
                // Only exceptions thrown while building the result are caught here. Errors raised
                // later, when MVC executes the returned result, are not.
                return action();
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// The ActionName lets client scripts reach this overload as "GetRouteUrlWithId", separate
        /// from the one-argument GetRouteUrl.
        /// </summary>
        [HttpPost, ActionName("GetRouteUrlWithId")]
        public ActionResult GetRouteUrl(string routeName, string id)
        {
            return Content(Url.RouteUrl(routeName, new RouteValueDictionary { { "id", id } }));
        }

        [HttpPost]
        public ActionResult GetRouteUrl(string routeName)
        {
            return Content(Url.RouteUrl(routeName));
        }

        [HttpPost]
        public ActionResult GetUrl(string actionName, string controllerName)
        {
            // Passing the request scheme makes Url.Action return an absolute URL instead of a
            // path.
            return Content(Url.Action(actionName, controllerName, null, Request.Url.Scheme));
        }

        /// <summary>
        /// It is public, so callers that catch exceptions themselves can produce the same JSON
        /// shape.
        /// </summary>
        public ActionResult HandleException(Exception ex)
        {
            if (ex is FaultException<GenericFaultException>)
            {
                var inner = (FaultException<GenericFaultException>)ex;
                return new JsonResult
                   {
                       Data = new { message = inner.Detail.Message, innerException = inner.Detail.Type },
                       JsonRequestBehavior = JsonRequestBehavior.AllowGet
                   };
            }

            if (ex is DomainLayerException)
            {
                // Null Message, WarnMessage and ErrorMessage are tolerated here, and all three
                // have their line breaks turned into <br>.
                var bllex = (DomainLayerException) ex;
                var result = new JsonResult();
                result.Data = new
                {
                    message = bllex.Message?.Replace("\r\n", "<br>")?.Replace("\r", "<br>"),
                    innerException = "DomainLayerException", 
                    exceptionType = bllex.GetType().Name,
                    domainData = bllex.DomainData , // Pode ser nulo!                    
                    level = bllex.Level.ToString(),
                    warnMessage = bllex.WarnMessage?.Replace("\r\n", "<br>")?.Replace("\r", "<br>"),
                    errorMessage = bllex.ErrorMessage?.Replace("\r\n", "<br>")?.Replace("\r", "<br>")
                };
                result.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
                return result;
            }

            // Loga qualquer exceção não esperada!
            var logger = Common.Logging.LogManager.GetLogger<ControllerBase>();
            // Logged under the ControllerBase category.
            logger.Error(ex);

            return new JsonResult
                   {
                       Data =
                           new
                           {
                               message = ex.Message.Replace("\r\n", "<br>").Replace("\r", "<br>"),
                               innerException = ex.GetType().Name
                           },
                       JsonRequestBehavior = JsonRequestBehavior.AllowGet
                   };
        }

        /// <summary>
        /// Exposes the protected PartialView so a partial can be rendered by name from outside the
        /// controller.
        /// </summary>
        public PartialViewResult RenderPartial(string name)
        {
            return PartialView(name);
        }
    }
}
