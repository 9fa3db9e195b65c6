/*
 * Stops the Windows service called Name and, when Wait is set, blocks with no time limit until it
 * reports Stopped.
 */
using System.ServiceProcess;

namespace GalraRo.Instalador.Entities.Actions
{
    public class StopWindowsServicePackageAction : PackageAction
    {
        public string Name { get; set; }
        public bool Wait { get; set; }

        public override void Execute()
        {
            var serviceController = new ServiceController(Name);
            // Stop is skipped for a service already stopped or stopping, so the action can run
            // more than once.
            if (serviceController.Status != ServiceControllerStatus.Stopped && serviceController.Status != ServiceControllerStatus.StopPending)
                serviceController.Stop();

            if (Wait)
            {
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
            }
        }
    }
}
