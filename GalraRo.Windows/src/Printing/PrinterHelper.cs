/*
 * Sends one image to a named printer as a single-page print job. A PrintDocument is set up with
 * the printer and job name, its PrintPage handler draws the image, and Print() starts the job,
 * which raises that handler.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace GalraRo.Windows.Printing
{
    public static class PrinterHelper
    {
        public static void PrintImage(string printerName, string documentName, Image image)
        {
            var documentImagem = new PrintDocument
            {
                DocumentName = documentName,
                PrinterSettings =
                {
                    PrinterName = printerName
                }
            };

            // HasMorePages stays false, so the job ends after this page. The image is drawn at the
            // page origin at its own Width and Height.
            documentImagem.PrintPage += (object sender, PrintPageEventArgs args) =>
            {
                args.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                args.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                args.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                args.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            };

            documentImagem.Print();
        }
    }
}
