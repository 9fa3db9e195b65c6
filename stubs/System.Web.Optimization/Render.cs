// A small working replacement of System.Web.Optimization's Scripts and Styles written for GalraRo:
// one tag per file of the bundle named (or for the path itself when no bundle has that name).
using System.Text;

namespace System.Web.Optimization
{
    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Tags.Render("<script src=\"{0}\"></script>", paths);
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Tags.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths);
        }
    }

    internal static class Tags
    {
        internal static IHtmlString Render(string formato, string[] caminhos)
        {
            var html = new StringBuilder();
            foreach (var caminho in caminhos)
            {
                var bundle = BundleTable.Bundles.GetBundleFor(caminho);
                foreach (var arquivo in bundle != null ? bundle.ArquivosIncluidos() : new[] { caminho })
                {
                    var url = arquivo.StartsWith("~") ? VirtualPathUtility.ToAbsolute(arquivo) : arquivo;
                    html.AppendLine(string.Format(formato, HttpUtility.HtmlAttributeEncode(url)));
                }
            }
            return new HtmlString(html.ToString());
        }
    }
}
