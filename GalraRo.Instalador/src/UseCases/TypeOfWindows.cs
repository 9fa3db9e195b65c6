/*
 * Windows families the use cases tell apart: desktop Windows 10/11 and Windows Server.
 */
namespace GalraRo.Instalador.UseCases
{
    public enum TypeOfWindows
    {
        WINDOWS_10_11,
        WINDOWS_SERVER,
    }
}
