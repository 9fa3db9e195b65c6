/*
 * Runs the Node.js script enterprise\listarImagensETagsExistentes.js from the deployment scripts
 * directory with a token as its argument. It returns the script's standard output as one string.
 */
using System;
using System.Diagnostics;

namespace SelsaTro.CasosDeUso
{
    public class ListarVersoesEnterprise
    {
        public string Listar(string senha)
        {
            var geradorChamada = new ConfiguracoesAtualizador();
            var token = "GITLAB_TOKEN_PLACEHOLDER";
            return new Func<string>( () =>
        {
            var processo = Process.Start(new ProcessStartInfo()
            {
                FileName = "node",
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                RedirectStandardError = true,
                WorkingDirectory = geradorChamada.diretorioScriptsImplantacao(),
                UseShellExecute = false,
                Arguments = "enterprise\\listarImagensETagsExistentes.js " + token
            });
            // Standard error is read asynchronously so that neither redirected pipe can fill while
            // standard output is read to the end. The error text is discarded.
            var erros = processo.StandardError.ReadToEndAsync();
            var saida = processo.StandardOutput.ReadToEnd();
            processo.WaitForExit();
            // Ensures the stderr reader has completed before returning.
            erros.Wait();
            return saida;}
            )();
        }
    }
}
