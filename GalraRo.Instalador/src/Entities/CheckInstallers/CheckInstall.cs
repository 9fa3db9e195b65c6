/*
 * Base of the installed-state checks: subclasses implement IsInstalled and may reuse
 * RequiredFilesExist, which tests that every listed file is present under the package's installed
 * folder.
 */
using GalraRo.Instalador.Entities.CheckInstallers;
using GalraRo.Windows;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GalraRo.Instalador.Entities.CheckInstallers
{
    public abstract class CheckInstall
    {
        public abstract bool IsInstalled();

        public CheckInstallMethod Method { get; set; }

        public string CheckExpression { get; set; }

        public IList<RegistryPath> RegistryPaths { get; set; } = new List<RegistryPath>();

        public IList<string> RequiredFiles { get; set; } = new List<string>();
        public Package Package { get; set; }

        protected bool RequiredFilesExist()
        {
            // With no required files the check passes; with some, it fails when the installed
            // folder is empty or missing, and e.g. bin\a.dll is looked for at {installed
            // folder}\bin\a.dll.
            if (RequiredFiles == null || RequiredFiles.Any() == false)
            {
                return true;
            }

            var installedFolder = Package.GetInstalledFolder();
            if (string.IsNullOrEmpty(installedFolder) || Directory.Exists(installedFolder) == false)
            {
                return false;
            }

            return RequiredFiles.All(file => File.Exists(Path.Combine(installedFolder, file)));
        }
    }
}
