/*
 * Decides whether a Python library is installed by writing a short script to a temp file, running
 * it with the fixed python.exe and reading what it prints. The script imports the module named
 * NameInPythonImport and prints the distribution version of Package.Name, or NOT_INSTALLED on any
 * failure. The script file is deleted afterwards whatever the outcome.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace GalraRo.Instalador.Entities.CheckInstallers
{
    /// <summary>
    /// Verificador de um pacote de biblioteca python pelo nome no registro
    /// </summary>
    public class PythonPackageCheckInstall : CheckInstall
    {
        public override bool IsInstalled()
        {
            // The cast throws InvalidCastException when the package is not a PythonPackage.
            var pythonPackage = (PythonPackage)Package;

            if (string.IsNullOrEmpty(pythonPackage.NameInPythonImport))
                throw new InvalidOperationException("nome do pacote python para importacao nao informado no pacote " + Package.Name);

            // When IsPreviousPythonInstalled reports true, the result is false without running
            // Python.
            if (PythonInstallerMaintenance.IsPreviousPythonInstalled())
                return false;

            var script = string.Join(Environment.NewLine, new[]
            {
                "import importlib",
                "try:",
                "    from importlib import metadata",
                "except ImportError:",
                "    import importlib_metadata as metadata",
                "try:",
                "    importlib.import_module(\"" + pythonPackage.NameInPythonImport + "\")",
                "    print(metadata.version(\"" + pythonPackage.Name + "\"))",
                "except Exception:",
                "    print(\"NOT_INSTALLED\")"
            });

            var scriptPath = _SavePythonScript(script);

            try
            {
                var pipOutput = _GetInstalledPackageVersion(scriptPath);

                // A missing python.exe or a non-zero exit gives null, which fails like
                // NOT_INSTALLED; only a version comparing exactly equal passes, so a newer library
                // version also fails.
                return !string.IsNullOrEmpty(pipOutput) && pipOutput != "NOT_INSTALLED"
                    && PythonInstallerMaintenance.CompareVersionText(pipOutput, Package.Version) == 0;
            }
            finally
            {
                if (File.Exists(scriptPath))
                    File.Delete(scriptPath);
            }
        }

        public string _SavePythonScript(string script)
        {
            // A new GUID per call keeps separate checks from sharing a script file.
            var scriptPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.py");

            File.WriteAllText(scriptPath, script);

            return scriptPath;
        }

        public string _GetInstalledPackageVersion(string pythonScriptPath)
        {
            // tem que ser hard code, sempre irá ser o caminho do python que será utilizado
            var pythonExecutablePath = @"C:\galraroWeb\python\python.exe";

            if (!File.Exists(pythonExecutablePath))
            {
                return null;
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = pythonExecutablePath,

                RedirectStandardInput = true,
                RedirectStandardOutput = true, // lê o stdout
                RedirectStandardError = true, // lê o stderr

                UseShellExecute = false,
                CreateNoWindow = true,

                WorkingDirectory = Environment.CurrentDirectory,

                Arguments = "\"" + pythonScriptPath + "\""
            };

            var process = new Process { StartInfo = startInfo };

            process.Start();

            // Standard error is read asynchronously with no handler, which drains it so the child
            // cannot stall on a full stderr pipe while stdout is read to the end.
            process.BeginErrorReadLine();

            var output = process.StandardOutput.ReadToEnd();

            process.WaitForExit();

            if (process.ExitCode != 0)
            {
                return null;
            }

            return output.Trim();
        }
    }
}
