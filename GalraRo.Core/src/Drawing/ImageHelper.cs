using System.Drawing;
using System.IO;

namespace GalraRo.Core.Drawing
{
    public static class ImageHelper
    {
        /// <summary>
        /// Downloads the image at the url and draws it, keeping its proportions, centred on a
        /// canvas of width x height, in the image's own format. Returns null when the url gives
        /// no image.
        /// </summary>
        public static byte[] GetResizedImageBytesFromUrl(string url, int width, int height)
        {
            byte[] bytes;

            try
            {
                using (var client = new System.Net.WebClient())
                    bytes = client.DownloadData(url);
            }
            catch (System.Net.WebException)
            {
                return null;
            }

            using (var original = Image.FromStream(new MemoryStream(bytes)))
            using (var canvas = new Bitmap(width, height))
            using (var output = new MemoryStream())
            {
                var escala = System.Math.Min((double)width / original.Width, (double)height / original.Height);
                var largura = (int)(original.Width * escala);
                var altura = (int)(original.Height * escala);

                using (var graphics = Graphics.FromImage(canvas))
                    graphics.DrawImage(original, (width - largura) / 2, (height - altura) / 2, largura, altura);

                canvas.Save(output, original.RawFormat);
                return output.ToArray();
            }
        }
    }
}
