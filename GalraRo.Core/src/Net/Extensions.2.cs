/*
 * Maps a file name's extension to a MIME media type string and falls back to an empty string for
 * any extension not listed.
 */
using System.IO;

namespace GalraRo.Core.Net
{
    public static class Extensions
    {
        public static string GetMediaTypeNameFromFile(this string fileName)
        {
            var extension = Path.GetExtension(fileName);
            // The match is case-sensitive and includes the dot, so "photo.JPG" or a name with no
            // extension returns an empty string.
            switch (extension)
            {
                // images
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                case ".tiff":
                case ".tif":
                    return "image/tiff";
                case ".gif":
                    return "image/gif";

                // file
                case ".pdf":
                    return "application/pdf";
                case ".rtf":
                    return "application/rtf";
                case ".zip":
                    return "application/zip";
                case ".soap":
                    return "application/soap+xml";

                // text
                case ".html":
                    return "text/html";
                case ".txt":
                    return "text/plain";

                //xml
                case ".xml":
                    return "text/xml";

                // other
                default:
                    return string.Empty;
            }
        }
    }
}
