/*
 * Encrypts one configuration file twice, each time in a fresh PowerShell instance that dot-sources
 * the same utility script. The first run uses the password and writes a .enc file. The second uses
 * the public key and password and writes a .encm file. Errors from both runs are OR-ed into one
 * flag that decides whether the cleartext may be deleted.
 */
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class CriptografarArquivoConfiguracao
    {
        public void criptografar(
            string enderecoArquivoConfiguracao,
            string enderecoScriptEncryptUtils,
            string senha,
            string enderecoChavePublica,
            bool excluirArquivoOriginal)
        {
            bool houveErro = false;
            using (PowerShell powerShell = PowerShell.Create())
            {
                powerShell.AddScript($"Set-ExecutionPolicy Bypass -Scope Process -Force; . '{enderecoScriptEncryptUtils.Replace("'", "''")}'", false).Invoke();
                
                powerShell.Commands.Clear();
                // The output name appends a suffix to the full path, so app.yaml gives
                // app.yaml.enc here and app.yaml.encm in the second run.
                powerShell.AddCommand("mu.criptografarArquivoConfiguracaoUsandoSenha")
                    .AddParameter("enderecoArquivoLimpo", enderecoArquivoConfiguracao)
                    .AddParameter("enderecoArquivoCriptografado", $"{enderecoArquivoConfiguracao}.enc")
                    .AddParameter("senha", senha)
                    .AddParameter("excluirArquivoLimpo", false);
                powerShell.Invoke();
                // HadErrors is true if the run wrote any error record, including a non-terminating
                // one, so failures that do not throw still block deletion.
                houveErro |= powerShell.HadErrors;
            }
            
            using (PowerShell powerShell = PowerShell.Create())
            {
                powerShell.AddScript($"Set-ExecutionPolicy Bypass -Scope Process -Force; . '{enderecoScriptEncryptUtils.Replace("'", "''")}'", false).Invoke();
                
                powerShell.Commands.Clear();
                powerShell.AddCommand("mu.criptografarArquivoConfiguracaoUsandoChavePublica")
                    .AddParameter("enderecoArquivoLimpo", enderecoArquivoConfiguracao)
                    .AddParameter("enderecoArquivoCriptografado", $"{enderecoArquivoConfiguracao}.encm")
                    .AddParameter("enderecoChavePublica", enderecoChavePublica)
                    .AddParameter("senha", senha)
                    .AddParameter("excluirArquivoLimpo", false);
                powerShell.Invoke();
                houveErro |= powerShell.HadErrors;
            }

            // The original is removed only after both encryption calls have returned without errors.
            if(excluirArquivoOriginal && !houveErro)
                File.Delete(enderecoArquivoConfiguracao);
        }
    }
}
