/*
 * Reads a configuration file through a PowerShell function. A single runspace first loads the
 * configuration script, then calls its reader with the YAML path and password, and returns the
 * first object produced, or null when nothing is output.
 */
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class ObterConfiguracoes
    {
        public PSObject obter(string enderecoScriptConfiguracoes, string enderecoArquivoConfiguracao,
            string senha)
        {

           

            using (PowerShell powerShell = PowerShell.Create())
            {
                // Carrega dependências e declara função no MESMO runspace
                string initScript = "Set-ExecutionPolicy Bypass -Scope Process -Force;"
                                + " . '" + (enderecoScriptConfiguracoes ?? string.Empty).Replace("'", "''") + "'";


                // Passing false for useLocalScope keeps the loaded function defined for the
                // following command in the same runspace. Quote doubling keeps paths containing
                // apostrophes inside the single-quoted literal.
                powerShell.AddScript(
                    initScript, false).Invoke();

                powerShell.Commands.Clear();

                powerShell.AddCommand("mu.configuracoesGalraroWeb.obter")
                .AddParameter("enderecoYaml", enderecoArquivoConfiguracao)
                .AddParameter("senha", senha);

                

                Collection<PSObject> result = powerShell.Invoke();

                return result.Count > 0 ? result[0] : null;
            }
        }
    }
}
