/*
 * Runs an installation script with the configuration path and, when given, the password and public
 * key path. Every record written to the information, progress, warning, error, verbose and debug
 * streams is forwarded as text through LogEmitido. An exception from the run is reported through
 * LogEmitido and written to the log file with its full inner-exception chain. Concluido is raised
 * once the run ends either way. Both events are invoked without a null check, so handlers are
 * attached before executar is called.
 */
using System;
using System.Management.Automation;

namespace SelsaTro.CasosDeUso
{
    public class ExecutarScriptInstalacao : IExecutarScriptInstalacao
    {
        public event Action<string> LogEmitido;
        public event Action Concluido;

        /// <summary>
        /// Generic over the record type so one handler serves all six streams; it reads the newly
        /// added item by its index in the collection that raised the event.
        /// </summary>
        private void LogMessage<T>(object sender, DataAddedEventArgs e)
        {
            T information = (sender as PSDataCollection<T>)[e.Index];
            LogEmitido(Convert.ToString(information) ?? "");
        }

        public void executar(string enderecoScriptInstalacao, string enderecoArquivoConfiguracao,
            string enderecoChavePublica, string senha)
        {
            PowerShell.Create().AddScript("Set-ExecutionPolicy Unrestricted -Scope Process").Invoke();

            using (PowerShell powerShell = PowerShell.Create())
            {
                powerShell.AddCommand(enderecoScriptInstalacao)
                    .AddParameter("enderecoArquivoConfiguracao", enderecoArquivoConfiguracao)
                    .AddParameter("suprimirConfirmacoes", true);
                // Optional parameters are attached only when non-null, so a null password or key
                // path means the script is called without that parameter.
                if (senha != null)
                    powerShell.AddParameter("senha", senha);
                if (enderecoChavePublica != null)
                    powerShell.AddParameter("enderecoChavePublica", enderecoChavePublica);
                
                powerShell.Streams.Information.DataAdded += LogMessage<InformationRecord>;
                powerShell.Streams.Progress.DataAdded += LogMessage<ProgressRecord>;
                powerShell.Streams.Warning.DataAdded += LogMessage<WarningRecord>;
                powerShell.Streams.Error.DataAdded += LogMessage<ErrorRecord>;
                powerShell.Streams.Verbose.DataAdded += LogMessage<VerboseRecord>;
                powerShell.Streams.Debug.DataAdded += LogMessage<DebugRecord>;

                // Pipeline output goes into this collection and is not forwarded to the log; only
                // the stream records above are.
                PSDataCollection<PSObject> outputCollection = new PSDataCollection<PSObject>();
                try
                {
                    powerShell.Invoke(null, outputCollection);
                }
                catch (Exception ex)
                {
                    LogEmitido(ex.Message);
                    GravarLog.LogToFile(ObterStackTraceCompleta.Obter(ex));
                }
                finally
                {
                    Concluido();
                }
            }
        }
    }
}
