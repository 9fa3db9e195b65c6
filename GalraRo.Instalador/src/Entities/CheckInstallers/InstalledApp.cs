/*
 * Looks the package up among uninstall entries in the 32-bit registry view, under the WOW6432Node
 * and native paths appended on each call. It reports installed when the recorded version compares
 * at least equal to Package.Version, the required files exist and, for the Python installer
 * package, python.exe is present. A ClassKey subkey, when found, settles the result on the Python
 * check alone.
 */
using GalraRo.Core;
using GalraRo.Windows;
using Microsoft.Win32;
using System.IO;

namespace GalraRo.Instalador.Entities.CheckInstallers
{
    public class InstalledApp : CheckInstall
    {
        public override bool IsInstalled()
        {
            RegistryPaths.Add(new RegistryPath()
            {
                Root = "LocalMachine",
                Path = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall",
                KeyName = "DisplayName",
                KeyVersion = "DisplayVersion"
            });

            RegistryPaths.Add(new RegistryPath()
            {
                Root = "LocalMachine",
                Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
                KeyName = "DisplayName",
                KeyVersion = "DisplayVersion"
            });

            foreach (var registryPath in RegistryPaths)
            {
                if (!string.IsNullOrEmpty(Package.ClassKey) && registryPath.Root.HasSubKey(registryPath.Path + @"\" + Package.ClassKey, RegistryView.Registry32))
                    return _CheckForPython();

                // Searches the KeyName value for Package.Name, then for AlternateName; a path
                // where neither matches is skipped and the next one is tried.
                var entry = registryPath.Root.GetRegistryEntry(registryPath.Path, registryPath.KeyName, Package.Name, RegistryView.Registry32);
                if (entry == null)
                {
                    if (!string.IsNullOrEmpty(Package.AlternateName))
                    {
                        entry = registryPath.Root.GetRegistryEntry(registryPath.Path, registryPath.KeyName, Package.AlternateName, RegistryView.Registry32);
                    }

                    if (entry == null)
                    {
                        continue;
                    }
                }

                var version = entry.GetValue(registryPath.KeyVersion);

                // The first path with a matching entry decides the result, so later paths are not
                // consulted even when this one fails.
                return _CheckForPython() && PythonInstallerMaintenance.CompareVersionText(version.ToString(), Package.Version) >= 0 && RequiredFilesExist();
            }

            return false;
        }

        /// <summary>
        /// Para o pacote instalador do python, verifica se o executável existe na pasta esperada
        /// </summary>
        /// <returns></returns>
        private bool _CheckForPython()
        {
            if (!PythonInstallerMaintenance.IsPythonInstallerPackage(Package))
                return true;

            // The Python executable is expected at this one fixed path.
            return File.Exists(@"C:\galraroWeb\python\python.exe");
        }
    }
}
