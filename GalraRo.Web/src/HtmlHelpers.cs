/*
 * Lets views queue Razor templates under a section name in HttpContext.Items, so the layout can
 * write them all out later with RenderSection. AddToSection must run before RenderSection in the
 * same request.
 */
using System;
using System.Web.Mvc;
using System.Web.WebPages;

namespace GalraRo.Web
{
    public static class HtmlHelpers
    {
        public static void AddToSection(this HtmlHelper helper, string sectionName, Func<dynamic, HelperResult> template)
        {
            // A new Guid on each call keeps the keys unique, so repeated additions to one section
            // never overwrite each other.
            helper.ViewContext.HttpContext.Items[string.Format("_{0}_{1}", sectionName, Guid.NewGuid())] = template;
        }

        public static MvcHtmlString RenderSection(this HtmlHelper helper, string sectionName)
        {
            foreach (var key in helper.ViewContext.HttpContext.Items.Keys)
            {
                // Keys match on the prefix "_name_". Templates are written in the order
                // HttpContext.Items enumerates them, which is not guaranteed to be insertion
                // order.
                if (!key.ToString().StartsWith(string.Format("_{0}_", sectionName))) continue;

                var template = helper.ViewContext.HttpContext.Items[key] as Func<dynamic, HelperResult>;
                if (template != null) helper.ViewContext.Writer.Write(template(null));
            }
            // The output goes straight to the view writer, so the returned value is empty.
            return MvcHtmlString.Empty;
        }
    }
}
