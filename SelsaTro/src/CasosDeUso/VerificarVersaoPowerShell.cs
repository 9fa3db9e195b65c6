/*
 * Asks a fresh PowerShell instance whether its major version is at least 5; a first result that is
 * not a boolean counts as false.
 */
using System.Management.Automation;

namespace SelsaTro.CasosDeUso
{
    public class VerificarVersaoPowerShell
    {
        public bool versaoCorreta()
        {
            using (PowerShell powerShell = PowerShell.Create())
            {
                var result = powerShell.AddScript("$PSVersionTable.psversion.major -ge 5")
                    .Invoke()[0].BaseObject as bool?;
                
                return result.GetValueOrDefault();
            }
        }
    }
}
