/*
 * Values of an action's type property; PackageActionJsonConverter picks the action class from
 * them.
 */
namespace GalraRo.Instalador.Entities
{
    public enum PackageActionType
    {
        StartWindowsService,
        StopWindowsService,
        DownloadAndCopy,
        ExecutePowerShell,
        CreateFolder,
        CreateFile
    }
}
