/*
 * Refreshes the config of the Jenkins job whose custom workspace mentions orcamentoweb, using a
 * config.xml shipped in a downloaded package while keeping the job's local settings. Execute first
 * fetches and unzips the package when needed, then GetJenkinsXml scans the Jenkins jobs folders
 * for the target job. The package document is applied only when its file was created later than
 * the job file. In that case the job's properties and passwords are merged into the package
 * document, which then overwrites the job file and gets the package's creation time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Common.Logging;
using GalraRo.Atualizador.Comum;
using GalraRo.Atualizador.Utils;
using GalraRo.Core;

namespace GalraRo.Atualizador.Plugin
{
    /// <summary>
    /// Pairs a loaded job config with the path it was read from, so Execute can compare timestamps
    /// and write back to that same file.
    /// </summary>
    public class XmlData
    {
        public XDocument Document { get; set; }

        public string FileName { get; set; }
    }

    public class UpdateJenkinsOrcamentoWebConfigPlugin : IPlugin
    {
        private const string PackageName = "GalraRo.Atualizador.Plugins.UpdateJenkinsOrcamentoWebConfigPlugin";
        private const string PropertiesContentXPath = "/project/buildWrappers/EnvInjectBuildWrapper/info/propertiesContent";
        private const string EnvInjectPasswordWrapperXPath = "/project/buildWrappers/EnvInjectPasswordWrapper/passwordEntries";
        private ILog _logger;
        
        public int Priority { get; } = 1;

        /// <summary>
        /// Created on first use and then reused for the plugin's lifetime.
        /// </summary>
        private ILog Logger => _logger ?? (_logger = LogManager.GetLogger<UpdateJenkinsOrcamentoWebConfigPlugin>());

        public void Execute()
        {
            try
            {
                Download();

                Logger.Info($"Procurando pelo arquivo config.xml no pacote {PackageName}");

                // Read from the package folder that Download may have just filled.
                var configXmlPath = Path.Combine(Util.GetPackagePath(PackageName), "config.xml");

                if (!File.Exists(configXmlPath))
                {
                    LogManager.GetLogger<UpdateJenkinsOrcamentoWebConfigPlugin>().Error($"Arquivo não encontrado {configXmlPath}");
                    return;
                }

                var configXml = XDocument.Load(configXmlPath);
                Logger.Info($"Arquivo {configXmlPath} carregado");

                var jenkinsConfigXml = GetJenkinsXml();

                if (jenkinsConfigXml?.Document == null)
                {
                    Logger.Info("Não foi encontrado arquivo de configuração do Jenkins");
                    return;
                }

                Logger.Info($"Foi encontrado arquivo de configuração do Jenkins no seguinte caminho {jenkinsConfigXml.FileName}");

                // Creation times, not contents, decide whether an update is due. A package file
                // created 10:00 against a job file stamped 09:00 is applied, while an equal or
                // later job stamp makes Execute return without touching anything.
                var creationTimeFrompackage = File.GetCreationTime(configXmlPath);
                var creationTimeFromJenkins = File.GetCreationTime(jenkinsConfigXml.FileName);

                Logger.Info($"Data criação do novo arquivo: {creationTimeFrompackage}");
                Logger.Info($"Data criação do arquivo atual do Jenkins: {creationTimeFromJenkins}");

                if (creationTimeFrompackage <= creationTimeFromJenkins)
                    return;

                // Both adjust methods write into the package document, so they must run before it
                // is saved; the Jenkins document is only read.
                AdjustPropertiesContent(jenkinsConfigXml.Document, configXml);

                AdjustPasswords(jenkinsConfigXml.Document, configXml);

                // The whole job file is replaced by the package document, so only the properties
                // and passwords merged above survive from the old job settings.
                configXml.Save(jenkinsConfigXml.FileName);

                // Stamping the job file with the package time makes the next run see equal times
                // and skip, until a newer package arrives.
                File.SetCreationTime(jenkinsConfigXml.FileName, creationTimeFrompackage);
            }
            catch (Exception ex)
            {
                // Any failure, including a download or unzip error, is logged and swallowed, and
                // the job file is left as it was if the failure came before the save.
                LogManager.GetLogger<UpdateJenkinsOrcamentoWebConfigPlugin>().Error(ex);
            }
        }

        private void Download()
        {
            // When no download is needed, the previously extracted package folder is used as is.
            if (!Util.ShouldDownloadPackage(PackageName))
            {
                return;
            }

            Logger.Info($"Iniciando download do pacote {PackageName}");
            Util.DownloadPackage(PackageName);
            Logger.Info($"Download do pacote {PackageName} realizado");

            var directoryPackage = Util.GetPackagePath(PackageName);

            Logger.Info($"Iniciando descompactação do pacote {PackageName}");
            // ExtractToDirectory without an overwrite option throws if a target file already
            // exists; Execute's catch then ends the run.
            ZipFile.ExtractToDirectory(Util.GetPackageDownloadFile(PackageName), directoryPackage);
            Logger.Info($"Descompactação do pacote {PackageName} realizado");
        }

        private XmlData GetJenkinsXml()
        {
            // Entries are expected to carry a DictionaryEntry as value, whose own Value holds the
            // folder path read below.
            ICollection<KeyValuePair<string, object>> environmentData = (ICollection<KeyValuePair<string, object>>)EnvironmentData.Get();

            var programFiles86 = environmentData.Where(e => e.Key == "ProgramFiles(x86)").Select(e => ((System.Collections.DictionaryEntry) e.Value).Value.ToString()).FirstOrDefault();
            var programW6432 = environmentData.Where(e => e.Key == "ProgramW6432").Select(e => ((System.Collections.DictionaryEntry)e.Value).Value.ToString()).FirstOrDefault();

            if (string.IsNullOrEmpty(programFiles86) && string.IsNullOrEmpty(programW6432))
            {
                LogManager.GetLogger<UpdateJenkinsOrcamentoWebConfigPlugin>().Error("Não foi possível identificar a pasta de instalação do jenkins");
                return null;
            }

            // The x86 folder is searched first, so its matching job wins if both folders contain
            // one.
            var paths = new List<string>();

            if (!string.IsNullOrEmpty(programFiles86))
            {
                paths.Add(Path.Combine(programFiles86, "Jenkins", "jobs"));
            }

            if (!string.IsNullOrEmpty(programW6432))
            {
                paths.Add(Path.Combine(programW6432, "Jenkins", "jobs"));
            }

            Logger.Info($"Procurando por arquivos de configuração do Jenkins nos seguintes caminhos {programFiles86} e {programW6432}");

            // Lists each job subfolder's config.xml and loads the files lazily, one at a time. It
            // stops at the first whose /project/customWorkspace text contains orcamentoweb in any
            // letter case. Returns null when no file matches.
            return paths
                .Where(Directory.Exists)
                .Select(e => new DirectoryInfo(e))
                .Select(d => d.GetDirectories())
                .Where(d => d.Length > 0)
                .SelectMany(d => d, (directories, directory) => Path.Combine(directory.FullName, "config.xml"))
                .Where(File.Exists)
                .Select(f => new {xml = XDocument.Load(f), file = f})
                .Select(xml => new
                {
                    xml = xml.xml,
                    element = xml.xml.XPathEvaluate("/project/customWorkspace") is IEnumerable enu ? enu.Cast<XElement>().FirstOrDefault() : null,
                    file = xml.file
                })
                .Where(t => !string.IsNullOrEmpty(t.element?.Value) && t.element.Value.ToLower().Contains("orcamentoweb"))
                .Select(t => new XmlData {Document = t.xml, FileName = t.file })
                .FirstOrDefault();
        }

        /// <summary>
        /// Rebuilds the package's properties text from the package keys, using the Jenkins value
        /// where that key already exists. For example, a Jenkins job with A=1 and B=2 and a package
        /// with A=9 and C=3 yield A=1 and C=3.
        /// </summary>
        private void AdjustPropertiesContent(XDocument oldXml, XDocument newXml)
        {
            Logger.Info("Iniciando o merge das propriedades");
            var originalValue = (oldXml.XPathEvaluate(PropertiesContentXPath) is IEnumerable old ? old.Cast<XElement>().FirstOrDefault() : null)?.Value;

            var newXmlElement = newXml.XPathEvaluate(PropertiesContentXPath) is IEnumerable @new ? @new.Cast<XElement>().FirstOrDefault() : null;

            var newValue = newXmlElement?.Value;

            // If either side lacks the element or its text, the package's properties are left
            // unchanged.
            if (string.IsNullOrEmpty(originalValue) || string.IsNullOrEmpty(newValue))
            {
                Logger.Info($"Não foi encontrado o seguinte XPath {PropertiesContentXPath}");
                return;
            }

            // A line is split on '\n' only, and at its first '='. Lines without '=' are ignored, and a
            // repeated key keeps its last value.
            var originalProps = originalValue.Split('\n').Select(prop => prop.Split(new[] { '=' }, 2)).Where(arrProp => arrProp.Length == 2).GroupBy(arrProp => arrProp[0]).ToDictionary(group => group.Key, group => group.Last()[1]);
            var newProps = newValue.Split('\n').Select(prop => prop.Split(new[] { '=' }, 2)).Where(arrProp => arrProp.Length == 2).GroupBy(arrProp => arrProp[0]).ToDictionary(group => group.Key, group => group.Last()[1]);

            var sb = new StringBuilder();

            // Only package keys are written, in dictionary order, so a key found only in the
            // Jenkins file, like B above, is dropped.
            foreach (var propKey in newProps.Keys)
            {
                var propValue = originalProps.ContainsKey(propKey) ? originalProps[propKey] : newProps[propKey];
                Logger.Info($"Atualizando propriedade {propKey}={propValue}");
                sb.AppendLine($"{propKey}={propValue}");
            }

            // Each line ends with AppendLine's newline, and the text replaces the package
            // element's content.
            newXmlElement.Value = sb.ToString();
        }

        /// <summary>
        /// Copies each Jenkins password value onto the package entry with the same name. Package
        /// entries without a match keep their value, and Jenkins entries missing from the package
        /// are not added.
        /// </summary>
        private void AdjustPasswords(XDocument oldXml, XDocument newXml)
        {
            Logger.Info("Iniciando o merge das senhas");
            var envInjectPasswordWrapper = oldXml.XPathEvaluate(EnvInjectPasswordWrapperXPath) is IEnumerable enu ? enu.Cast<XElement>().FirstOrDefault() : null;

            if (envInjectPasswordWrapper == null)
            {
                Logger.Info($"Não foi encontrado o seguinte XPath {EnvInjectPasswordWrapperXPath}");
                return;
            }

            var props = envInjectPasswordWrapper.Descendants("EnvInjectPasswordEntry");

            foreach (var envProp in props)
            {
                var nameElement = envProp.Descendants("name").FirstOrDefault();
                if (nameElement == null)
                    continue;

                var valueElement = envProp.Descendants("value").FirstOrDefault();
                var value = valueElement?.Value;

                // Finds the first package entry with a name element whose direct text equals the
                // Jenkins name, then takes that entry's value element.
                var envPropElement = newXml.XPathEvaluate($"{EnvInjectPasswordWrapperXPath}/EnvInjectPasswordEntry") is IEnumerable enu2
                    ? enu2.Cast<XElement>()
                        .FirstOrDefault(entry => entry.Elements("name").Any(n => n.Nodes().OfType<XText>().Any(text => text.Value == nameElement.Value)))
                        ?.Descendants("value").FirstOrDefault()
                    : null;

                // No matching entry, or one without a value element, leaves the package untouched
                // for this name.
                if (envPropElement != null)
                {
                    Logger.Info($"Atualizando senha {nameElement.Value}");
                    envPropElement.Value = value;
                }
            }
        }
    }
}
