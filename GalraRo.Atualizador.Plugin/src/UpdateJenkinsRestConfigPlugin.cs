/*
 * Merges a Jenkins job configuration shipped in a downloaded package into the job currently
 * installed under the Jenkins jobs folder. Execute downloads and unpacks the package when needed,
 * then locates the installed job whose custom workspace mentions rest. Only when the package's
 * config.xml was created later than the installed file does it copy the installed property values
 * and password values into the package document. That package document is then saved over the
 * installed file, and the installed file gets the package file's creation time. Any exception is
 * logged and swallowed.
 */
using System;
using System.Collections.Generic;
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
    public class UpdateJenkinsRestConfigPlugin : IPlugin
    {
        private ILog _logger;

        private ILog Logger => _logger ?? (_logger = LogManager.GetLogger<UpdateJenkinsRestConfigPlugin>());

        public int Priority { get; } = 1;

        private const string PackageName = "GalraRo.Atualizador.Plugins.UpdateJenkinsRestConfigPlugin";
        /// <summary>
        /// XPath to the EnvInject properties block, which holds newline-separated key=value lines.
        /// </summary>
        private const string PropertiesContentXPath = "/project/buildWrappers/EnvInjectBuildWrapper/info/propertiesContent";
        private const string EnvInjectPasswordWrapperXPath = "/project/buildWrappers/EnvInjectPasswordWrapper/passwordEntries";

        public void Execute()
        {
            try
            {
                Download();

                Logger.Info($"Procurando pelo arquivo config.xml no pacote {PackageName}");

                var filename = Path.Combine(Util.GetPackagePath(PackageName), "config.xml");

                if (!File.Exists(filename))
                {
                    LogManager.GetLogger<UpdateJenkinsRestConfigPlugin>()
                        .Error($"Arquivo não encontrado {filename}");

                    return;
                }

                var xDocumentOldXml = XDocument.Load(filename);

                Logger.Info($"Arquivo {filename} carregado");

                var jenkinsXml = GetJenkinsXml();

                if (jenkinsXml?.Document == null)
                {
                    Logger.Info("Não foi encontrado arquivo de configuração do Jenkins");
                    return;
                }

                Logger.Info($"Foi encontrado arquivo de configuração do Jenkins no seguinte caminho {jenkinsXml.FileName}");

                // Creation times act as versions, and the merge runs only when the package file is
                // strictly newer. Equal times, such as those left by the SetCreationTime call
                // below, stop it.
                var newFileCreateTime = File.GetCreationTime(filename);
                var oldFileCreateTime = File.GetCreationTime(jenkinsXml.FileName);

                Logger.Info($"Data criação do novo arquivo: {newFileCreateTime}");
                Logger.Info($"Data criação do arquivo atual do Jenkins: {oldFileCreateTime}");

                if (newFileCreateTime <= oldFileCreateTime)
                    return;

                // Argument order matters here. The installed document is the first (source)
                // argument and the package document the second (target), so both merges write into
                // the package document, which is the one that gets saved.
                AdjustPropertiesContent(jenkinsXml.Document, xDocumentOldXml);
                AdjustPasswords(jenkinsXml.Document, xDocumentOldXml);

                xDocumentOldXml.Save(jenkinsXml.FileName);

                // Stamping the installed file with the package file's creation time means the next
                // run with the same package sees equal times and skips the merge.
                File.SetCreationTime(jenkinsXml.FileName, newFileCreateTime);

            }
            catch (Exception e)
            {
                LogManager.GetLogger<UpdateJenkinsRestConfigPlugin>().Error(e);
            }
        }

        private void Download()
        {
            // When no download is needed, the package folder already on disk is used as it is.
            if (!Util.ShouldDownloadPackage(PackageName))
                return;

            Logger.Info($"Iniciando download do pacote {PackageName}");

            Util.DownloadPackage(PackageName);

            Logger.Info($"Download do pacote {PackageName} realizado");

            var extractDirectory = Util.GetPackagePath(PackageName);

            Logger.Info($"Iniciando descompactação do pacote {PackageName}");

            // The two-argument ExtractToDirectory throws an IOException if a file it extracts
            // already exists in the target, and that exception ends Execute through its catch.
            ZipFile.ExtractToDirectory(Util.GetPackageDownloadFile(PackageName), extractDirectory);

            Logger.Info($"Descompactação do pacote {PackageName} realizado");
        }

        private XmlData GetJenkinsXml()
        {
            // EnvironmentData.Get returns a dynamic object that is read here as a key/value
            // collection. Each value is unwrapped as a DictionaryEntry, and its Value is turned
            // into a string.
            dynamic environment = EnvironmentData.Get();

            ICollection<KeyValuePair<string, object>> localConfig = environment;

            var programFilesX86 = localConfig.Where(e => e.Key == "ProgramFiles(x86)")
                        .Select(e => ((System.Collections.DictionaryEntry)e.Value).Value.ToString())
                        .FirstOrDefault();

            var programW6432 = localConfig.Where(e => e.Key == "ProgramW6432")
                .Select(e => ((System.Collections.DictionaryEntry)e.Value).Value.ToString())
                .FirstOrDefault();

            // Without either Program Files path there is nowhere to look, so this returns null and
            // Execute logs that no Jenkins configuration was found.
            if (string.IsNullOrEmpty(programW6432) && string.IsNullOrEmpty(programFilesX86))
            {
                LogManager.GetLogger<UpdateJenkinsOrcamentoWebConfigPlugin>()
                    .Error($"Não foi possível identificar a pasta de instalação do jenkins");
                return null;
            }

            var dirs = new List<string>();

            if (!string.IsNullOrEmpty(programFilesX86))
                dirs.Add(Path.Combine(programFilesX86, "Jenkins", "jobs"));

            if (!string.IsNullOrEmpty(programW6432))
                dirs.Add(Path.Combine(programW6432, "Jenkins", "jobs"));

            Logger.Info($"Procurando por arquivos de configuração do Jenkins nos seguintes caminhos {programFilesX86} e {programW6432}");

            // Scans every job folder under each existing jobs path, starting with the x86 path. It
            // loads each job's config.xml and returns the first one whose /project/customWorkspace
            // text, lower-cased, contains rest; for example, a workspace named Build-REST matches.
            // Every config.xml reached before a match is parsed, so a malformed one throws.
            // Returns null when no job matches.
            return dirs.Where(Directory.Exists)
                        .Select(path => new DirectoryInfo(path))
                        .Select(dirInfo => dirInfo.GetDirectories())
                        .Where(directories => directories.Length != 0)
                        .SelectMany(directories => directories, (directories, directory) => Path.Combine(directory.FullName, $"config.xml"))
                        .Where(File.Exists)
                        .Select(f => new { xml = XDocument.Load(f), file = f })
                        .Select(xml =>
                        {
                            var customWorkspace = xml.xml.XPathEvaluate("/project/customWorkspace") as System.Collections.IEnumerable;

                            return new { xml = xml.xml, element = customWorkspace?.Cast<XElement>().FirstOrDefault(), xml.file };
                        })
                        .Where(t => !string.IsNullOrEmpty(t.element?.Value) && t.element.Value.ToLower().Contains("rest"))
                        .Select(t => new XmlData { Document = t.xml, FileName = t.file })
                        .FirstOrDefault();

        }

        /// <summary>
        /// Rebuilds the target's properties block. Its keys and their order come from the package
        /// content (newXml), and each value comes from the installed content (oldXml) when that key
        /// exists there. Keys found only in the installed content are dropped. Example: installed
        /// A=1 and B=2 with package A=9 and C=3 give A=1 then C=3.
        /// </summary>
        private void AdjustPropertiesContent(XDocument oldXml, XDocument newXml)
        {

            Logger.Info($"Iniciando o merge das propriedades");

            var oldElement = (oldXml.XPathEvaluate(PropertiesContentXPath) as System.Collections.IEnumerable)?.Cast<XElement>()
                .FirstOrDefault();

            var oldPropertiesContent = oldElement?.Value;

            var newElement = (newXml.XPathEvaluate(PropertiesContentXPath) as System.Collections.IEnumerable)?.Cast<XElement>().FirstOrDefault();
            var newPropertiesContent = newElement?.Value;

            // If either block is missing or empty, the package properties are left unchanged.
            if (string.IsNullOrEmpty(oldPropertiesContent) ||
                string.IsNullOrEmpty(newPropertiesContent))
            {
                Logger.Info($"Não foi encontrado o seguinte XPath {PropertiesContentXPath}");
                return;
            }

            // Lines with no "=" are dropped; the value is everything after the first "=", and a
            // key repeated on two lines keeps its last value. Example: "A=1\nB=x=y\nC" yields A and B.
            var oldPropertiesValues = oldPropertiesContent.Split('\n')
                .Select(prop => prop.Split(new[] { '=' }, 2))
                .Where(arrProp => arrProp.Length == 2)
                .GroupBy(arrProp => arrProp[0])
                .ToDictionary(group => group.Key, group => group.Last()[1]);

            // The package content is parsed the same way as the installed content above.
            var newPropertiesValues = newPropertiesContent.Split('\n')
                .Select(prop => prop.Split(new[] { '=' }, 2))
                .Where(arrProp => arrProp.Length == 2)
                .GroupBy(arrProp => arrProp[0])
                .ToDictionary(group => group.Key, group => group.Last()[1]);

            var sbPropertiesContent = new StringBuilder();

            foreach (var key in newPropertiesValues.Keys)
            {
                var value = oldPropertiesValues.ContainsKey(key) ? oldPropertiesValues[key] : newPropertiesValues[key];

                Logger.Info($"Atualizando propriedade {key}={value}");

                sbPropertiesContent.AppendLine($"{key}={value}");
            }

            // Each rebuilt line ends with the newline added by AppendLine, so the block ends with
            // a trailing line break.
            newElement.Value = sbPropertiesContent.ToString();
        }

        /// <summary>
        /// Copies secret values by entry name from the installed wrapper (oldXml) into the package
        /// wrapper (newXml). Package entries with no installed counterpart keep their own value,
        /// and installed entries with no name element are skipped.
        /// </summary>
        private void AdjustPasswords(XDocument oldXml, XDocument newXml)
        {

            Logger.Info($"Iniciando o merge das senhas");

            var passwordWrapperElement = (oldXml.XPathEvaluate(EnvInjectPasswordWrapperXPath) as System.Collections.IEnumerable)?.Cast<XElement>()
                .FirstOrDefault();

            if (passwordWrapperElement == null)
            {
                Logger.Info($"Não foi encontrado o seguinte XPath {EnvInjectPasswordWrapperXPath}");
                return;
            }

            var passwordEntries = passwordWrapperElement.Descendants("EnvInjectPasswordEntry");

            foreach (var envInjectPasswordEntry in passwordEntries)
            {
                var nameElement = envInjectPasswordEntry.Descendants("name").FirstOrDefault();

                if (nameElement == null)
                    continue;

                var passwordValue = envInjectPasswordEntry.Descendants("value").FirstOrDefault()?.Value;

                // Finds the package entry whose name text exactly equals the installed entry's
                // name, and only the first such match is updated.
                var nodesWithSameName = (newXml.XPathEvaluate($"{EnvInjectPasswordWrapperXPath}/EnvInjectPasswordEntry[name/text()='{nameElement.Value}']") as System.Collections.IEnumerable)?.Cast<XElement>().FirstOrDefault();

                var passwordValueElement = nodesWithSameName?.Descendants("value").FirstOrDefault();

                if (passwordValueElement == null) continue;

                Logger.Info($"Atualizando senha {nameElement.Value}");

                passwordValueElement.Value = passwordValue;
            }
        }
    }
}
