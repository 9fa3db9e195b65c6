/*
 * Installs a package by running its configured commands, wrapped by Python-specific maintenance
 * steps before and after. It locates the installed folder through the machine's Uninstall registry
 * entries.
 */
using Microsoft.Win32;
using System;

namespace GalraRo.Instalador.Entities
{
    public class InstallerPackage : Package
    {
        public override void Execute()
        {
            // Remove a versao anterior do Python, quando necessario, antes de rodar o instalador do pacote.
            PythonInstallerMaintenance.UninstallPreviousPythonIfNeeded(this);

            // Limpa registros de uninstall orfaos de instalacoes anteriores antes do instalador rodar.
            PythonInstallerMaintenance.RemoverInstalacaoOrfaSeNecessario(this);

            ExecuteCommands();

            // Confirma que o Python ficou instalado apos o instalador rodar.
            PythonInstallerMaintenance.ValidarPythonInstaladoSeNecessario(this);
        }

        public override string GetInstalledFolder()
        {
            var registroDesinstal = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";

            // Returns the InstallLocation of the first Uninstall subkey whose DisplayName contains
            // the trimmed Name. It returns null when nothing matches or when the matching entry
            // lacks InstallLocation. The match is a case-sensitive substring test, so a short Name
            // can match another product's entry.
            using (var key = Registry.LocalMachine.OpenSubKey(registroDesinstal))
            {
                foreach (var subKeyName in key.GetSubKeyNames())
                {
                    using (var subKey = key.OpenSubKey(subKeyName))
                    {
                        var displayName = subKey.GetValue("DisplayName");
                        if (displayName == null || !displayName.ToString().Contains(Name.Trim()))
                            continue;

                        var installPath = subKey.GetValue("InstallLocation");
                        return installPath?.ToString();
                    }
                }
            }

            return null;
        }
    }
}
