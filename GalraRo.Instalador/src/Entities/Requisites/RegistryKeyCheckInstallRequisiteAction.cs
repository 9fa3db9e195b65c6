/*
 * A requisite check that reuses the registry-based install check. It copies its key path, key name
 * and expression into a new RegistryKeyCheckInstall and returns that check's IsInstalled result.
 */
using GalraRo.Instalador.Entities.CheckInstallers;

namespace GalraRo.Instalador.Entities.Requisites
{
    public class RegistryKeyCheckInstallRequisiteAction : RequisiteAction
    {
        public string KeyPath { get; set; }
        public string Key { get; set; }
        public string CheckExpression { get; set; }

        public override bool Check()
        {
            var registryKeyCheckInstall = new RegistryKeyCheckInstall
            {
                KeyPath = KeyPath,
                Key = Key,
                CheckExpression = CheckExpression
            };
            return registryKeyCheckInstall.IsInstalled();
        }
    }
}
