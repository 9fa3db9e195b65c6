/*
 * Wraps a helper executable shipped as an embedded zip, which the base class extracts into a tools
 * folder on first use. This class builds or runs the tool's checkConnection command for a host and
 * port.
 */
using System.IO;
using GalraRo.Windows;

namespace GalraRo.Instalador.Entities.Tools
{
    public class MuTools : ResourceTool<MuTools>
    {
        public override string FileName => "GalraRo.Instalador.tools.mutools.zip";

        public string ExecutableFileName => "GalraRo.Instalador.Tools.exe";

        public string GetFullPath => Path.Combine(GetDirectory(), ExecutableFileName);

        /// <summary>
        /// Builds the same command line as text, with the full executable path, without running it.
        /// </summary>
        public string GetFullPathAndArguments(string host, int port)
        {
            return $@"{GetFullPath} checkConnection {host} {port}";
        }

        /// <summary>
        /// Checa conectividade com (host:port) usando a tool embarcada.
        /// Retorna true quando o ExitCode eh 0 — qualquer outro valor eh tratado como "nao conectou".
        /// </summary>
        public bool CheckConnection(string host, int port)
        {
            var directory = GetDirectory();
            // The tool is started by name with the extracted folder as the working directory.
            var exitCode = ProcessExtensions.Execute(ExecutableFileName, $"checkConnection {host} {port}", directory);
            return exitCode == 0;
        }
    }
}
