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

            Bytes = File.ReadAllBytes(path);
            
            if (Bytes == null || Bytes.Length == 0)
            {
                return;
            }

            base.Execute();

            var runspace = RunspaceFactory.CreateRunspace();

            runspace.Open();

            var invoker = new RunspaceInvoke(runspace);
            invoker.Invoke("Set-ExecutionPolicy Unrestricted");

            var pipelineObject = runspace.CreatePipeline();

            var command = new Command(string.IsNullOrEmpty(DestinationFolder)
                ? Path.Combine(Path.GetDirectoryName(FilePath), Command)
                : Path.Combine(DestinationFolder, Command));

            pipelineObject.Commands.Add(command);

            pipelineObject.Invoke();

            runspace.Close();
        }
    }
}
