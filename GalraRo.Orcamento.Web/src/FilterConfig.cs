/*
 * Registers filters that apply to every action: a browser check, and MVC's standard error-view
 * handler.
 */
using System.Web;
using System.Web.Mvc;
using GalraRo.Web;

namespace GalraRo.Orcamento.Web
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new BrowserCheckFilter());
            filters.Add(new HandleErrorAttribute());
        }
    }
}
