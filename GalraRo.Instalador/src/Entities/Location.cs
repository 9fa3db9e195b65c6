/*
 * Where a package file is fetched from: embedded, a local file, or a remote host.
 */
namespace GalraRo.Instalador.Entities
{
    public enum Location
    {
        Embedded,
        LocalFile,
        Remote
    }
}
