/*
 * Starts node on the vendas listing script with the token as argument and returns the full
 * standard output once the process exits.
 */
using System.Diagnostics;

namespace SelsaTro.CasosDeUso
{
    public class ListarVersoesStorybookVendas
    {
        public string _(string senha)
        {
            var configuracoesAtualizador = new ConfiguracoesAtualizador();
            var token = "<GITLAB_TOKEN>";
            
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
                    Arguments = "vendas\\listarImagensETagsExistentes.js " + token
                });
                
                // Stderr is drained in the background so the child cannot block writing errors
                // while stdout is read here; the task is awaited after exit.
                var erros = processo.StandardError.ReadToEndAsync();
                var saida = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
                erros.Wait();
                
                return saida;
            })();
        }
    }
}
