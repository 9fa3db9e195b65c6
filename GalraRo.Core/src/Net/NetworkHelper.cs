/*
 * Finds the Windows session of the process that owns a connection on a given port by running
 * netstat and parsing its text output. The method starts netstat.exe with switches for all
 * connections, numeric addresses and owning process IDs. It reads both output streams to the end,
 * waits for the process to exit, then scans the rows for TCP or UDP entries. The first row that
 * matches both the port and the process filter decides the result.
 */
using GalraRo.Core;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace GalraRo.Core.Net
{
    public static class NetworkHelper
    {
        public static int? GetSessionIdFromConnection(int port)
        {
            using (var process = new Process())
            {
                var processStartInfo = new ProcessStartInfo
                {
                    Arguments = "-a -n -o",
                    FileName = "netstat.exe",
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };

                process.StartInfo = processStartInfo;
                process.Start();

                var standardOutput = process.StandardOutput;
                var standardError = process.StandardError;
                // Stdout and stderr are joined into one string, so any error text is scanned as
                // rows too.
                var output = standardOutput.ReadToEnd() + standardError.ReadToEnd();
                process.WaitForExit();
                var exitCode = process.ExitCode;

                // A nonzero exit code returns null without any parsing.
                if (exitCode.ToString() != "0")
                    return null;

                foreach (var line in Regex.Split(output, "\r\n"))
                {
                    // Leading spaces leave tokens[0] empty, so the protocol is at index 1 and the
                    // foreign address is at index 3.
                    var tokens = Regex.Split(line, "\\s+");

                    if (!(tokens.Length > 4))
                        continue;

                    if (!(tokens[1].Equals("UDP") || tokens[1].Equals("TCP")))
                        continue;

                    var remoteAddress = Regex.Replace(tokens[3], "\\[(.*?)\\]", "1.1.1.1");
                    var portNumber = remoteAddress.Split(':')[1].ToInt32();
                    // The owning process ID is the last column, which fits both TCP rows that have
                    // a state column and UDP rows that have none.
                    var processId = tokens[tokens.Length - 1].ToInt32();

                    Console.WriteLine("remoteAddress: {0} - portNumber: {1} - processId: {2}", remoteAddress, portNumber, tokens[4]);

                    // Rows owned by process ID 4 are skipped, and so are rows whose foreign port
                    // differs from the argument.
                    if (processId == 4 || port != portNumber)
                        continue;

                    var process1 = Process.GetProcessById(processId);

                    return process1.SessionId;
                }
            }

            // Null is also returned when no row matches.
            return null;
        }
    }
}
