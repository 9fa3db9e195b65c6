/*
 * Describes where InstalledApp searches: the root name, the subkey path, and the value names that
 * hold the display name and version.
 */
namespace GalraRo.Instalador.Entities.CheckInstallers
{
    public class RegistryPath
    {
        public string Root { get; set; }

        public string Path { get; set; }

        public string KeyName { get; set; }

        public string KeyVersion { get; set; }
    }
}
