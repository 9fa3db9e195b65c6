using Microsoft.Win32;

namespace GalraRo.Instalador.UseCases
{
    public class CheckTypeOfWindows
    {
        /// <summary>
        /// The edition by the registry's ProductName ("Windows Server 2019 ...", "Windows 10 Pro").
        /// </summary>
        public TypeOfWindows _() =>
            ((Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null) as string) ?? "").Contains("Server")
                ? TypeOfWindows.WINDOWS_SERVER
                : TypeOfWindows.WINDOWS_10_11;
    }
}
