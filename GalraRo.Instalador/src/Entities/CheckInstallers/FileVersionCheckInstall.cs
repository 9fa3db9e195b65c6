/*
 * Reads the version details of FileName inside the installed folder and lets CheckExpression
 * decide, through Evaluator, whether they count as installed. A missing folder or file, or any
 * exception while evaluating, gives false.
 */
using GalraRo.Core;
using System.Diagnostics;
using System.IO;

namespace GalraRo.Instalador.Entities.CheckInstallers
{
    public class FileVersionCheckInstall : CheckInstall
    {
        public string FileName { get; set; }

        public override bool IsInstalled()
        {
            var destinationFolder = Package.GetInstalledFolder();
            if (string.IsNullOrEmpty(destinationFolder))
            {
                return false;
            }

            var installedFile = Path.Combine(destinationFolder, FileName);
            if (File.Exists(installedFile) == false)
            {
                return false;
            }

            var versionInfo = FileVersionInfo.GetVersionInfo(installedFile);

            // The expression sees the file's FileVersionInfo as Info and the package as Package.
            var encapsulated = new {Info = versionInfo, Package};

            var evaluator = new Evaluator(CheckExpression, encapsulated);

            try
            {
                return evaluator.Execute<bool>();
            }
            catch
            {
                return false;
            }
        }
    }
}
