/*
 * Fetches an image from a remote URL and relays its bytes to the current response. The content
 * type is chosen from the file name at the end of the URL.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace GalraRo.Web
{
    public class ProxyImageResult : ActionResult
    {
        public ProxyImageResult(string url)
        {
            Url = url;
        }

        public string Url { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            // The request runs synchronously while the result executes; a failing request throws
            // from GetResponse before any header is set.
            var req = WebRequest.Create(Url);
            HttpResponseBase response = context.HttpContext.Response;
            using (var webRes = req.GetResponse())
            using (var res = webRes.GetResponseStream())
            {
                if (res == null)
                    throw new Exception("Url returns no data");

                // The content type comes from the URL text, not from the remote response's header;
                // e.g. a URL ending in photo.png gives image/png.
                response.ContentType = MimeMapping.GetMimeMapping(Path.GetFileName(Url));

                byte[] buffer = new byte[4096];
                while (true)
                {
                    int read = res.Read(buffer, 0, buffer.Length);
                    if (read == 0)
                    {
                        break;
                    }
                    response.OutputStream.Write(buffer, 0, read);
                }
            }

            response.End();
        }
    }
}
