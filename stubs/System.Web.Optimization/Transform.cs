// A small replacement of System.Web.Optimization's transform types written for GalraRo: what a
// bundle transform (GalraRo.Web LessTransform, GZipTransform) reads and writes. Bundles here are written as
// one tag per file, so no transform is run by this replacement.
using System.Collections.Generic;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public interface IBundleTransform
    {
        void Process(BundleContext context, BundleResponse response);
    }

    public class BundleContext
    {
        public BundleContext(HttpContextBase context)
        {
            HttpContext = context;
        }

        public HttpContextBase HttpContext { get; }
    }

    public class BundleResponse
    {
        public string Content { get; set; }

        public string ContentType { get; set; }

        public IEnumerable<BundleFile> Files { get; set; }
    }

    public class BundleFile
    {
        public BundleFile(string includedVirtualPath, VirtualFile file)
        {
            IncludedVirtualPath = includedVirtualPath;
            VirtualFile = file;
        }

        public string IncludedVirtualPath { get; }

        public VirtualFile VirtualFile { get; }
    }
}
