// A small working replacement of System.Web.Optimization written for GalraRo: bundles name the
// files they include (exact paths, "*" and "{version}" wildcards, whole folders by pattern) and
// Scripts.Render / Styles.Render write one tag per included file, in the order included, as the
// library does with optimizations off. Files are looked up under the web app's folder
// (HostingEnvironment.MapPath); a path that finds no file gives no tag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class Bundle
    {
        private readonly List<KeyValuePair<string, string>> _itens = new List<KeyValuePair<string, string>>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; }

        public Bundle Include(params string[] virtualPaths)
        {
            foreach (var caminho in virtualPaths)
                _itens.Add(new KeyValuePair<string, string>(caminho, null));
            return this;
        }

        public Bundle IncludeDirectory(string directoryVirtualPath, string searchPattern)
        {
            _itens.Add(new KeyValuePair<string, string>(directoryVirtualPath.TrimEnd('/'), searchPattern));
            return this;
        }

        /// <summary>Virtual paths ("~/...") of the files included, each once, in the order included.</summary>
        internal IEnumerable<string> ArquivosIncluidos()
        {
            var vistos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in _itens)
            {
                string diretorio = item.Value != null ? item.Key : item.Key.Substring(0, Math.Max(item.Key.LastIndexOf('/'), 0));
                string padrao = item.Value ?? item.Key.Substring(item.Key.LastIndexOf('/') + 1);
                foreach (var arquivo in Procurar(diretorio, padrao))
                    if (vistos.Add(arquivo)) yield return arquivo;
            }
        }

        private static IEnumerable<string> Procurar(string diretorio, string padrao)
        {
            string fisico = HostingEnvironment.MapPath(diretorio.Length == 0 ? "~" : diretorio);
            if (fisico == null || !Directory.Exists(fisico))
                return Enumerable.Empty<string>();

            var regex = new Regex("^" + Regex.Escape(padrao).Replace(@"\*", ".*").Replace(@"\{version}", @"\d+(\.\d+)*(-[0-9A-Za-z.-]+)?") + "$", RegexOptions.IgnoreCase);
            var nomes = Directory.GetFiles(fisico).Select(System.IO.Path.GetFileName).Where(n => regex.IsMatch(n)).ToList();

            // A wildcard that finds both x.js and x.min.js takes x.js; editor helper files are left out.
            return nomes
                .Where(n => !n.EndsWith("-vsdoc.js", StringComparison.OrdinalIgnoreCase) && !n.EndsWith(".intellisense.js", StringComparison.OrdinalIgnoreCase))
                .Where(n => !Regex.IsMatch(n, @"\.min\.(js|css)$", RegexOptions.IgnoreCase) || !nomes.Contains(Regex.Replace(n, @"\.min(\.(js|css))$", "$1", RegexOptions.IgnoreCase), StringComparer.OrdinalIgnoreCase))
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .Select(n => diretorio + "/" + n);
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection
    {
        private readonly List<Bundle> _bundles = new List<Bundle>();

        public void Add(Bundle bundle)
        {
            _bundles.RemoveAll(b => string.Equals(b.Path, bundle.Path, StringComparison.OrdinalIgnoreCase));
            _bundles.Add(bundle);
        }

        public Bundle GetBundleFor(string bundleVirtualPath)
        {
            return _bundles.FirstOrDefault(b => string.Equals(b.Path, bundleVirtualPath, StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();

        /// <summary>Kept for the code that reads it; tags are always written one per file.</summary>
        public static bool EnableOptimizations { get; set; }
    }
}
