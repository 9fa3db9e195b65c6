/*
 * Decrypts a configuration file with a password by dot-sourcing the utility script and then
 * calling its password-based decrypt function in the same PowerShell instance.
 */
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class DecriptografarUsandoSenha
    {
        public bool decriptografar(
            string enderecoArquivoCriptografado,
            string enderecoScriptEncryptUtils,
            string enderecoArquivoDecriptografado,
            string senha)
        {
            using (PowerShell powerShell = PowerShell.Create())
            {
                // Running in global scope leaves the script's functions defined in this runspace,
                // and the command added next depends on them.
                powerShell.AddScript($"Set-ExecutionPolicy Bypass -Scope Process -Force; . '{enderecoScriptEncryptUtils.Replace("'", "''")}'", false).Invoke();
                powerShell.Commands.Clear();
                powerShell.AddCommand("mu.decriptografarArquivoConfiguracaoUsandoSenha")
                    .AddParameter("enderecoArquivoCriptografado", enderecoArquivoCriptografado)
                    .AddParameter("enderecoArquivoDecriptografado", enderecoArquivoDecriptografado)
                    .AddParameter("senha", senha);
                powerShell.Invoke();
            }

            // The result is true whenever the output path exists after the call, so a script
            // failure shows up only as a false return, never as an exception.
            return File.Exists(enderecoArquivoDecriptografado);
        }
    }
}
