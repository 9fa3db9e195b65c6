/*
 * Base for every installable package. It holds the settings read from JSON and drives installation
 * as a fixed sequence: check whether the package is installed, download into a per-package folder
 * under a fixed root, extract the zip when compressed, run the subclass's Execute, then run
 * configuration actions. Status, IsInstalled, IsProcessing and Executed change only through update
 * methods that raise PropertyChanged, and StatusUpdated for status, so a bound UI can follow
 * progress. GetPackage and Uncompress set FilePath and DestinationFolder before Execute reads
 * them, and failures are accumulated in Fail or rethrown from Install with the package name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using GalraRo.Core;
using GalraRo.Core.Logging;
using GalraRo.Instalador.Annotations;
using GalraRo.Instalador.Entities.Actions;
using GalraRo.Instalador.Entities.CheckInstallers;
using GalraRo.Windows;
using Newtonsoft.Json;
using Command = GalraRo.Instalador.Entities.Command;
using Environment = System.Environment;

namespace GalraRo.Instalador.Entities
{
    public abstract class Package : INotifyPropertyChanged
    {
        public abstract void Execute();
        public abstract string GetInstalledFolder();

        public event Action<Package> StatusUpdated;

        /// <summary>
        /// Acumula uma falha para o pacote. Evita entradas duplicadas
        /// quando a mesma falha eh reportada mais de uma vez.
        /// </summary>
        public void AppendFail(string message)
        {
            // The duplicate check is a substring test against all accumulated text, so a message
            // contained in an earlier one is dropped as well.
            if (_fail.ToString().Contains(message))
                return;
            _fail.AppendLine(message);
        }

        private readonly StringBuilder _fail = new StringBuilder();

        /// <summary>
        /// Null means not yet checked. CheckIfPackageIsInstalled runs the probe only while it is
        /// null, so the answer stays cached until UpdateIsInstalled sets it again.
        /// </summary>
        private Boolean? _isInstalled;

        [JsonConverter(typeof(PackageActionJsonConverter))]
        public List<PackageAction> Actions { get; set; }

        public string AlternateName { get; set; }

        [JsonConverter(typeof(CheckInstallJsonConverter))]
        public CheckInstall CheckInstall { get; set; }

        public string ClassKey { get; set; }

        public IList<Command> Commands { get; set; }

        public Boolean Compressed { get; set; }

        public string CopyTo { get; set; }

        public string DestinationFolder { get; set; }

        public Boolean Disabled { get; set; }

        public Boolean Executed { get; set; }

        public string Fail => _fail.ToString();

        public string FileName { get; set; }

        public string FilePath { get; set; }

        public Boolean IsInstalled => _isInstalled ?? false;

        public Boolean IsProcessing { get; set; }

        public Location Location { get; set; }

        public string Name { get; set; }

        public Boolean Overwrite { get; set; }

        /// <summary>
        /// For example, Name "Python" with Version "3.8" gives "Python - 3.8"; this text also names
        /// the package's download folder.
        /// </summary>
        public string NameComplete => string.IsNullOrEmpty(Version) ? Name : $"{Name} - {Version}";

        public List<string> UsedBy { get; set; }

        public string Status { get; set; }

        public Platform? TargetPlatform { get; set; }

        public PackageType Type { get; set; }

        public Boolean SkipGetPackage { get; set; }

        public string Version { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public Boolean CheckIfPackageIsInstalled()
        {
            if (_isInstalled == null)
            {
                UpdateIsProcessing(true);
                // A package with no CheckInstall is recorded as not installed.
                UpdateIsInstalled(((CheckInstall != null) && CheckInstall.IsInstalled()));
                UpdateIsProcessing(false);
            }

            UpdateStatus(_isInstalled.HasValue && _isInstalled.Value? "Instalado" : "Não instalado");

            return _isInstalled ?? false;
        }

        /// <summary>
        /// Returns the package's folder under the fixed download root, named after NameComplete. By
        /// default it first removes any existing folder, retrying the delete once and pausing one
        /// second, then recreates it empty.
        /// </summary>
        public string GetDirectory(Boolean deleteFolder = true)
        {
            var downloadFolder = $@"C:\galraroWeb\pacotes-instalador";
            var path = Path.Combine(downloadFolder, NameComplete);

            if (deleteFolder && Directory.Exists(path))
            {
                var directory = new DirectoryInfo(path);
                try
                {
                    directory.Delete(true);
                }
                catch (Exception ex)
                {
                    // The retry is a single second attempt; if it also fails, the exception
                    // propagates to the caller.
                    directory.Delete(true);
                }

                Thread.Sleep(1000);
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }

        public void Install()
        {
            var log = new LogMU(new[] { nameof(Package), nameof(Install) });
            try
            {
                // Fail is cleared first so each attempt reports only its own failures, which
                // GetPackage may turn into the thrown message.
                _fail.Clear();
                UpdateIsProcessing(true);
                log.Info($"Instalando pacote '{NameComplete}'");

                // Python packages are probed again on every install instead of relying on the
                // cached state.
                if ((Type == PackageType.PythonPackage) && (CheckInstall != null))
                {
                    UpdateIsInstalled(CheckInstall.IsInstalled());
                }

                // Download, extraction and Execute happen only when the package is not yet
                // installed, but the allowed actions always run. At the end IsInstalled becomes
                // true even when installation was skipped.
                if (!IsInstalled)
                {
                    GetPackage();

                    if (Compressed)
                    {
                        Uncompress();
                    }

                    UpdateStatus("Instalando");
                    Execute();
                }

                ExecuteActions();

                // The status is set only for a fresh install; an already installed package keeps
                // the status from its check.
                if (!IsInstalled)
                {
                    UpdateStatus("Instalado");
                }

                UpdateIsInstalled(true);
                log.Info($"Pacote '{NameComplete}' instalado com sucesso");
            }
            catch (Exception ex)
            {
                log.Error($"Falha instalando pacote '{NameComplete}': {GalraRo.Core.Logging.ObterStackTraceCompleta.Obter(ex)}");
                UpdateStatus("Falha");
                throw new Exception($"Pacote '{NameComplete}': {ex.Message}", ex);
            }
            finally
            {
                // Runs on success and on failure alike, so a failed package also ends as not
                // processing and marked as executed.
                UpdateIsProcessing(false);
                UpdateExecuted(true);
            }
        }

        public void UpdateStatus(string status)
        {
            Status = status;
            StatusUpdated?.Invoke(this);
            OnPropertyChanged(nameof(Status));
        }

        /// <summary>
        /// Runs the commands in order, keeping those whose TargetPlatform is absent or matches the
        /// OS bitness. The first failing command throws, and the remaining ones are skipped.
        /// </summary>
        protected void ExecuteCommands()
        {
            if (Commands == null || !Commands.Any())
                return;

            var plarform = Environment.Is64BitOperatingSystem ? Platform.x64 : Platform.x86;
            foreach (var command in Commands.Where(c => !c.TargetPlatform.HasValue || c.TargetPlatform.Value == plarform))
            {
                var workFolder = !string.IsNullOrEmpty(DestinationFolder) ? DestinationFolder : null;
                // A command's WorkingDirectory wins and is joined under DestinationFolder.
                // Otherwise the command runs in DestinationFolder, or in the helper's default when
                // that is empty.
                workFolder = command.WorkingDirectory != null ? command.WorkingDirectory.Get(DestinationFolder) : workFolder;

                new LogMU(new[] { nameof(Package), nameof(ExecuteCommands), NameComplete }).Info($"executando comando: {command}");

                var result = command.Cmd
                    ? ProcessExtensions.ExecuteCommandWithResult(command.Exec, workFolder)
                    : ProcessExtensions.ExecuteWithResult(command.Exec, command.Arguments, workFolder);
                if (!result.Succeeded)
                    throw new Exception($"Falha ao executar o comando {result.Describe()}");
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ExecuteActions()
        {
            // While the package is not installed every action runs; once it is installed, only
            // actions flagged CanRunWithoutInstall run.
            if ((Actions == null) || !Actions.Any(a => a.CanRunWithoutInstall || !IsInstalled))
                return;

            UpdateStatus("Configurando");
            foreach (var action in Actions.Where(a => a.CanRunWithoutInstall || !IsInstalled))
            {
                action.Execute();
            }

            UpdateStatus("Configuração finalizada");
        }

        private void GetPackage()
        {
            if (SkipGetPackage)
                return;

            // Also assigns FilePath, which Uncompress and the subclasses' Execute read later.
            var tempfilePath = GetTempFilePath();
            FileLocation.Get(this, Location, FileName, tempfilePath, Overwrite);
            // FileLocation.Get nao lanca excecao em falha de download; a causa fica registrada em Fail.
            // Sem essa checagem, a falha real ficaria mascarada nas etapas seguintes.
            if (!File.Exists(tempfilePath))
            {
                throw new Exception(string.IsNullOrEmpty(Fail)
                    ? $"falha no download (sem detalhe)"
                    : Fail);
            }
        }

        private string GetTempFilePath()
        {
            // Passes false so the folder is not wiped, letting an earlier download be reused when
            // Overwrite is false.
            var directory = GetDirectory(false);
            FilePath = Path.Combine(directory, FileName);
            return FilePath;
        }

        private void SaveTempFile(byte[] buffer)
        {
            if (buffer == null || buffer.Length == 0)
                return;

            var fullPath = GetTempFilePath();
            File.WriteAllBytes(FilePath, buffer);
        }

        /// <summary>
        /// Extracts into an "uncompressed" folder next to the downloaded file and points
        /// DestinationFolder there, so Execute and the commands work on the extracted files. A
        /// missing file or SkipGetPackage leaves DestinationFolder as configured.
        /// </summary>
        private void Uncompress()
        {
            if (SkipGetPackage)
                return;

            if (!File.Exists(FilePath))
                return;

            UpdateStatus("Descompactando");
            DestinationFolder = Path.Combine(Path.GetDirectoryName(FilePath), "uncompressed");

            // The previous extraction is removed because ExtractToDirectory throws when a file it
            // would write already exists.
            if (Directory.Exists(DestinationFolder))
            {
                var directory = new DirectoryInfo(DestinationFolder);
                try
                {
                    directory.Delete(true);
                }
                catch
                {
                    // segunda tentativa de remocao recursiva.
                    directory.Delete(true);
                }
            }

            ValidarLimiteDeCaminho();
            ZipFile.ExtractToDirectory(FilePath, DestinationFolder);

            UpdateStatus("Descompatação finalizada");
        }

        /// <summary>
        /// Longest full path accepted after extraction; a path of exactly 259 characters passes.
        /// </summary>
        private const int MaxCaminhoDoWindows = 259;

        // O Windows nao comporta caminhos com mais de 260 caracteres, e a descompactacao falha nesses casos.
        // Antes de extrair, descobre o maior caminho que o conteudo do zip produziria (a partir da pasta
        // de destino) e falha com mensagem objetiva caso ele ultrapasse o limite do Windows, indicando o
        // pacote de origem do problema.
        private void ValidarLimiteDeCaminho()
        {
            var log = new LogMU(new[] { nameof(Package), nameof(ValidarLimiteDeCaminho), NameComplete });
            using (var zip = ZipFile.OpenRead(FilePath))
            {
                // Only the longest entry name is measured, since every entry shares the same
                // DestinationFolder prefix. For example, a 200-character folder plus a separator
                // plus a 70-character entry gives 271, which throws.
                var maiorEntrada = zip.Entries.Select(entrada => entrada.FullName).OrderByDescending(nome => nome.Length).FirstOrDefault();
                // An empty zip has no entry to measure and passes.
                if (string.IsNullOrEmpty(maiorEntrada))
                    return;

                var caminhoComError = $@"{DestinationFolder}\{maiorEntrada.Replace('/', '\\')}";
                log.Info($"maior caminho apos descompactar: {caminhoComError.Length} de {MaxCaminhoDoWindows} caracteres ({caminhoComError})");
                if (caminhoComError.Length <= MaxCaminhoDoWindows)
                    return;

                throw new PathTooLongException(
                    $"O arquivo '{maiorEntrada}' do pacote '{NameComplete}' resultaria num caminho de " +
                    $"{caminhoComError.Length} caracteres, acima do limite de {MaxCaminhoDoWindows} do Windows: {caminhoComError}. " +
                    "Use um nome de versao mais curto no pacote ou remova arquivos de nome longo de dentro dele.");
            }
        }

        private void UpdateExecuted(Boolean executed)
        {
            Executed = executed;
            OnPropertyChanged(nameof(Executed));
        }

        private void UpdateIsInstalled(Boolean isInstalled)
        {
            _isInstalled = isInstalled;
            OnPropertyChanged(nameof(IsInstalled));
        }

        private void UpdateIsProcessing(bool isProcessing)
        {
            IsProcessing = isProcessing;
            OnPropertyChanged(nameof(IsProcessing));
        }
    }
}
