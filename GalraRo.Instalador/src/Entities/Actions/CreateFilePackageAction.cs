/*
 * Ensures FileName exists as a file, creating any missing parent folders first; an existing file
 * keeps its content and an empty FileName is ignored.
 */
using System.IO;
using GalraRo.Windows;

namespace GalraRo.Instalador.Entities.Actions
{
    public class CreateFilePackageAction : PackageAction 
    {
        public string FileName { get; set; }

        public override void Execute()
        {
            if (string.IsNullOrEmpty(FileName))
            {
                return;
            }

            var directory = Path.GetDirectoryName(FileName);

            if (Directory.Exists(directory) == false)
            {
                Directory.CreateDirectory(directory);
            }

            if (File.Exists(FileName) == false)
            {
                // Disposing the stream that File.Create returns releases the file handle at once.
                File.Create(FileName).Dispose();
            }
        }
    }
}
