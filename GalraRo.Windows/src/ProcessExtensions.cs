/*
 * Runs an external program, or a command line through cmd.exe, synchronously and captures its exit
 * code, standard output and standard error. Execute and ExecuteCommand return only the ExitCode of
 * the ProcessResult built by ExecuteWithResult. ExecuteCommandWithResult sends a shell command
 * through ExecuteWithResult as "/c <command>". Each call starts, waits for and closes its own
 * process, and logs its inputs and outcome through _.Info.
 */
using GalraRo.Core.Logging;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace GalraRo.Windows
{
    public static class ProcessExtensions
    {
        public static int Execute(this string executableFile, string arguments, string workingDirectory = null, bool isPathExecutable = false)
        {
            return executableFile.ExecuteWithResult(arguments, workingDirectory, isPathExecutable).ExitCode;
        }

        public static ProcessResult ExecuteWithResult(this string executableFile, string arguments, string workingDirectory = null, bool isPathExecutable = false)
        {
            var _ = new LogMU(new[] { "ProcessExtensions", "Execute" }, false, true);

            // A null or empty executable starts no process: the result has ExitCode -1 and the
            // message in Error, and still carries the arguments and directory.
            if (string.IsNullOrEmpty(executableFile))
                return new ProcessResult
                {
                    ExecutableFile = executableFile,
                    Arguments = arguments,
                    WorkingDirectory = workingDirectory,
                    ExitCode = -1,
                    Output = string.Empty,
                    Error = "executavel nao informado"
                };

            // The working directory is prepended unless isPathExecutable is set: "tool.exe" with
            // "C:\work" becomes "C:\work\tool.exe", while "cmd.exe" with isPathExecutable stays
            // "cmd.exe".
            executableFile = string.IsNullOrEmpty(workingDirectory) || isPathExecutable ? executableFile : Path.Combine(workingDirectory, executableFile);

            _.Info("executableFile: " + executableFile);
            _.Info("arguments: " + arguments);
            _.Info("workingDirectory: " + workingDirectory);

            using (var p = new Process())
            {
                // Stream redirection needs UseShellExecute false. Both streams are read
                // asynchronously, so a child that fills one pipe is not blocked while the other is
                // read.
                p.StartInfo = new ProcessStartInfo(executableFile, arguments)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true
                };

                if (!string.IsNullOrEmpty(workingDirectory))
                    p.StartInfo.WorkingDirectory = workingDirectory;

                var output = new StringBuilder();
                var error = new StringBuilder();

                using (var outputWaitHandle = new AutoResetEvent(false))
                using (var errorWaitHandle = new AutoResetEvent(false))
                {
                    // A null Data value marks the end of the stream; every other line is appended
                    // with a line break.
                    p.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data == null)
                        {
                            outputWaitHandle.Set();
                            return;
                        }
                        output.AppendLine(e.Data);
                    };

                    p.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data == null)
                        {
                            errorWaitHandle.Set();
                            return;
                        }
                        error.AppendLine(e.Data);
                    };

                    var sw = Stopwatch.StartNew();
                    p.Start();
                    // The asynchronous readers can begin only after Start. The parameterless
                    // WaitForExit also waits for redirected asynchronous output to reach its end,
                    // so both builders are complete before they are logged and returned. There is
                    // no timeout, so a process that never exits blocks this call.
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();
                    p.WaitForExit();
                    sw.Stop();

                    var exitCode = p.ExitCode;

                    _.Info($"exitCode: {exitCode}");
                    _.Info($"duracao: {sw.Elapsed}");
                    _.Info($"output: {output}");
                    _.Info($"error: {error}");

                    p.Close();
                    return new ProcessResult()
                    {
                        ExecutableFile = executableFile,
                        Arguments = arguments,
                        WorkingDirectory = workingDirectory,
                        ExitCode = exitCode,
                        Output = output.ToString(),
                        Error = error.ToString()
                    };
                }
            }
        }

        public static int ExecuteCommand(this string command, string workingDirectory = null)
        {
            return command.ExecuteCommandWithResult(workingDirectory).ExitCode;
        }

        public static ProcessResult ExecuteCommandWithResult(this string command, string workingDirectory = null)
        {
            // isPathExecutable keeps the working directory from being prepended to cmd.exe, but it
            // still becomes the process's current directory: "dir".ExecuteCommand(@"C:\temp") runs
            // cmd.exe /c dir in C:\temp.
            return "cmd.exe".ExecuteWithResult("/c " + command, workingDirectory, isPathExecutable: true);
        }
    }
}
