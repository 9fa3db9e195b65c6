/*
 * Serves shared page fragments (menu and breadcrumb), a page for unsupported browsers, and a
 * per-branch logo stylesheet built from a template. It also logs JavaScript errors that the
 * browser reports.
 */
using GalraRo.Web;
using System.IO;
using System.Web.Mvc;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Orcamento.Web.Base;
using GalraRo.Spring.Services;
using RazorEngine;
using GalraRo.Web.Exceptions;
using GalraRo.Core.Exceptions;

namespace GalraRo.Orcamento.Web.Controllers
{
    public class ComumController : ControllerBase
    {
        // GET: Comum
        public PartialViewResult _Menu()
        {
            return PartialView("_Menu");
        }

        public PartialViewResult _Migalha()
        {
            return PartialView("_Migalha");
        }

        public string EstiloLogo()
        {
            // Without a branch configuration in session, the action returns null, which MVC writes
            // out as an empty response body.
            if (ConfiguracaoFilial == null)
            {
                return null;
            }

            Response.ContentType = "text/css";
            // The CSS file is treated as a Razor template, and RazorEngine fills it with the
            // session's ConfiguracaoFilial as the model. This lets branch settings appear inside
            // the generated rules.
            var template = System.IO.File.ReadAllText(Server.MapPath("/Content/estiloLogo.css"));

            return Razor.Parse(template, ConfiguracaoFilial);
        }

        public ActionResult BrowserNaoSuportado()
        {
            return View();
        }

        [HttpPost]
        public void LogJavaScriptError(ErrorData errorData)
        {
            // Wraps the posted error details in an exception only so they can go through the
            // server's exception logging; the browser gets no content back.
            var jsException = new JavaScriptException(errorData.Error, errorData.Url, errorData.Line, errorData.Col, errorData.Stack);
            jsException.LogException();
        }

   
    }
}
