/*
 * Gzip-compresses a bundle's text for System.Web.Optimization. The content is UTF-8 encoded,
 * compressed with SharpZipLib into memory and stored back as Base64 text. The response then gets a
 * gzip Content-Encoding header and the content type given to the constructor.
 */
using System;
using System.IO;
using System.Web.Optimization;
using ICSharpCode.SharpZipLib.GZip;

namespace GalraRo.Web
{
    public class GZipTransform : IBundleTransform
    {
        readonly string _contentType;

        public GZipTransform(string contentType)
        {
            _contentType = contentType;
        }

        public void Process(BundleContext context, BundleResponse response)
        {
            // Compress each result
            var utf8 = new System.Text.UTF8Encoding();


            var bytes = utf8.GetBytes(response.Content);


            MemoryStream ms = new MemoryStream();
            GZipOutputStream gzip = new GZipOutputStream(ms);
            gzip.Write(bytes, 0, bytes.Length);
            // Finish writes the remaining compressed data and the gzip trailer, so it must run
            // before ToArray or the buffer would hold an incomplete gzip stream.
            gzip.Finish();

            byte[] compressed = ms.ToArray();
            response.Content = Convert.ToBase64String(compressed);

            // Set Content-Encoding header
            context.HttpContext.Response.Headers["Content-Encoding"] = "gzip";
            response.ContentType = _contentType;
        }
    }
}
