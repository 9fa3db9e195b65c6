/*
 * Queries the local machine for session and user details. Terminal Services sessions come from
 * Cassia, the signed-in user from WMI or from quser run in PowerShell, and a service's install
 * folder from the registry. The enum and the two sequential structs mirror native Win32 types in
 * the form the WTSQuerySessionInformation and CreateProcessAsUser declarations expect. Each method
 * creates its own manager, searcher, runspace or registry key per call, so the methods share no
 * state.
 */
using Cassia;
using Common.Logging;
using Microsoft.Win32;
using System;
using System.Management;
using System.Linq;
using System.Runtime.InteropServices;
using System.Management.Automation.Runspaces;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Text;
using System.IO;

namespace GalraRo.Windows
{
    //https://docs.microsoft.com/en-us/windows/desktop/api/wtsapi32/nf-wtsapi32-wtsquerysessioninformationa
    public enum WTS_INFO_CLASS
    {
        /// <summary>
        /// A null-terminated string that contains the name of the client.
        /// </summary>
        WTSClientName = 10,
        /// <summary>
        /// A null-terminated string that contains the IP address of the client. 
        /// For more information, see Remarks.
        /// </summary>
        WTSClientAddress = 14,
        /// <summary>
        /// A null-terminated string that contains the name of the user associated with the session.
        /// </summary>
        WTSUserName = 5,
        /// <summary>
        /// A null-terminated string that contains the name of the domain to which the logged-on user belongs.
        /// </summary>
        WTSDomainName = 7
    }

    //https://docs.microsoft.com/en-us/windows/desktop/api/processthreadsapi/ns-processthreadsapi-startupinfoa
    [StructLayout(LayoutKind.Sequential)]
    public struct STARTUPINFO
    {
        /// <summary>
        /// LayoutKind.Sequential keeps these fields in the native STARTUPINFO order, so none may be
        /// reordered or removed. Win32 expects cb to hold the structure's size in bytes, such as
        /// Marshal.SizeOf of this struct, before the structure is passed.
        /// </summary>
        public UInt32 cb;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpReserved;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpDesktop;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpTitle;
        public UInt32 dwX;
        public UInt32 dwY;
        public UInt32 dwXSize;
        public UInt32 dwYSize;
        public UInt32 dwXCountChars;
        public UInt32 dwYCountChars;
        public UInt32 dwFillAttribute;
        public UInt32 dwFlags;
        public UInt16 wShowWindow;
        public UInt16 cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }

    //https://docs.microsoft.com/en-us/windows/desktop/api/processthreadsapi/ns-processthreadsapi-process_information
    [StructLayout(LayoutKind.Sequential)]
    public struct PROCESS_INFORMATION
    {
        /// <summary>
        /// CreateProcessAsUser fills this on success; per Win32 the hProcess and hThread handles
        /// then belong to the caller, who must close them.
        /// </summary>
        public IntPtr hProcess;
        public IntPtr hThread;
        public int dwProcessId;
        public int dwThreadId;
    }

    public static class WindowsHelper
    {
        // Import the Wtsapi32.dll and define the method we will use
        [DllImport("Wtsapi32.dll", EntryPoint = "WTSQuerySessionInformation")]
        private static extern bool WTSQuerySessionInformation(IntPtr hServer, int sessionId, WTS_INFO_CLASS wtsInfoClass, out IntPtr ppBuffer, out uint pBytesReturned);

        //https://docs.microsoft.com/en-us/windows/desktop/api/processthreadsapi/nf-processthreadsapi-createprocessasusera
        [DllImport("advapi32.dll", EntryPoint = "CreateProcessAsUser", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CreateProcessAsUser(
            IntPtr hToken,
            string lpApplicationName,
            string lpCommandLine,
            ref IntPtr lpProcessAttributes,
            ref IntPtr lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            out PROCESS_INFORMATION lpProcessInformation
        );

        public static bool HasTerminalServiceSessions()
        {
            var terminalServicesManager = new TerminalServicesManager();
            var sessions = terminalServicesManager.GetSessions();

            // A null session list and an empty one both give false.
            return sessions != null && sessions.Count > 0;
        }

        public static TerminalServiceData GetTerminalServiceData(int? sessionId)
        {
            var terminalServicesManager = new TerminalServicesManager();
            var sessions = terminalServicesManager.GetSessions();
            // A requested id is searched for only when the session list is non-null, and an absent
            // id yields null. Without an id, or when the list is null, the current session is
            // used.
            var session = sessionId.HasValue && sessions != null ? sessions.FirstOrDefault(s => s.SessionId == sessionId.Value) : terminalServicesManager.CurrentSession;
            // Only sessions with a client name are written to the console and to the logger, the
            // logger at Error level.
            if (session != null && !string.IsNullOrEmpty(session.ClientName))
            {
                Console.WriteLine("UserName: {0}", session.UserName);
                Console.WriteLine("MachineName: {0}", session.ClientName);

                var logger = LogManager.GetLogger(typeof(WindowsHelper));
                logger.Error(string.Format("UserName: {0}", session.UserName));
                logger.Error(string.Format("MachineName: {0}", session.ClientName));
            }

            return session != null ? new TerminalServiceData() { UserName = session.UserName, MachineName = session.ClientName } : null;
        }

        public static string GetCurrentUserName()
        {
            ManagementScope oMs = new ManagementScope("\\\\.\\root\\cimv2");
            ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_ComputerSystem");
            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
            ManagementObjectCollection oReturnCollection = oSearcher.Get();
            // Takes the first non-empty UserName among the Win32_ComputerSystem instances in the
            // local WMI namespace, or null when none has one.
            var user = oReturnCollection.Cast<ManagementObject>().Select(mo => mo["UserName"] == null ? null : mo["UserName"].ToString()).FirstOrDefault(u => !string.IsNullOrEmpty(u));
            string[] domainUser = !string.IsNullOrEmpty(user) ? user.Split(new char[] { '\\' }) : null;

            return domainUser != null && domainUser.Length > 1 ? domainUser[1] : user;
        }

        /// <summary>
        /// Parses quser output and expects the session id in the third space-separated column. A
        /// line without a session name shifts the columns, and the id is then read from the
        /// second column.
        /// </summary>
        public static string GetUserName(int sessionId)
        {
            // Any exception from the runspace, quser or the parsing is swallowed, and the method
            // falls through to return an empty string.
            try
            {
                Runspace runspace = RunspaceFactory.CreateRunspace();
                runspace.Open();
                // PowerShell Standard (the served reference) has no Pipeline: the PowerShell class runs the same commands in this runspace.
                PowerShell pipeline = PowerShell.Create(); pipeline.Runspace = runspace;
                pipeline.Commands.AddScript("Quser");
                pipeline.Commands.AddCommand("Out-String");
                // Out-String renders the quser table as text objects, whose strings are joined
                // line by line below.
                Collection<PSObject> resultsCollection = pipeline.Invoke();
                runspace.Close();

                StringBuilder stringBuilder = new StringBuilder();
                foreach (PSObject obj in resultsCollection)
                {
                    stringBuilder.AppendLine(obj.ToString());
                }

                // Skip(1) drops the header row, and each remaining row is split on runs of spaces.
                foreach (var line in stringBuilder.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
                {
                    var columns = line.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    int id;
                    // For ">user console 1 Active", column 2 is "1". For "user 2 Disc", column 2
                    // fails to parse and column 1 gives 2. A row with fewer than three columns
                    // throws here, and the catch turns that into an empty result.
                    if ((int.TryParse(columns[2].Trim(), out id) || int.TryParse(columns[1].Trim(), out id)) && id == sessionId)
                    {
                        // Removes the ">" that quser puts before the calling session's user name.
                        return columns[0].Replace(">", string.Empty).Trim();
                    }
                }

                // When no row matches, an empty string is returned.
                return string.Empty;
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        public static string GetWindowsServiceFolder(string serviceName)
        {
            string keyPath = $@"SYSTEM\CurrentControlSet\Services\{serviceName}";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                // Quotes are stripped from the service's ImagePath before its directory is taken:
                // "C:\Svc\app.exe" -r becomes C:\Svc\app.exe -r and yields C:\Svc.
                var imagePath = key?.GetValue("ImagePath")?.ToString()?.Replace("\"", string.Empty);
                // A missing service key or ImagePath value returns null; the using block disposes
                // the key opened here.
                if (string.IsNullOrEmpty(imagePath))
                    return null;

                return Path.GetDirectoryName(imagePath);
            }
        }
    }
}
