/*
 * Maps the extension of a file name to a media type string through a fixed switch table.
 */
using System.IO;

namespace GalraRo.Core.Net
{
    public static class Extensions
    {
        public static string GetMediaTypeNameFromFile(this string fileName)
        {
            // Matching is case-sensitive, so ".JPG" falls through to the default; an unknown or
            // missing extension yields an empty string, not null.
            switch (Path.GetExtension(fileName))
            {
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".tif":
                case ".tiff": return "image/tiff";
                case ".gif": return "image/gif";
                case ".pdf": return "application/pdf";
                case ".rtf": return "application/rtf";
                case ".zip": return "application/zip";
                case ".soap": return "application/soap+xml";
                case ".html": return "text/html";
                case ".txt": return "text/plain";
                case ".xml": return "text/xml";
                default: return string.Empty;
            }
        }
    }
}
