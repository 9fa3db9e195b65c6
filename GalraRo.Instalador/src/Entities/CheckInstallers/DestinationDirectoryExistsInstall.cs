/*
 * Treats the package as installed when its installed folder exists and every RequiredFiles entry
 * is in it.
 */
using System.IO;

namespace GalraRo.Instalador.Entities.CheckInstallers
{

    public class DestinationDirectoryExistsInstall : CheckInstall
    {
        public override bool IsInstalled()
        {
            return Directory.Exists(Package.GetInstalledFolder()) && RequiredFilesExist();
        }
    }
}
