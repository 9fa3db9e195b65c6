/*
 * Fetches a script or archive through FileLocation into a temporary file, hands its bytes to
 * FilePackageAction to store, unpack and copy, then runs Command from the resulting folder in a
 * new PowerShell runspace. Empty content stops the action before anything runs.
 */
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace GalraRo.Instalador.Entities.Actions
{
    public class ExecutePowerShellPackageAction : FilePackageAction
    {
        public Location Location { get; set; }

        public string Command { get; set; }

        public override void Execute()
        {
            var path = Path.GetTempFileName();

            FileLocation.Get(Package, Location, FileName, path, false);

            // With FilePath still empty, base.Execute writes these bytes into a fresh package
            // subfolder and sets FilePath.
            Bytes = File.ReadAllBytes(path);
            
            if (Bytes == null || Bytes.Length == 0)
            {
                return;
            }

            base.Execute();

            var runspace = RunspaceFactory.CreateRunspace();

            runspace.Open();

            // PowerShell Standard (the served reference) has no RunspaceInvoke nor Pipeline: the
            // PowerShell class runs the same commands in this runspace.
            var invoker = PowerShell.Create(); invoker.Runspace = runspace;
            // Relaxes the execution policy for the process scope in the same runspace before the
            // command runs.
            invoker.AddScript("Set-ExecutionPolicy Unrestricted -Scope Process").Invoke();

            var pipelineObject = PowerShell.Create(); pipelineObject.Runspace = runspace;

            // Uses the unpacked folder when the archive was extracted, otherwise the folder of the
            // stored file.
            var command = new System.Management.Automation.Runspaces.Command(string.IsNullOrEmpty(DestinationFolder)
                ? Path.Combine(Path.GetDirectoryName(FilePath), Command)
                : Path.Combine(DestinationFolder, Command));

            pipelineObject.Commands.AddCommand(command);

            pipelineObject.Invoke();

            runspace.Close();
        }
    }
}
