using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace GalraRo.Core.Net
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Returns the Windows session id of the process found for the given port by parsing
        /// "netstat -a -n -o". Returns null when netstat exits non-zero or no row matches.
        /// </summary>
        public static int? GetSessionIdFromConnection(int port)
        {
            using (var p = new Process())
            {
                // Redirect the output stream of the child process.
                var pStartInfo = new ProcessStartInfo
                {
                    Arguments = "-a -n -o",
                    FileName = "netstat.exe",
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };

                p.StartInfo = pStartInfo;
                p.Start();

                var stdOutput = p.StandardOutput;
                var stdError = p.StandardError;

                string content = stdOutput.ReadToEnd() + stdError.ReadToEnd();
                p.WaitForExit();
                string exitStatus = p.ExitCode.ToString();

                if (exitStatus != "0") return null;

                // Get The Rows
                var rows = Regex.Split(content, "\r\n");
                foreach (string row in rows)
                {
                    //Split it baby
                    string[] tokens = Regex.Split(row, "\\s+");
                    // Rows begin with whitespace, so tokens[0] is empty and the protocol sits in
                    // tokens[1]. Header rows and rows with four or fewer tokens are skipped.
                    if (tokens.Length <= 4 || !(tokens[1].Equals("UDP") || tokens[1].Equals("TCP"))) continue;
                    string localAddress = Regex.Replace(tokens[3], @"\[(.*?)\]", "1.1.1.1");
                    int localPort = localAddress.Split(':')[1].ToInt32();
                    // The process id is the last token: UDP rows have no state column.
                    int processId = tokens[tokens.Length - 1].ToInt32();
                    Console.WriteLine("remoteAddress: {0} - portNumber: {1} - processId: {2}", localAddress, localPort, tokens[4]);

                    // Rows owned by process id 4 are never matched.
                    if (processId == 4) continue;
                    
                    if (port == localPort)
                    {
                        // The first matching row wins, and later rows are not read.
                        return Process.GetProcessById(processId).SessionId;
                    }
                }
            }

            return null;
        }
    }
}
