/*
 * Installs a package by copying its extracted folder or its downloaded file to a destination whose
 * path is a template filled with environment data. It then runs, inside that destination, the
 * follow-up commands meant for the current platform. Execute resolves the path, creates or
 * recreates the folder, and copies with robocopy or copy. Only then does it run the after-copy
 * commands, and the first failing one stops the rest with an exception. GetInstalledFolder
 * resolves the same template, so it reports where a copy lands.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalraRo.Core;
using GalraRo.Core.Logging;
using GalraRo.Template.NVelocity;
using GalraRo.Windows;

namespace GalraRo.Instalador.Entities
{
    public class CopyPackage : Package
    {
        public IList<Command> CommandsAfterCopy { get; set; }

        public override void Execute()
        {
            // Without a CopyTo template there is no destination, so nothing is copied and no
            // after-copy command runs.
            if (string.IsNullOrEmpty(CopyTo))
                return;

            var path = ResolveCopyToPath();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            else if (Overwrite)
            {
                // With Overwrite the existing folder and everything in it is removed first, so
                // files from an earlier copy do not linger; without it, new files are merged into
                // what is already there.
                Directory.Delete(path, true);
                Directory.CreateDirectory(path);
            }

            // Copia com robocopy para preservar a estrutura de subdiretorios.
            if (!string.IsNullOrEmpty(DestinationFolder))
            {
                // Origem eh diretorio: copia recursiva preservando a arvore.
                ProcessExtensions.ExecuteCommand($"robocopy \"{DestinationFolder}\" \"{path}\" *.* /e /w:2 /is /it");
            }
            else
            {
                // When no folder was extracted, the single downloaded file in FilePath is copied
                // instead, replacing any file of the same name.
                ProcessExtensions.ExecuteCommand($"copy /Y \"{FilePath}\" \"{path}\"");
            }

            ExecuteAfterCopyCommands(path);
        }

        private string ResolveCopyToPath()
        {
            dynamic data = EnvironmentData.Get();
            TemplateEngine engine = new TemplateEngine(CopyTo);
            engine.AddParameter("EnvironmentVariables", data);
            return engine.ToString();
        }

        private void ExecuteAfterCopyCommands(string workingFolder)
        {
            if (CommandsAfterCopy == null || !CommandsAfterCopy.Any())
                return;

            var plarform = System.Environment.Is64BitOperatingSystem ? Platform.x64 : Platform.x86;
            // Commands with no TargetPlatform run on every machine; the others run only when they
            // match the operating system's 64- or 32-bit platform.
            foreach (var command in CommandsAfterCopy.Where(c => !c.TargetPlatform.HasValue || c.TargetPlatform.Value == plarform))
            {
                var result = command.Cmd
                    ? ProcessExtensions.ExecuteCommandWithResult(command.Exec, workingFolder)
                    : ProcessExtensions.ExecuteWithResult(command.Exec, command.Arguments, workingFolder);
                if (!result.Succeeded)
                    throw new System.InvalidOperationException($"Falha ao executar comando apos copiar o pacote '{NameComplete}': {result.Describe()}");
            }
        }

        public override string GetInstalledFolder()
        {
            dynamic data = EnvironmentData.Get();
            TemplateEngine engine = new TemplateEngine(CopyTo);
            engine.AddParameter("EnvironmentVariables", data);
            return engine.ToString();
        }
    }
}
