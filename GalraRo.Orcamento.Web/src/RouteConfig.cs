/*
 * Maps the short URLs /autenticar and /configurar before the conventional controller/action/id
 * route. Routes match first to last, and the default pattern would otherwise read "autenticar" as
 * a controller name.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace GalraRo.Orcamento.Web
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Keeps .axd handler requests out of MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                 name: "autenticar", url: "autenticar", defaults: new { controller = "Usuario", action = "Autenticar" }
            );

            routes.MapRoute(
                name: "configurar", url: "configurar", defaults: new { controller = "Configuracoes", action = "Index" }
            );

            routes.MapRoute(
                name: "Default", url: "{controller}/{action}/{id}", defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );

        }
    }
}
