/*
 * Runs the executarAcps.ps1 script from the deployment scripts directory in an in-process
 * PowerShell pipeline, passing the configured settings file path as its
 * enderecoArquivoConfiguracao parameter. Every non-output stream of the pipeline is wired to
 * LogMessage. Each information, progress, warning, error, verbose and debug record is therefore
 * appended to the log through GravarLog as it arrives.
 */
using System;
using System.Management.Automation;
using System.IO;

namespace SelsaTro.CasosDeUso
{
    public class ExecutarACPs
    {
        /// <summary>
        /// One handler serves all six streams. The sender is the stream's collection and e.Index is
        /// the slot just added. The generic argument must match the stream's record type, or the
        /// cast gives null and the record is not logged.
        /// </summary>
        private void LogMessage<T>(object sender, DataAddedEventArgs e)
        {
            var output = sender as PSDataCollection<T>;
            if (output != null)
            {
                GravarLog.LogToFile(((System.Convert.ToString(output[e.Index])) ?? ""));
            }
        }

        public void Executar()
        {
            ConfiguracoesAtualizador config = new ConfiguracoesAtualizador();
            // Runs first, in its own pipeline, so the policy is set at process scope before the
            // script file is invoked.
            PowerShell.Create().AddScript("Set-ExecutionPolicy Unrestricted -Scope Process").Invoke();
            string enderecoScript = config.diretorioScriptsImplantacao() + "\\atualizacoes-configuracoes-padrao\\executarAcps.ps1";
            var powershellExecucao = PowerShell.Create()
                .AddCommand(enderecoScript)
                .AddParameter("enderecoArquivoConfiguracao", config.enderecoArquivoConfiguracao());

            powershellExecucao.Streams.Information.DataAdded += LogMessage<InformationRecord>;
            powershellExecucao.Streams.Progress.DataAdded += LogMessage<ProgressRecord>;
            powershellExecucao.Streams.Warning.DataAdded += LogMessage<WarningRecord>;
            powershellExecucao.Streams.Error.DataAdded += LogMessage<ErrorRecord>;

            powershellExecucao.Streams.Verbose.DataAdded += LogMessage<VerboseRecord>;
            
            powershellExecucao.Streams.Debug.DataAdded += LogMessage<DebugRecord>;


            PSDataCollection<PSObject> outputCollection = new PSDataCollection<PSObject>();
            try
            {
                // Blocks until the script ends. A terminating failure is only logged by its
                // message, and Executar returns normally either way.
                powershellExecucao.Invoke<PSObject>(null, outputCollection);
            }
            catch (Exception e)
            {
                GravarLog.LogToFile(e.Message);
            }

        }
    }
}
