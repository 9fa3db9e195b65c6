/*
 * Treats a DirectoryPackage as installed when its Directory exists; any other package type throws,
 * because only that type has a Directory to test.
 */
using System;
using System.IO;

namespace GalraRo.Instalador.Entities.CheckInstallers
{
    public class ExistingDirectoryCheckInstall : CheckInstall
    {
        public override bool IsInstalled()
        {
            if (!(Package is DirectoryPackage))
            {
                throw new Exception("Necessário que tipo do pacote seja directory");
            }

            return Directory.Exists((Package as DirectoryPackage)?.Directory);
        }
    }
}
