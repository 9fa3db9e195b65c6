/*
 * Target processor architectures, 64-bit or 32-bit.
 */
namespace GalraRo.Instalador.Entities
{
    public enum Platform
    {
        x64,
        x86
    }
}
