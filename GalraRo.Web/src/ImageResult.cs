/*
 * Streams a caller-supplied image to the HTTP response, with the content type inferred from the
 * file name's extension via MimeMapping.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace GalraRo.Web
{

    public class ImageResult : ActionResult
    {

        public ImageResult(Stream imageStream, string fileName)
        {
            if (imageStream == null)
                throw new ArgumentNullException(nameof(imageStream));
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            ImageStream = imageStream;
            FileName = fileName;
        }

        public string FileName { get; }

        public Stream ImageStream { get; }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            HttpResponseBase response = context.HttpContext.Response;
            response.ContentType = MimeMapping.GetMimeMapping(FileName);

            // Copies in 4 KB chunks until Read returns 0; the stream is read from its current
            // position and is not disposed here.
            byte[] buffer = new byte[4096];
            while (true)
            {
                int read = ImageStream.Read(buffer, 0, buffer.Length);
                if (read == 0)
                {
                    break;
                }
                response.OutputStream.Write(buffer, 0, read);
            }
            // Ends the response after the copy, so nothing further is written for this request.
            response.End();
        }
    }
}
