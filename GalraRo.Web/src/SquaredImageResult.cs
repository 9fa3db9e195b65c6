/*
 * Writes the bytes that ImageHelper.GetResizedImageBytesFromUrl returns for the URL, width and
 * height to the response, typed by the URL's file name.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;
using GalraRo.Core.Drawing;

namespace GalraRo.Web
{
    public class SquaredImageResult : ActionResult
    {

        public SquaredImageResult(string url, int width, int height)
        {
            Url = url;
            Width = width;
            Height = height;
        }

        public int Height { get; set; }
        public string Url { get; set; }
        public int Width { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            var imageResult = ImageHelper.GetResizedImageBytesFromUrl(Url, Width, Height);

            // A null result ends execution without writing anything, so the response keeps its
            // defaults.
            if (imageResult == null)
                return;

            HttpResponseBase response = context.HttpContext.Response;
            response.ContentType = MimeMapping.GetMimeMapping(Path.GetFileName(Url));
            response.OutputStream.Write(imageResult, 0, imageResult.Length);
            // The whole buffer is written in one call, then the response is ended.
            response.End();
        }
    }
}
