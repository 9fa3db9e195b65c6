/*
 * Loads a PowerShell script into one runspace and calls its salvar function, which writes the
 * given configuration object to the YAML file using the password and public key path. If that call
 * writes any error record, the first one is rethrown as a RuntimeException.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class AlterarConfiguracoes
    {
        public void salvar(
            string enderecoArquivoConfiguracao, 
            string enderecoScriptConfiguracoes, 
            PSObject configuracoes, 
            string senha,
            string enderecoChavePublica, 
            bool excluirArquivoLimpo)
        {
            using (PowerShell powerShell = PowerShell.Create())
            {
                // Single quotes in the path are doubled so it stays one quoted literal: C:\a'b.ps1
                // becomes 'C:\a''b.ps1'. Passing false runs the script in global scope, so the
                // dot-sourced functions stay defined for the next command.
                powerShell.AddScript($"Set-ExecutionPolicy Bypass -Scope Process -Force; . '{enderecoScriptConfiguracoes.Replace("'", "''")}'", false).Invoke();
                
                // Clearing removes the loading script, so the next Invoke runs only salvar and
                // does not load the script again.
                powerShell.Commands.Clear();
                powerShell.AddCommand("mu.configuracoesGalraroWeb.salvar")
                    .AddParameter("enderecoYaml", enderecoArquivoConfiguracao)
                    .AddParameter("senha", senha)
                    .AddParameter("enderecoChavePublica", enderecoChavePublica)
                    .AddParameter("configuracoes", configuracoes)
                    .AddParameter("excluirArquivoLimpo", excluirArquivoLimpo);
                // Clearing the error stream here means only errors raised by salvar decide whether
                // to throw, not errors from loading the script.
                powerShell.Streams.Error.Clear();
                powerShell.Invoke();
                if (powerShell.Streams.Error.Count > 0)
                    throw new RuntimeException(powerShell.Streams.Error[0].ToString(), powerShell.Streams.Error[0].Exception);
            }
        }
    }
}
