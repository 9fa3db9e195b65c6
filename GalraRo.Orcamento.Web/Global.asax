<%@ Application Language="C#" %>
<script runat="server">
    // Starts the quote web app: 049's routes, global filters and bundles.
    protected void Application_Start()
    {
        GalraRo.Orcamento.Web.RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);
        GalraRo.Orcamento.Web.FilterConfig.RegisterGlobalFilters(System.Web.Mvc.GlobalFilters.Filters);
        GalraRo.Orcamento.Web.BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
    }
</script>
