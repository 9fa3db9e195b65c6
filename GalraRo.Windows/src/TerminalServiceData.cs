/*
 * Carries a session's user name and client machine name, as filled in by
 * WindowsHelper.GetTerminalServiceData.
 */
namespace GalraRo.Windows
{
    public class TerminalServiceData
    {
        public string UserName { get; set; }
        public string MachineName { get; set; }
    }
}
