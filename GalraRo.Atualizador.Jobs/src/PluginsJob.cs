/*
 * Quartz job that updates a plugin package and runs the plugins inside it. Update calls Download,
 * which fetches and unzips the package only when Util reports that one is needed, and then
 * Execute. Execute loads every DLL in the package folder whose name ends in .plugin.dll, creates
 * its plugin types and runs them in priority order. A failure while downloading, extracting,
 * loading an assembly, reading its types or creating an instance ends the whole run. A failure
 * inside a single plugin's Execute is logged, and the remaining plugins still run.
 */
using Common.Logging;
using GalraRo.Atualizador.Comum;
using GalraRo.Atualizador.Utils;
using Quartz;
using Spring.Scheduling.Quartz;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace GalraRo.Atualizador.Jobs
{
    public class PluginsJob : QuartzJobObject
    {
        #region [ Logs ]

        private ILog _logger;
        private ILog Logger
        {
            get
            {
                return _logger ?? (_logger = LogManager.GetLogger<PluginsJob>());
            }
        }

        #endregion

        #region [ Constants ]

        private const string PackageName = "GalraRo.Atualizador.Plugins";

        #endregion

        protected override void ExecuteInternal(IJobExecutionContext context)
        {
            Update();
        }

        public void Update()
        {
            try
            {
                // Download must come first so that Execute scans the freshly extracted files; an
                // exception from it skips Execute entirely.
                Download();

                Execute();
            }
            catch (Exception ex)
            {
                LogManager.GetLogger<AtualizadorWindowsServiceJob>().Error(ex);
            }
        }

        private void Download()
        {
            // Returning here leaves the package folder unchanged, so plugins from an earlier
            // extraction are loaded and run again.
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

        private void Execute()
        {
            var dirInfo = new DirectoryInfo(Util.GetPackagePath(PackageName));

            Logger.Info(string.Format("Procurando por arquivos com o padrão *.plugins.dll no diretório {0}", dirInfo.FullName));

            // In any case, as Windows matches the pattern (the plugins' GalraRo.Atualizador.Plugin.dll).
            var files = dirInfo.GetFiles("*.dll").Where(f => f.Name.EndsWith(".plugin.dll", StringComparison.OrdinalIgnoreCase)).ToArray();

            // A folder with no matching file ends the job quietly, with no log entry after the
            // search message.
            if (!files.Any())
                return;

            Logger.Info(string.Format("Foram encontrados {0} arquivos com o padrão *.plugins.dll", files.Length));

            foreach (var file in files)
            {
                var assembly = Assembly.LoadFile(file.FullName);

                if (assembly == null)
                    continue;

                Logger.Info(string.Format("Assembly {0} carregado", file.FullName));

                Logger.Info(string.Format("Procurando por classes que implementam a interface IPlugin no assembly {0}", file.FullName));

                // Types are picked by interface name, not by interface type, so any interface
                // whose simple name contains IPlugin qualifies. The as IPlugin cast below then
                // drops types that do not implement the IPlugin from GalraRo.Atualizador.Comum.
                var query = assembly.GetTypes()
                    .Where(t => t.GetInterfaces()
                        .Any(i => i.Name.Contains("IPlugin")));

                if (!query.Any())
                    continue;

                Logger.Info(string.Format("Foram encontradas {0} classes que implementam a interface IPlugin no assembly {1}", query.Count(), file.FullName));

                var list = new List<IPlugin>();

                foreach (var item in query)
                {
                    Logger.Info(string.Format("Criando instância da classe {0}", item.FullName));

                    // CreateInstance uses the type's public parameterless constructor. A type
                    // without one throws, which leaves every loop here and ends the job.
                    var instance = assembly.CreateInstance(item.FullName) as IPlugin;

                    if (instance == null)
                        continue;

                    Logger.Info(string.Format("Instância da classe {0} criada", item.FullName));

                    list.Add(instance);
                }

                if (!list.Any())
                    continue;

                Logger.Info("Iniciando execução dos plugins");

                // Ordering applies only among plugins from the same assembly, and assemblies run
                // in the order GetFiles returned them. OrderBy is ascending and stable, so for
                // priorities 2, 0 and 0 the two zero-priority plugins run first, in discovery
                // order, and the plugin with priority 2 runs last.
                foreach (var item in list.OrderBy(p => p.Priority))
                {
                    if (item == null)
                        continue;

                    var type = item.GetType();

                    // Each plugin is guarded on its own, so one failing plugin is logged and the
                    // rest of the list still runs.
                    try
                    {
                        Logger.Info(string.Format("Iniciando execução do plugin {0}", type.FullName));

                        item.Execute();

                        Logger.Info(string.Format("Plugin {0} executado", type.FullName));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(string.Format("Falha ao executar o plugin {0}", type.FullName));
                        Logger.Error(ex);
                    }
                }

                Logger.Info("Execução dos plugins finalizada");
            }
        }
    }
}
