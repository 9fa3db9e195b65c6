/*
 * Starts the Windows service called Name and, when Wait is set, blocks with no time limit until
 * the service reports Running. Unlike the stop action, it does not look at the current status
 * first.
 */
using System.ServiceProcess;

namespace GalraRo.Instalador.Entities.Actions
{
    public class StartWindowsServicePackageAction : PackageAction
    {
        public string Name { get; set; }
        public bool Wait { get; set; }

        public override void Execute()
        {
            var serviceController = new ServiceController(Name);
            serviceController.Start();

            if (Wait)
            {
                serviceController.WaitForStatus(ServiceControllerStatus.Running);
            }
        }
    }
}
