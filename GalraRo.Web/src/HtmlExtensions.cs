/*
 * Lets Razor views defer markup. Template stores a helper delegate in the request's
 * HttpContext.Items under a prefixed key that sorts in registration order. RenderTemplates later
 * writes every stored delegate whose key starts with a given prefix, in that order.
 * BodyHtml/RenderBodyHtmls and Script/RenderScripts are paired wrappers over the _bodyhtml_ and
 * _script_ groups, so registration must happen before the matching render call in the same
 * request. All helpers write straight to the view writer and return an empty string.
 */
using System;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GalraRo.Web
{
    public static class HtmlExtensions
    {
        /// <summary>
        /// Process-wide counter shared by all requests; Interlocked keeps each value unique across
        /// threads, and the zero-padded value makes keys sort in registration order.
        /// </summary>
        private static long _templateSequence;

        public static MvcHtmlString BodyHtml(this HtmlHelper htmlHelper, Func<dynamic, HelperResult> template, string prefix = null)
        {
            // With a null prefix, string.Format yields "_bodyhtml_", so unprefixed and prefixed
            // calls go into separate key groups.
            return htmlHelper.Template(template, string.Format("{0}_bodyhtml_", prefix));
        }

        public static IHtmlString RenderBodyHtmls(this HtmlHelper htmlHelper, string prefix = null)
        {
            return htmlHelper.RenderTemplates(string.Format("{0}_bodyhtml_", prefix));
        }

        public static IHtmlString RenderScripts(this HtmlHelper htmlHelper, string prefix = null)
        {
            return htmlHelper.RenderTemplates(string.Format("{0}_script_", prefix));
        }

        public static IHtmlString RenderTemplate(this HtmlHelper htmlHelper, Func<dynamic, HelperResult> template)
        {
            if (template == null)
                return MvcHtmlString.Empty;

            htmlHelper.ViewContext.Writer.Write(template(null));

            return MvcHtmlString.Empty;
        }

        public static IHtmlString RenderTemplates(this HtmlHelper htmlHelper, string prefix)
        {
            // Keys are copied with ToList before rendering and sorted ordinally, so the
            // fixed-width sequence decides output order, e.g. "_script_0000000000000000002_" after
            // "_script_0000000000000000001_".
            foreach (var key in htmlHelper.ViewContext.HttpContext.Items.Keys.Cast<object>().OrderBy(k => k.ToString(), StringComparer.Ordinal).ToList())
            {
                // A null or empty prefix renders every stored template, whatever its group.
                if (!string.IsNullOrEmpty(prefix) && !key.ToString().StartsWith(prefix))
                    continue;

                // Items may hold unrelated values; only entries that are Func<object,
                // HelperResult> are rendered, and others are skipped silently.
                var template = htmlHelper.ViewContext.HttpContext.Items[key] as Func<object, HelperResult>;
                if (template != null)
                    htmlHelper.ViewContext.Writer.Write(template(null));

            }

            return MvcHtmlString.Empty;
        }

        public static MvcHtmlString Script(this HtmlHelper htmlHelper, Func<dynamic, HelperResult> template, string prefix = null)
        {
            return htmlHelper.Template(template, string.Format("{0}_script_", prefix));
        }

        public static MvcHtmlString Template(this HtmlHelper htmlHelper, Func<dynamic, HelperResult> template, string prefix)
        {
            // Key is prefix, 19-digit sequence and a GUID, e.g. "_script_0000000000000000007_"
            // followed by a GUID; the fixed width keeps ordinal order equal to numeric order.
            htmlHelper.ViewContext.HttpContext.Items[string.Format("{0}{1:D19}_{2}", prefix, Interlocked.Increment(ref _templateSequence), Guid.NewGuid())] = template;
            return MvcHtmlString.Empty;
        }

        public static IHtmlString ToJson(this HtmlHelper htmlHelper, object instance)
        {
            // Dates are written in ISO 8601 form, and the JSON is emitted raw, without HTML
            // encoding.
            var converter = new IsoDateTimeConverter();
            return htmlHelper.Raw(JsonConvert.SerializeObject(instance, converter));

        }

        public static MvcHtmlString ValidationCritica(this HtmlHelper htmlHelper)
        {
            return new MvcHtmlString(@"<div id=""mensagem"" class=""none""></div>");
        }


    }
}
