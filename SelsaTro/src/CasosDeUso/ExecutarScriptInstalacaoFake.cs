/*
 * Implements IExecutarScriptInstalacao by running scriptFake.ps1 from the current working
 * directory in an in-process PowerShell pipeline. Each record on the pipeline's non-output streams
 * is forwarded as text through the LogEmitido event, and a failure of the run is forwarded as its
 * message. Concluido is raised last in every case, so a listener can treat it as the end of the
 * log.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using System.Security.Cryptography;

namespace SelsaTro.CasosDeUso
{
    public class ExecutarScriptInstalacaoFake : IExecutarScriptInstalacao
    {
        public event Action<string> LogEmitido;
        public event Action Concluido;

        /// <summary>
        /// The sender is the stream's collection and e.Index is the slot of the new record, which
        /// is converted to text before being raised.
        /// </summary>
        private void LogMessage<T>(object sender, DataAddedEventArgs e)
        {
            var output = sender as PSDataCollection<T>;
            var registro = output[e.Index];
            LogEmitido((Convert.ToString(registro) ?? ""));
        }

        public void executar(string enderecoScriptInstalacao, string enderecoArquivoConfiguracao, string enderecoChavePublica, string senha)
        {
            // Resolved against Environment.CurrentDirectory, so the result depends on the
            // directory the process started in or last switched to.
            string enderecoScript = System.IO.Path.Combine(Environment.CurrentDirectory, "scriptFake.ps1");

           var powershellExecucao = PowerShell
                    .Create()
                    .AddScript(enderecoScript);

            powershellExecucao.Streams.Information.DataAdded += LogMessage<InformationRecord>;
            powershellExecucao.Streams.Progress.DataAdded += LogMessage<ProgressRecord>;
            powershellExecucao.Streams.Warning.DataAdded += LogMessage<WarningRecord>;
            powershellExecucao.Streams.Error.DataAdded += LogMessage<ErrorRecord>;
            
            powershellExecucao.Streams.Verbose.DataAdded += LogMessage<VerboseRecord>;
            powershellExecucao.Streams.Debug.DataAdded += LogMessage<DebugRecord>;
            try
            {
                // Blocks the calling thread until the script ends. Because Concluido sits in
                // finally, it fires after both a successful run and a caught failure.
                powershellExecucao.Invoke(null);
            }
            catch (Exception e)
            {
                LogEmitido(e.Message);
            }
            finally
            {
                Concluido();
            }

        }
    }
}
