/*
 * Creates the folder named by Folder when it does not exist yet; an existing folder is left as it
 * is.
 */
using GalraRo.Windows;
using System.IO;

namespace GalraRo.Instalador.Entities.Actions
{
    public class CreateFolderPackageAction : PackageAction
    {
        public string Folder { get; set; }

        public override void Execute()
        {
            if (Directory.Exists(Folder))
            {
                return;
            }

            Directory.CreateDirectory(Folder);
        }
    }
}
