/*
 * Holds one process run's inputs and captured outcome, and renders them as a single descriptive
 * line.
 */
using System;
using System.Linq;
using System.Text;

namespace GalraRo.Windows
{
    public class ProcessResult
    {
        public string ExecutableFile { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }

        public int ExitCode { get; set; }
        public string Output { get; set; }
        public string Error { get; set; }

        /// <summary>
        /// Only exit code 0 counts as success; any other code, including the -1 set for a missing
        /// executable, is failure.
        /// </summary>
        public bool Succeeded { get { return this.ExitCode == 0; } }

        public string Describe()
        {
            var describe = new StringBuilder();

            describe.Append("'" + ExecutableFile + " " + Arguments + "'");
            describe.Append($" (diretorio '{WorkingDirectory ?? "nao informado"}')");
            describe.Append($" retornou codigo de saida {ExitCode}");

            // Error and Output are appended trimmed, and only when not blank. ExitCode 1, Error
            // "fail\n", empty Output, no directory gives: 'x.exe -a' (diretorio 'nao informado')
            // retornou codigo de saida 1. Erro: fail
            if (!string.IsNullOrWhiteSpace(Error))
            {
                describe.Append(". Erro: " + Error.Trim());
            }

            if (!string.IsNullOrWhiteSpace(Output))
            {
                describe.Append(". Saida: " + Output.Trim());
            }

            return describe.ToString();
        }
    }
}
