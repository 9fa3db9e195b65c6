/*
 * Tests whether a TCP connection can be opened to a server and port given on the command line, and
 * reports the outcome as an exit code.
 */
using GalraRo.Core;
using System.Net.Sockets;

namespace GalraRo.Instalador.Tools.TaskTools
{
    public class CheckConnectionTaskTool : TaskTool
    {
        public CheckConnectionTaskTool(string[] arguments) : base(arguments)
        {
        }

        public override int Execute()
        {
            // Needs the command name, server and port, e.g. "checkConnection dbhost 1433"; with
            // fewer arguments it fails without trying to connect.
            if (this.Arguments.Length < 3)
                return Constantes.FAIL;

            var serverName = this.Arguments[1];
            int port = this.Arguments[2].ToInt32();

            // Any exception here, such as an unreachable host, a refused connection or an
            // out-of-range port, is reported as failure.
            try
            {
                // This TcpClient constructor connects at once, so reaching the next line means the
                // connection was established.
                var client = new TcpClient(serverName, port);

                return Constantes.SUCCESS;
            }
            catch
            {
                return Constantes.FAIL;
            }

        }
    }
}
