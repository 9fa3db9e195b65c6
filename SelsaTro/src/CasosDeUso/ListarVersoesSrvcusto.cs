/*
 * Starts node on the srvcusto listing script in the deployment scripts directory and returns its
 * standard output. Unlike the other listers, it passes nothing after the script path.
 */
using System.Diagnostics;

namespace SelsaTro.CasosDeUso
{
    public class ListarVersoesSrvcusto
    {
        /// <summary>
        /// Runs the srvcusto listing script under fensaRa and returns whatever it printed to
        /// standard output.
        /// </summary>
        public string _(string senha)
        {
            var configuracoesAtualizador = new ConfiguracoesAtualizador();
            
            return new System.Func<string>(() =>
            {
                var processo = Process.Start(new ProcessStartInfo
                {
                    FileName = "node",
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = configuracoesAtualizador.diretorioScriptsImplantacao(),
                    UseShellExecute = false,
                    Arguments = "fensaRa\\srvcusto\\listarImagensETagsExistentes.js "
                });
                
                // Stderr is drained as a background task while stdout is read synchronously;
                // reading both in sequence could deadlock if the child filled the error pipe
                // first. The task is awaited after exit.
                var erro = processo.StandardError.ReadToEndAsync();
                var saida = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
                erro.Wait();
                
                return saida;
            })();
        }
    }
}
