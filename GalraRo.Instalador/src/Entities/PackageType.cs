/*
 * Kinds of package the installer tells apart.
 */
namespace GalraRo.Instalador.Entities
{
    public enum PackageType
    {
        Installer,
        Copy,
        Directory,
        PythonPackage
    }
}
