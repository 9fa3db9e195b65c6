/*
 * Action filter that sends desktop browsers missing from the "supportedBrowsers" configuration
 * section to an unsupported-browser page. The section's "browsers" entry is a ";"-separated list
 * of "name|minimumMajorVersion" items. A missing section or entry, mobile devices and an "Unknown"
 * browser are all accepted. The unsupported-browser page itself is always let through and receives
 * the section's "description" in ViewBag.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using GalraRo.Core;

namespace GalraRo.Web
{
    public class BrowserCheckFilter : ActionFilterAttribute
    {
        public bool BrowserSuportado(HttpBrowserCapabilitiesBase browserCapabilities)
        {
            if (browserCapabilities.Browser == "Unknown") return true; // Está rodando do próprio servidor

            var logger = Common.Logging.LogManager.GetLogger(GetType());
            // The major version is logged at Info level for every request that gets this far.
            logger.Info($"Browser Version: {browserCapabilities.MajorVersion}");

            var supportedBrowsers = ConfigurationManager.GetSection("supportedBrowsers") as NameValueCollection;
            if (supportedBrowsers == null) return true;
            if (string.IsNullOrEmpty(supportedBrowsers["browsers"])) return true;
            var browsers = supportedBrowsers["browsers"].Split(';');
            foreach (var binfo in browsers)
            {
                // Example: with "Chrome|60;Firefox", Chrome 59 is rejected, Chrome 60 is accepted,
                // and any Firefox is accepted because it has no version part. A browser name not
                // in the list falls through to false, and names are compared case-sensitively.
                var bdata = binfo.Split('|');
                if (bdata[0] != browserCapabilities.Browser) continue;
                if (bdata.Length < 2) return true;
                if (browserCapabilities.MajorVersion >= bdata[1].ToInt32()) return true;
            }
            return false;
        }

        private bool BrowserSuportado(ActionExecutingContext filterContext)
        {
            var browserCapabilities = filterContext.HttpContext.Request.Browser;
            if (browserCapabilities.IsMobileDevice) return true;
            return BrowserSuportado(browserCapabilities);
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Checking the action name first keeps the redirect target from redirecting to itself.
            var isBrowserNaoSuportado = filterContext.ActionDescriptor.ActionName == "BrowserNaoSuportado";
            // Sempre retorna true pra quando estiver acessando a página BrowserNaoSuportado
            if (isBrowserNaoSuportado || BrowserSuportado(filterContext))
            {
                if (isBrowserNaoSuportado)
                {
                    // Envia lista de browsers suportados para a página de não suporte
                    var supportedBrowsers = ConfigurationManager.GetSection("supportedBrowsers") as NameValueCollection;
                    if (supportedBrowsers != null && !string.IsNullOrEmpty(supportedBrowsers["description"]))
                        filterContext.Controller.ViewBag.BrowsersSuportados = supportedBrowsers["description"];
                }
                // Only on this path does the base filter run.
                base.OnActionExecuting(filterContext);
            }
            else
            {
                // Mandar pra página de não suporte
                filterContext.HttpContext.Response.Redirect("~/Comum/BrowserNaoSuportado/");
            }
        }
    }
}
