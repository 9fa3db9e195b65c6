/*
 * Runs PsExec from an embedded tools zip that is extracted on first use, and returns the process
 * exit code. It always adds -accepteula so the tool does not stop at its license prompt.
 */
using GalraRo.Windows;

namespace GalraRo.Instalador.Entities.Tools

{
    public class PsTools : ResourceTool<PsTools>
    {
        public PsTools()
        {

        }
        public override string FileName => "GalraRo.Instalador.tools.pstools.zip";

        public int PsExecAsLocalSystem(string command)
        {
            // Runs the command interactively under the local system account through -i -s.
            return PsExec(command, "-i -s");
        }

        public int PsExec(string command, string arguments, string user = null, string password = null)
        {
            var directory = GetDirectory();

            arguments = !string.IsNullOrEmpty(arguments) ? $@"-accepteula {arguments}" : $@"-accepteula";

            // Credentials are added only when both user and password are given; otherwise PsExec
            // runs without them.
            if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password))
            {
                return ProcessExtensions.Execute("psexec.exe", $@"{arguments} -u {user} -p {password} {command}", directory);
            }

            return ProcessExtensions.Execute("psexec.exe", $@"{arguments} {command}", directory);
        }

        public static PsTools New()
        {
            return new PsTools();
        }
    }
}
