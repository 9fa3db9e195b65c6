/*
 * Quartz job, run through Spring's QuartzJobObject, that keeps a console package up to date and
 * then launches it. Update first calls Download, which fetches and unzips the package only when
 * Util reports that one is needed, and then Execute, which starts the package's executable with
 * Util.BasePath as its argument. Any exception from either step is logged and ends the run, so a
 * failed download or extraction also skips the launch.
 */
using Common.Logging;
using GalraRo.Atualizador.Utils;
using GalraRo.Windows;
using Quartz;
using Spring.Scheduling.Quartz;
using System.IO;
using System.IO.Compression;
using System;

namespace GalraRo.Atualizador.Jobs
{
    public class AtualizadorWindowsServiceJob : QuartzJobObject
    {
        #region [ Logs ]

        private ILog _logger;
        /// <summary>
        /// Created on first use and cached in _logger, so later calls reuse the same logger.
        /// </summary>
        private ILog Logger
        {
            get
            {
                return _logger ?? (_logger = LogManager.GetLogger<AtualizadorWindowsServiceJob>());
            }
        }

        #endregion

        #region [ Constants ]

        private const string PackageName = "GalraRo.Atualizador.Console";

        #endregion

        /// <summary>
        /// Quartz entry point for each scheduled firing; the context is ignored, so every run does
        /// the same work as a direct call to Update.
        /// </summary>
        protected override void ExecuteInternal(IJobExecutionContext context)
        {
            Update();
        }

        public void Update()
        {
            try
            {
                Logger.Info("Iniciando atualização do serviço");

                Download();

                Execute();
            }
            catch (Exception ex)
            {
                LogManager.GetLogger<AtualizadorWindowsServiceJob>().Error(ex);
            }
        }

        private void Execute()
        {
            // The executable must sit inside the package folder and carry the package name, giving
            // GalraRo.Atualizador.Console.exe.
            var file = Path.Combine(Util.GetPackagePath(PackageName),
                        string.Format("{0}.exe", PackageName));

            if (!File.Exists(file))
            {
                Logger.Error(string.Format("Arquivo não encontrado {0}", file));
                return;
            }

            Logger.Info(string.Format("Iniciando execução do arquivo {0} com o parâmetro {1}", file, Util.BasePath));

            // The base path is wrapped in double quotes so that a path containing spaces reaches
            // the process as a single argument.
            ProcessExtensions.Execute(file, string.Format("\"{0}\"", Util.BasePath), null, false);

            Logger.Info(string.Format("Arquivo {0} com o parâmetro {1} executado com sucesso", file, Util.BasePath));
        }

        private void Download()
        {
            // When no new package is needed, nothing is downloaded or extracted, and Execute runs
            // the copy already in the package folder.
            if (!Util.ShouldDownloadPackage(PackageName))
                return;

            Logger.Info(string.Format("Iniciando download do pacote {0}", PackageName));

            Util.DownloadPackage(PackageName);

            Logger.Info(string.Format("Download do pacote {0} realizado", PackageName));

            var path = Util.GetPackagePath(PackageName);

            Logger.Info(string.Format("Iniciando descompactação do pacote {0}", PackageName));

            ZipFile.ExtractToDirectory(Util.GetPackageDownloadFile(PackageName), path);

            Logger.Info(string.Format("Descompactação do pacote {0} realizado", PackageName));
        }
    }
}
