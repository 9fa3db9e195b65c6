/*
 * Checks, removes and validates the Python runtime that is installed to a fixed folder, around the
 * installer packages whose name starts with "Python " and contains "Add to Path". When the
 * installed runtime is older than the package's version, UninstallPreviousPythonIfNeeded downloads
 * the 3.10.11 installer, runs its uninstall and then deletes the target folder.
 * RemoverInstalacaoOrfaSeNecessario handles Uninstall registry entries left behind without
 * python.exe. It first tries the extracted installer, then msiexec, and checks the registry again
 * after each step. ValidarPythonInstaladoSeNecessario confirms afterwards that python.exe exists
 * and that pip answers. Versions are compared by their numeric parts, padded with zeros.
 */
using GalraRo.Core.Logging;
using GalraRo.Windows;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.ServiceProcess;

namespace GalraRo.Instalador.Entities
{
    public static class PythonInstallerMaintenance
    {
        /// <summary>
        /// Used as the existence check for orphaned installs, as the first runtime probed for its
        /// version, as the pip validation target, and (through its parent folder) as the directory
        /// that gets deleted.
        /// </summary>
        public const string TargetPythonPath = "C:\\galraroWeb\\python\\python.exe";
        public const string CaminhoPastaLog = "c:\\temp";
        /// <summary>
        /// These four constants describe the 3.10.11 package, which is downloaded only to get an
        /// installer able to run "/uninstall".
        /// </summary>
        private const string PreviousPythonPackageName = "Python 3.10.11 Add to Path (64-bit)";
        private const string PreviousPythonZipFileName = "python-3.10.11150.0.zip";
        private const string PreviousPythonInstallerFileName = "python-3.10.11-amd64.exe";
        private const string PreviousPythonRuntimeVersion = "3.10.11";

        /// <summary>
        /// Installed versions come back as four-part Versions such as 3.10.11.0. CompareVersionText
        /// pads "3.10.11" with a zero, so the two compare as equal (0). If no runtime is found, the
        /// result is false.
        /// </summary>
        public static bool IsPreviousPythonInstalled()
        {
            var installedRuntimeVersion = GetInstalledRuntimeVersion();
            return installedRuntimeVersion != null && CompareVersionText(installedRuntimeVersion.ToString(), PreviousPythonRuntimeVersion) == 0;
        }

        /// <summary>
        /// For example, "Python 3.10.11 Add to Path (64-bit)" matches. The "Python " prefix and
        /// "Add to Path" are both matched without regard to case, and the package must also be of
        /// type Installer.
        /// </summary>
        public static bool IsPythonInstallerPackage(Package package) => package != null
            && package.Type == PackageType.Installer
            && !string.IsNullOrEmpty(package.Name)
            && package.Name.StartsWith("Python ", StringComparison.OrdinalIgnoreCase)
            && package.Name.IndexOf("Add to Path", StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// This acts only when both versions are known and the installed one is strictly older than
        /// the expected one. Whatever the older version is, the 3.10.11 installer is the one used
        /// to uninstall.
        /// </summary>
        public static void UninstallPreviousPythonIfNeeded(Package package)
        {
            if (!IsPythonInstallerPackage(package))
            {
                return;
            }

            // A null result on either side means there is nothing to compare, so nothing is
            // removed.
            var expectedVersion = GetExpectedRuntimeVersion(package);
            var installedRuntimeVersion = GetInstalledRuntimeVersion();
            if (expectedVersion == null || installedRuntimeVersion == null)
            {
                return;
            }

            // For example, installed 3.10.11 against expected 3.12.4 gives -1, so removal goes
            // ahead. Installed 3.12.4 or newer gives 0 or 1, and the method returns.
            if (CompareVersionText(installedRuntimeVersion.ToString(), expectedVersion.ToString()) >= 0)
            {
                return;
            }

            package.UpdateStatus(string.Format("Removendo Python {0} antes de instalar {1}", installedRuntimeVersion, expectedVersion));

            var uninstallerFolder = DownloadAndExtractPreviousPythonInstaller(package);
            // The search is recursive because the zip may place the exe in a subfolder. The first
            // match is used.
            var uninstallerExecutablePath = Directory
                .GetFiles(uninstallerFolder, PreviousPythonInstallerFileName, SearchOption.AllDirectories)
                .FirstOrDefault();
            if (string.IsNullOrEmpty(uninstallerExecutablePath))
            {
                throw new FileNotFoundException("Instalador python-3.10.11-amd64.exe nao encontrado em " + uninstallerFolder);
            }

            var uninstallerWorkingFolder = Path.GetDirectoryName(uninstallerExecutablePath);
            var uninstallerExecutableName = Path.GetFileName(uninstallerExecutablePath);
            // A nonzero exit code throws, so the folder below is deleted only after a successful
            // uninstall.
            var exitCode = uninstallerExecutableName.Execute("/uninstall /quiet", uninstallerWorkingFolder, false);
            if (exitCode != 0)
            {
                throw new Exception(string.Format("Falha ao remover Python {0}. Codigo de saida: {1}", installedRuntimeVersion, exitCode));
            }

            // Files left in the target folder are deleted after the uninstall.
            RemoveTargetPythonDirectory(package);
            package.UpdateStatus(string.Format("Python {0} removido", installedRuntimeVersion));
        }

        /// <summary>
        /// Remove a instalacao orfa detectada do Python antes de instalar.
        ///
        /// Acontece quando o executavel foi apagado, mas o registro de desinstalacao do
        /// Msi ficou. Msi trata o cenario como instalacao ja existente e sai sem copiar
        /// os arquivos.
        /// </summary>
        public static void RemoverInstalacaoOrfaSeNecessario(Package package)
        {
            // The steps run in order: the extracted installer's own uninstall, then msiexec for
            // any entries still present, then a final registry check that throws if entries
            // remain.
            if (!IsPythonInstallerPackage(package))
            {
                return;
            }

            var log = new LogMU(new[] { nameof(PythonInstallerMaintenance), nameof(RemoverInstalacaoOrfaSeNecessario) });
            var expectedVersion = GetExpectedRuntimeVersion(package);
            if (expectedVersion == null)
            {
                return;
            }

            // If python.exe is present, the install is not orphaned, so the registry is left
            // alone.
            if (File.Exists(TargetPythonPath))
            {
                log.Info(TargetPythonPath + " existe, nao ha registro orfao a remover");
                return;
            }

            var registros = ObterRegistrosDoWindows(expectedVersion);
            if (!registros.Any())
            {
                log.Info(string.Format("Python {0} nao esta registrado no Windows, instalacao segue limpa", expectedVersion));
                return;
            }

            log.Warn(string.Format("Python {0} esta registrado no Windows ({1} registro(s)), mas {2} nao existe. ", expectedVersion, registros.Count, TargetPythonPath) +
                     "O instalador do Python trata esse cenario como ja instalado e encerra sem copiar arquivo nenhum. Removendo o registro antes de instalar");
            foreach (var registro in registros)
            {
                log.Info("registro encontrado: " + registro);
            }

            package.UpdateStatus(string.Format("Removendo registro orfao do Python {0}", expectedVersion));

            // A failure here is only logged, so that msiexec can still be tried.
            RemoverPelaDesinstalacaoDoInstalador(package, expectedVersion, log);

            // The registry is read again because the installer's uninstall may already have
            // removed some or all of the entries.
            registros = ObterRegistrosDoWindows(expectedVersion);
            if (registros.Any())
            {
                RemoverPeloMsiExec(registros, log);
            }

            // This final read decides success. If any entry is still present, the method throws
            // with its display name.
            registros = ObterRegistrosDoWindows(expectedVersion);
            if (registros.Any())
            {
                throw new Exception(string.Format("Python {0} continua registrado no Windows depois da tentativa de remocao ", expectedVersion) +
                                    "(" + string.Join(", ", registros.Select(r => r.DisplayName)) + "). " +
                                    "Remova o Python pelo Painel de Controle (Aplicativos e recursos) e execute o instalador novamente");
            }

            // Once the registry is clean, the leftover target folder is deleted too, so the
            // reinstall starts from an empty directory.
            RemoveTargetPythonDirectory(package);
            log.Info(string.Format("registro do Python {0} removido, instalacao pode prosseguir", expectedVersion));
        }

        /// <summary>
        /// Depois da instalacao bem sucedida, confirma que o Python realmente chegou em C:\galraroWeb\python.
        ///
        /// Defesa em profundidade contra o cenario do instalador retornar 0 sem ter copiado
        /// nada (Python ja registrado no Windows). Preferimos falhar toda a instalacao aqui a
        /// deixar o instalador reportar como concluido e obrigar o usuario a descobrir depois.
        /// </summary>
        public static void ValidarPythonInstaladoSeNecessario(Package package)
        {
            // There are two checks in order: the executable must exist, and then "-m pip
            // --version" must succeed. Either failure throws.
            if (!IsPythonInstallerPackage(package))
            {
                return;
            }

            var log = new LogMU(new[] { nameof(PythonInstallerMaintenance), nameof(ValidarPythonInstaladoSeNecessario) });
            if (!File.Exists(TargetPythonPath))
            {
                throw new Exception("O instalador do Python terminou sem erro, mas " + TargetPythonPath + " nao existe. " +
                                    "Verifique os logs do proprio instalador do Python em " + Path.Combine(CaminhoPastaLog, "python-instalacao*.log"));
            }

            // The result gives Succeeded, Output and Describe(). Output is trimmed into the
            // success log.
            var versionResult = TargetPythonPath.ExecuteWithResult("-m pip --version");
            if (!versionResult.Succeeded)
            {
                throw new Exception("Python instalado em " + TargetPythonPath + ", porem o pip nao respondeu. " + versionResult.Describe());
            }

            log.Info("Python validado em " + TargetPythonPath + ". pip: " + versionResult.Output.Trim());
        }

        /// <summary>
        /// c:\temp is created when missing. Every character other than a letter, digit, dot or
        /// hyphen becomes a hyphen. For example, "Python 3.12 (x64)" gives
        /// "python-instalacao-Python-3.12--x64-.log". A null NameComplete gives "python".
        /// </summary>
        public static string ObterCaminhoLogInstalacao(Package package)
        {
            if (!Directory.Exists(CaminhoPastaLog))
            {
                Directory.CreateDirectory(CaminhoPastaLog);
            }

            var nomePacote = Regex.Replace(package.NameComplete ?? "python", "[^A-Za-z0-9\\.\\-]", "-");
            return Path.Combine(CaminhoPastaLog, "python-instalacao-" + nomePacote + ".log");
        }

        /// <summary>
        /// Procura, no Registro do Windows, a chave de desinstalacao registrada para o
        /// Python da versao esperada, pelo DisplayName.
        /// </summary>
        public static List<RegistroDeSoftware> ObterRegistrosDoWindows(Version version)
        {
            var displayNameEsperado = string.Format("Python {0}.{1}.{2}", version.Major, version.Minor, version.Build);
            // Four hive and view pairs are scanned, 64-bit before 32-bit in each hive, which sets
            // which copy survives the deduplication at the end.
            var views = new[]
            {
                new { Hive = RegistryHive.LocalMachine, View = RegistryView.Registry64 },
                new { Hive = RegistryHive.LocalMachine, View = RegistryView.Registry32 },
                new { Hive = RegistryHive.CurrentUser, View = RegistryView.Registry64 },
                new { Hive = RegistryHive.CurrentUser, View = RegistryView.Registry32 }
            };

            var registros = new List<RegistroDeSoftware>();
            foreach (var view in views)
            {
                // An exception in one view only skips that view, and the scan moves on to the next
                // pair.
                try
                {
                    using (var baseKey = RegistryKey.OpenBaseKey(view.Hive, view.View))
                    using (var uninstallKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
                    {
                        if (uninstallKey == null)
                        {
                            continue;
                        }

                        foreach (var subKeyName in uninstallKey.GetSubKeyNames())
                        {
                            using (var subKey = uninstallKey.OpenSubKey(subKeyName))
                            {
                                if (subKey == null)
                                {
                                    continue;
                                }

                                var displayName = subKey.GetValue("DisplayName")?.ToString();
                                if (string.IsNullOrEmpty(displayName))
                                {
                                    continue;
                                }

                                if (displayName.IndexOf(displayNameEsperado, StringComparison.OrdinalIgnoreCase) < 0)
                                {
                                    continue;
                                }

                                registros.Add(new RegistroDeSoftware
                                {
                                    Hive = view.Hive.ToString(),
                                    ChaveRegistro = subKeyName,
                                    DisplayName = displayName,
                                    DisplayVersion = subKey.GetValue("DisplayVersion")?.ToString(),
                                    UninstallString = subKey.GetValue("UninstallString")?.ToString(),
                                    QuietUninstallString = subKey.GetValue("QuietUninstallString")?.ToString()
                                });
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Hive/view pode nem existir na maquina, por exemplo 32bits em Windows 64.
                }
            }

            // The same hive and subkey name can be found through more than one view. Only the
            // first one found is kept.
            return registros
                .GroupBy(r => r.Hive + "\\" + r.ChaveRegistro)
                .Select(g => g.First())
                .ToList();
        }

        /// <summary>
        /// A missing installer or a failed uninstall is only logged, never thrown, so the caller
        /// can fall back to msiexec. The uninstall writes its log to the file from
        /// ObterCaminhoLogInstalacao.
        /// </summary>
        private static void RemoverPelaDesinstalacaoDoInstalador(Package package, Version expectedVersion, LogMU log)
        {
            var uninstallerExecutablePath = LocalizarInstaladorExtraido(package);
            if (string.IsNullOrEmpty(uninstallerExecutablePath))
            {
                log.Warn("instalador do Python nao encontrado em '" + package.DestinationFolder + "', tentando remover apenas pelo msiexec");
                return;
            }

            var logPath = ObterCaminhoLogInstalacao(package);
            var arguments = "/uninstall /quiet /log \"" + logPath + "\"";
            var result = Path.GetFileName(uninstallerExecutablePath).ExecuteWithResult(arguments, Path.GetDirectoryName(uninstallerExecutablePath));
            if (!result.Succeeded)
            {
                log.Warn(string.Format("desinstalacao do Python {0} pelo proprio instalador falhou. {1}", expectedVersion, result.Describe()));
            }
        }

        /// <summary>
        /// Only entries whose key is a brace-wrapped product code are passed to "msiexec /x" with
        /// no UI and no restart. A failure on one entry is logged and the loop continues.
        /// </summary>
        private static void RemoverPeloMsiExec(List<RegistroDeSoftware> registros, LogMU log)
        {
            foreach (var registro in registros.Where(r => r.EhProductCodeMsi))
            {
                log.Info("removendo " + registro.DisplayName + " via msiexec " + registro.ChaveRegistro);
                var result = "msiexec.exe".ExecuteWithResult("/x " + registro.ChaveRegistro + " /qn /norestart", null, true);
                if (!result.Succeeded)
                {
                    log.Warn("msiexec nao removeu " + registro.DisplayName + ". " + result.Describe());
                }
            }
        }

        /// <summary>
        /// This returns the first python-*-amd64.exe found at any depth. It returns null when
        /// DestinationFolder is empty or missing.
        /// </summary>
        private static string LocalizarInstaladorExtraido(Package package)
        {
            if (string.IsNullOrEmpty(package.DestinationFolder) || !Directory.Exists(package.DestinationFolder))
            {
                return null;
            }

            return Directory.GetFiles(package.DestinationFolder, "python-*-amd64.exe", SearchOption.AllDirectories).FirstOrDefault();
        }

        /// <summary>
        /// This deletes the parent of TargetPythonPath recursively. A missing folder is a no-op,
        /// and a failed delete is rethrown with the path in the message.
        /// </summary>
        private static void RemoveTargetPythonDirectory(Package package)
        {
            var targetPythonDirectory = Path.GetDirectoryName(TargetPythonPath);
            if (string.IsNullOrEmpty(targetPythonDirectory) || !Directory.Exists(targetPythonDirectory))
            {
                return;
            }

            package.UpdateStatus("Removendo diretorio " + targetPythonDirectory);

            try
            {
                Directory.Delete(targetPythonDirectory, true);
            }
            catch (Exception e)
            {
                throw new Exception("Falha ao remover diretorio " + targetPythonDirectory + ": " + e.Message, e);
            }
        }

        public static int CompareVersionText(string installedVersion, string requiredVersion)
        {
            var installedParts = ExtractVersionParts(installedVersion);
            var requiredParts = ExtractVersionParts(requiredVersion);
            var maxLength = Math.Max(installedParts.Length, requiredParts.Length);

            for (int i = 0; i < maxLength; i++)
            {
                var installedPart = i < installedParts.Length ? installedParts[i] : 0;
                var requiredPart = i < requiredParts.Length ? requiredParts[i] : 0;

                if (installedPart > requiredPart)
                {
                    return 1;
                }

                if (installedPart < requiredPart)
                {
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Any earlier base folder is deleted first, so that the download and
        /// ZipFile.ExtractToDirectory start with no existing files in the way. A throwaway
        /// InstallerPackage describes the 3.10.11 package for the remote fetch.
        /// </summary>
        private static string DownloadAndExtractPreviousPythonInstaller(Package package)
        {
            var baseFolder = Path.Combine(package.GetDirectory(false), "previous-python-uninstaller");
            var zipPath = Path.Combine(baseFolder, PreviousPythonZipFileName);
            var extractionFolder = Path.Combine(baseFolder, "uncompressed");

            if (Directory.Exists(baseFolder))
            {
                Directory.Delete(baseFolder, true);
            }

            Directory.CreateDirectory(baseFolder);

            var installerPackage = new InstallerPackage();
            installerPackage.Name = PreviousPythonPackageName;
            installerPackage.Version = "3.10.11150.0";
            installerPackage.Type = PackageType.Installer;
            package.UpdateStatus("Baixando desinstalador do Python 3.10.11 Add to Path (64-bit)");

            FileLocation.Get(installerPackage, Location.Remote, PreviousPythonZipFileName, zipPath, true);
            // The file is checked after the download, so that a fetch which writes nothing fails
            // here with the zip name.
            if (!File.Exists(zipPath))
            {
                throw new FileNotFoundException("Falha no download do pacote " + PreviousPythonZipFileName, zipPath);
            }

            ZipFile.ExtractToDirectory(zipPath, extractionFolder);
            return extractionFolder;
        }

        /// <summary>
        /// The name takes priority, for example "Python 3.10.11 ..." gives 3.10.11.0. Otherwise, a
        /// third part of at least 1000 in Version is divided by 1000. For example, "3.10.11150.0"
        /// gives 11150/1000 = 11, so the result is 3.10.11.0. Otherwise Version is parsed as-is,
        /// which gives null when it has no digits.
        /// </summary>
        private static Version GetExpectedRuntimeVersion(Package package)
        {
            var packageNameVersionMatch = Regex.Match(package.Name ?? string.Empty, @"Python\s+(?<version>\d+(?:\.\d+){1,3})", RegexOptions.IgnoreCase);
            if (packageNameVersionMatch.Success)
            {
                return ToVersion(packageNameVersionMatch.Groups["version"].Value);
            }

            var buildParts = ExtractVersionParts(package.Version);
            if (buildParts.Length >= 3 && buildParts[2] >= 1000)
            {
                var patch = buildParts[2] / 1000;
                return new Version(buildParts[0], buildParts[1], patch, 0);
            }

            return ToVersion(package.Version);
        }

        /// <summary>
        /// The fixed target executable is tried first. If that yields nothing, "python" is tried
        /// and resolved by process start.
        /// </summary>
        private static Version GetInstalledRuntimeVersion()
        {
            return GetRuntimeVersion(TargetPythonPath) ?? GetRuntimeVersion("python");
        }

        private static Version GetRuntimeVersion(string executable)
        {
            // A path containing a backslash that does not exist is skipped. A bare name like
            // "python" goes on, and a failure to start is caught below as null.
            if (!File.Exists(executable) && executable.IndexOf("\\", StringComparison.Ordinal) >= 0)
            {
                return null;
            }

            try
            {
                using (var process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo
                    {
                        FileName = executable,
                        Arguments = "--version",
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true
                    };

                    process.Start();
                    // The process gets a 10 s timeout. On timeout it is killed and no version is
                    // reported.
                    if (!process.WaitForExit(10000))
                    {
                        process.Kill();
                        return null;
                    }

                    // Both streams are read, and the first "Python X.Y[.Z[.W]]" found in either
                    // one is used.
                    var output = process.StandardOutput.ReadToEnd() + "\n" + process.StandardError.ReadToEnd();
                    var match = Regex.Match(output, @"Python\s+(?<version>\d+(?:\.\d+){1,3})", RegexOptions.IgnoreCase);
                    return match.Success ? ToVersion(match.Groups["version"].Value) : null;
                }
            }
            catch
            {
                return null;
            }
        }

        private static Version ToVersion(string version)
        {
            var parts = ExtractVersionParts(version);
            if (parts.Length == 0)
            {
                return null;
            }

            var normalizedParts = parts.Concat(new[] { 0, 0, 0, 0 }).Take(4).ToArray();
            return new Version(normalizedParts[0], normalizedParts[1], normalizedParts[2], normalizedParts[3]);
        }

        /// <summary>
        /// This takes the first run of digits and dots. For example, "v3.10.11-rc1" gives
        /// [3,10,11]. A part that does not fit an int becomes 0, and null, empty or digit-free
        /// input gives an empty array.
        /// </summary>
        private static int[] ExtractVersionParts(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new int[0];
            }

            var match = Regex.Match(value, @"\d+(?:\.\d+)*");
            if (!match.Success)
            {
                return new int[0];
            }

            return match.Value
                .Split('.')
                .Select(part => int.TryParse(part, out var parsed) ? parsed : 0)
                .ToArray();
        }
    }
}
