/*
 * Command-line updater for a Windows service, where the first argument picks the action. It can
 * restart the service, or stop it, delete a semicolon-separated list of files and start it again.
 * Any other argument is the service folder to update: the package is downloaded and unzipped when
 * Util says one is due, and its executable's creation time is compared with the one in that
 * folder. Only when the package is newer is the service stopped, the package copied over with
 * robocopy and the service started again. The folder lives in the static _windowsServicePath,
 * which Main sets before UpdateService, IsUpdated and Execute read it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceProcess;
using Common.Logging;
using GalraRo.Atualizador.Utils;
using GalraRo.Windows;
using Util = GalraRo.Atualizador.Utils.Util;

namespace GalraRo.Atualizador.Console
{
    public class Program
    {
        private static string PackageName = "GalraRo.Atualizador.WS";
        private static string _windowsServicePath;
        private static string WindowsServiceName = "GalraRo.Atualizador";
        private static ILog _logger;

        // Mono has no Windows service manager (its ServiceController throws NotImplementedException):
        // there the service is neither stopped nor started.
        private static readonly bool SemServicosWindows = Environment.OSVersion.Platform == PlatformID.Unix;

        private static ILog Logger
        {
            get
            {
                return _logger ?? (_logger = LogManager.GetLogger<Program>());
            }
        }

        private static void Main(string[] args)
        {
            try
            {
                string command = args?.Length > 0 ? args[0] : null;

                if (command == null)
                {
                    Logger.Error("Nenhum comando enviado");
                    return;
                }

                switch (command)
                {
                    case "restartservice":
                        RestartService();
                        break;
                    case "deleteservicefiles":
                        DeleteServiceFiles(args.Length > 1 ? args[1] : null);
                        break;
                    default:
                        // Any first argument other than the two command names is taken as the
                        // service folder to update.
                        _windowsServicePath = command;
                        UpdateService();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every command's failures end here: the exception is logged and the process exits
                // normally instead of rethrowing.
                LogManager.GetLogger<Program>().Error(ex);
            }
        }

        /// <summary>
        /// The service is only stopped when at least one name is given, so an empty argument leaves
        /// the service running and untouched.
        /// </summary>
        private static void DeleteServiceFiles(string files)
        {
            if (string.IsNullOrEmpty(files))
            {
                Logger.Info("Nenhum arquivo para exclusão");
                return;
            }

            StopService();

            Logger.Info($"Excluindo os arquivos {files}");

            // For example "a.dll;b.dll" yields two deletes; an empty segment, as in "a;;b",
            // reaches File.Delete as an empty path, which throws and is logged like any other
            // failure.
            var filesArray = files.Split(';');

            foreach (string file in filesArray)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Falha ao excluir o arquivo {file}");
                    Logger.Error(ex);
                }
            }

            StartService();
        }

        private static void UpdateService()
        {
            if (string.IsNullOrEmpty(_windowsServicePath))
            {
                LogManager.GetLogger<Program>().Error($"Esperado caminho do serviço do atualizado como parâmetro");
                return;
            }

            // A double quote is refused because Execute wraps this folder in double quotes on the
            // robocopy command line, where an embedded quote would end the argument early.
            if (_windowsServicePath.IndexOf('"') >= 0)
            {
                LogManager.GetLogger<Program>().Error("Caminho do serviço inválido");
                return;
            }

            Logger.Info($"Iniciando atualização do serviço {WindowsServiceName} no caminho {_windowsServicePath}");

            Download();

            if (IsUpdated())
            {
                Logger.Info($"Atualização não necessária do serviço {WindowsServiceName}");
                return;
            }

            Execute();

            Logger.Info($"Serviço {WindowsServiceName} atualizado");
        }

        /// <summary>
        /// True when the service folder has the executable and the package copy was not created
        /// later. For example, package 10:05 and service 10:00 gives false, so Execute runs.
        /// </summary>
        private static bool IsUpdated()
        {
            string fileServicePath = Path.Combine(_windowsServicePath, $"{PackageName}.exe");
            string fileRepositoryPackagePath = Path.Combine(Util.GetPackagePath(PackageName), $"{PackageName}.exe");
            // File.GetCreationTime does not throw for a missing file but returns a fixed early
            // date. That is why File.Exists decides the missing-service case, and why a missing
            // package executable compares as older and counts as updated.
            DateTime dateServiceExecutable = File.GetCreationTime(fileServicePath);
            DateTime dateRepositoryExecutable = File.GetCreationTime(fileRepositoryPackagePath);
            return File.Exists(fileServicePath) && dateRepositoryExecutable <= dateServiceExecutable;
        }

        private static void Download()
        {
            if (!Util.ShouldDownloadPackage(PackageName))
            {
                return;
            }

            Logger.Info($"Iniciando download do pacote {PackageName}");

            Util.DownloadPackage(PackageName);

            Logger.Info($"Download do pacote {PackageName} realizado");

            var destinationPath = Util.GetPackagePath(PackageName);

            Logger.Info($"Iniciando descompactação do pacote {PackageName} em {destinationPath}");

            ZipFile.ExtractToDirectory(Util.GetPackageDownloadFile(PackageName), destinationPath);

            Logger.Info($"Descompactação do pacote {PackageName} realizado");
        }

        private static void Execute()
        {
            if (SemServicosWindows || !ServiceController.GetServices().Any(s => s.ServiceName == WindowsServiceName))
            {
                LogManager.GetLogger<Program>().Error($"O serviço {WindowsServiceName} não está instalado");
                return;
            }

            StopService();

            var sourcePath = Util.GetPackagePath(PackageName);

            Logger.Info($"Copiando arquivo do pacote {PackageName} de {sourcePath} para {_windowsServicePath}");

            // /e copies every subfolder, empty ones included, and /w:2 waits two seconds between
            // retries of a failed copy.
            ProcessExtensions.ExecuteCommand($@"robocopy ""{sourcePath}"" ""{_windowsServicePath}"" *.* /e /w:2", null);

            StartService();
        }

        private static void StopService()
        {
            if (SemServicosWindows)
            {
                Logger.Warn($"Sem serviços do Windows: o serviço {WindowsServiceName} não foi parado");
                return;
            }

            var serviceController = new ServiceController(WindowsServiceName);

            Logger.Info($"Parando o serviço {WindowsServiceName}");

            // Stop is only requested when the service is neither stopped nor stopping; in those
            // two states the method goes straight to the wait.
            if (serviceController.Status != ServiceControllerStatus.Stopped && serviceController.Status != ServiceControllerStatus.StopPending)
                serviceController.Stop();

            // Waits with no timeout, so the copy or deletes that follow always meet a stopped
            // service.
            serviceController.WaitForStatus(ServiceControllerStatus.Stopped);

            Logger.Info($"Serviço {WindowsServiceName} parado");
        }

        private static void StartService()
        {
            if (SemServicosWindows)
            {
                Logger.Warn($"Sem serviços do Windows: o serviço {WindowsServiceName} não foi iniciado");
                return;
            }

            var serviceController = new ServiceController(WindowsServiceName);

            serviceController.Start();

            Logger.Info($"Serviço {WindowsServiceName} iniciado");
        }

        /// <summary>
        /// Backs the restartservice command; the stop waits for Stopped before Start is sent.
        /// </summary>
        private static void RestartService()
        {
            StopService();
            StartService();
        }
    }
}
