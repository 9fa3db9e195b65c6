/*
 * Finds files in the base path whose names start with GalraRo.Atualizador.Plugin. and hands their
 * full paths to the separate console updater executable, which runs with a deleteservicefiles
 * argument to remove them. Execute gathers the paths and joins them into one string.
 * DeleteServiceFiles then builds the command line and starts the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GalraRo.Atualizador.Comum;
using GalraRo.Atualizador.Utils;
using GalraRo.Windows;

namespace GalraRo.Atualizador.Plugin
{
    public class ExcluirPluginsRaizPlugin : IPlugin
    {
        private Common.Logging.ILog _logger;

        private Common.Logging.ILog Logger => _logger ?? (_logger = Common.Logging.LogManager.GetLogger<UpdateJenkinsOrcamentoWebConfigPlugin>());

        /// <summary>
        /// There is no setter or initializer, so this value is always 0.
        /// </summary>
        public int Priority { get; }

        private static string WindowsServiceName = "GalraRo.Atualizador";

        public void Execute()
        {
            string filterFiles = $"GalraRo.Atualizador.Plugin.*";

            Logger.Info("Iniciando execução do plugin ExcluirPluginsRaizPlugin");
            Logger.Info($"Procurando pelo diretório {Util.BasePath}");

            // If the base folder is missing, the run ends silently and no error is logged.
            if (!Directory.Exists(Util.BasePath))
                return;

            Logger.Info($"Diretório {Util.BasePath} encontrado");

            var dirInfo = new DirectoryInfo(Util.BasePath);

            Logger.Info($"Procurando por arquivos com o padrão {filterFiles} no diretório {Util.BasePath}");

            var files = dirInfo.GetFiles("GalraRo.Atualizador.Plugin.*");

            Logger.Info($"Foram encontrados {files.Length} arquivos com o padrão {filterFiles} no diretório {Util.BasePath}");

            if (files.Length <= 0)
                return;

            var sbFiles = new StringBuilder();

            var semicolon = string.Empty;

            // Builds a semicolon-separated list. The separator is empty before the first path and
            // becomes ';' after it, so paths a and b give "a;b", with no leading or trailing ';'.
            foreach (var fileInfo in files)
            {
                Logger.Info($"Marcando o arquivo {fileInfo.FullName} para exclusão");

                sbFiles.Append($"{semicolon}{fileInfo.FullName}");

                if (string.IsNullOrEmpty(semicolon))
                    semicolon = ";";
            }

            if (sbFiles.Length > 0)
                DeleteServiceFiles(sbFiles.ToString());
        }

        private void DeleteServiceFiles(string files)
        {
            string rollbackArgument = "deleteservicefiles";
            string packageName = $"GalraRo.Atualizador.Console";
            string executatablePath = Path.Combine(Util.GetPackagePath(packageName), $"{packageName}.exe");

            if (!File.Exists(executatablePath))
            {
                Logger.Error($"Arquivo não encontrado {executatablePath}");
                return;
            }

            Logger.Info($"Iniciando execução do arquivo {executatablePath} com o parâmetro {rollbackArgument}");
            // The whole list is wrapped in double quotes so the console program receives it as one
            // argument after the verb, even when the paths contain spaces.
            ProcessExtensions.Execute(executatablePath, $"{rollbackArgument} \"{files}\"", null, false);
            Logger.Info($"Arquivo {executatablePath} com o parâmetro {rollbackArgument} executado com sucesso");
        }
    }
}
