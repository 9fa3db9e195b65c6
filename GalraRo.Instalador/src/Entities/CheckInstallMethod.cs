/*
 * Names the ways a package's installed state can be checked; CheckInstallJsonConverter maps each
 * one to a CheckInstall subclass.
 */
namespace GalraRo.Instalador.Entities
{
    public enum CheckInstallMethod
    {
        RegistryKey,
        InstalledApp,
        FileVersion,
        ExistingDirectory,
        DestinationDirectoryExists,
        PythonPackage
    }
}
