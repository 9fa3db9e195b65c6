namespace GalraRo.Web.Filters
{
    using System.Web.Mvc;
    using GalraRo.Core;

    /// <summary>
    /// Class responsible by action filter for scripts rendering
    /// </summary>
    public class RenderScriptsFilter : ActionFilterAttribute
    {
        #region Methods

        /// <summary>
        /// Called by the ASP.NET MVC framework before the action result executes.
        /// </summary>
        /// <param name="filterContext">The filter context.</param>
        public override void OnResultExecuting(ResultExecutingContext filterContext)
        {
            // Scripts render by default; a route value overrides a query-string value, which
            // overrides a form value.
            bool renderScripts = true;
            if (filterContext.RouteData.Values.ContainsKey("renderScripts"))
            {
                renderScripts = filterContext.RouteData.Values["renderScripts"].ToBoolean();
            }
            else if (!string.IsNullOrEmpty(filterContext.HttpContext.Request.QueryString["renderScripts"]))
            {
                renderScripts = filterContext.HttpContext.Request.QueryString["renderScripts"].ToBoolean();
            }
            else
            {
                // An empty or missing form field leaves scripts on; only a value that converts to
                // false turns them off.
                renderScripts = string.IsNullOrEmpty(filterContext.HttpContext.Request.Form["renderScripts"]) ||
                                filterContext.HttpContext.Request.Form["renderScripts"].ToBoolean();
            }

            filterContext.Controller.ViewBag.RenderScripts = renderScripts;
            base.OnResultExecuting(filterContext);
        }

        #endregion
    }
}
