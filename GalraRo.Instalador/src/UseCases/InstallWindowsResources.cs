/*
 * Runs a PowerShell script that sets up Windows features. The script is picked by Windows type and
 * sits in the executing assembly's folder. The execution policy is set for the process first, then
 * the file is unblocked, then the script runs. Handlers on the information, warning, error,
 * verbose and debug streams are attached before Invoke, so each record is passed to LogEmitted as
 * it arrives. Exceptions from the run are sent through LogEmitted instead of being thrown, and
 * Finished is raised in every case.
 */
using GalraRo.Core.Logging;
using GalraRo.Instalador.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;

namespace GalraRo.Instalador.UseCases
{

    public class InstallWindowsResources
    {
        public event Action<String> LogEmitted;
        public event Action Finished;

        /// <summary>
        /// The sender is the stream's own PSDataCollection, and e.Index points at the record just
        /// added. That record is converted to text and passed to LogEmitted.
        /// </summary>
        private void LogMessage<T>(object sender, DataAddedEventArgs e)
        {
            // Obtenha o streamObjectsReceived
            PSDataCollection<T> streamObjectsReceived = sender as PSDataCollection<T>;

            // Aqui, você pode acessar o objeto adicionado à coleção
            var currentStreamRecord = streamObjectsReceived[e.Index];

            LogEmitted(Convert.ToString(currentStreamRecord) ?? "");
        }

        public void _()
        {
            var log = new LogMU(new[] { nameof(InstallWindowsResources) });

            var scriptPath = ObterScriptPath();

            // "-Scope Process" limits the policy change to the current process.
            PowerShell
                .Create()
                .AddScript("Set-ExecutionPolicy Unrestricted -Scope Process")
                .Invoke();

            // Unblock-File clears the downloaded-file marker, so the process policy does not stop
            // the script.
            PowerShell
                .Create()
                .AddCommand("Unblock-File")
                .AddParameter("LiteralPath", scriptPath)
                .Invoke();


            var powershell = PowerShell.Create().AddCommand(scriptPath);

            powershell.Streams.Information.DataAdded += (sender, e) => LogMessage<InformationRecord>(sender, e);
            powershell.Streams.Warning.DataAdded += (sender, e) => LogMessage<WarningRecord>(sender, e);
            powershell.Streams.Error.DataAdded += (sender, e) => LogMessage<ErrorRecord>(sender, e);
            powershell.Streams.Verbose.DataAdded += (sender, e) => LogMessage<VerboseRecord>(sender, e);
            powershell.Streams.Debug.DataAdded += (sender, e) => LogMessage<DebugRecord>(sender, e);

            PSDataCollection<PSObject> outputCollection = new PSDataCollection<PSObject>();
            // The message of a failed run is logged, not rethrown, and the finally block raises
            // Finished whether or not the script succeeded.
            try
            {
                LogEmitted("Executando script " + scriptPath);

                powershell.Invoke<PSObject>(default, outputCollection);
            }
            catch (Exception e)
            {
                LogEmitted(e.Message);
            }
            finally
            {
                if (Finished != null)
                {
                    Finished();
                }
            }
        }

        /// <summary>
        /// WINDOWS_SERVER selects the WindowsServer script. Every other type uses the Windows10
        /// script.
        /// </summary>
        public string ObterScriptPath() => new CheckTypeOfWindows()._() == TypeOfWindows.WINDOWS_SERVER
            ? "instalarRecursosWindows-WindowsServer.ps1".Pipe(scriptName => Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), scriptName))
            : "instalarRecursosWindows-Windows10.ps1".Pipe(scriptName => Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), scriptName));

    }
}
