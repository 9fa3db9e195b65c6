/*
 * Deletes installer package folders by running "rd /s /q" through cmd and then checking whether
 * the folder is gone. _() clears the "packages" folder next to the running assembly without
 * checking the result, and then clears the working folder, throwing if it survives.
 * LimparDepoisDeInstalarComSucesso clears only the working folder. It logs whether the folder
 * still exists afterwards and turns any exception into a warning.
 */
using GalraRo.Core.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace GalraRo.Instalador.UseCases
{

    public class DeletePackagesFolder
    {
        /// <summary>
        /// This is the fixed working folder cleared by both entry points.
        /// </summary>
        private const string WORKING_FOLDER = "C:\\galraroWeb\\pacotes-instalador";

        public void _()
        {
            // CodeBase is a file URI, so it is converted to a local path before taking the
            // assembly's folder.
            string exeFolder = Path.GetDirectoryName( new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath );
            _Apagar(Path.Combine(exeFolder, "packages"), false);
            _Apagar(WORKING_FOLDER, true);
        }

        // Chamado apenas depois de uma instalacao bem sucedida: remove os pacotes
        // baixados da pasta de trabalho. Diferente de _(), nunca lanca excecao,
        // para que uma falha de limpeza nao derrube uma instalacao que ja terminou.
        public void LimparDepoisDeInstalarComSucesso()
        {
            var log = new LogMU(new[] { nameof(DeletePackagesFolder), nameof(LimparDepoisDeInstalarComSucesso) });
            try
            {
                if (!Directory.Exists(WORKING_FOLDER))
                {
                    log.Info(WORKING_FOLDER + " nao existe, nada a limpar");
                    return;
                }

                _Apagar(WORKING_FOLDER, false);
                // The outcome is read from the folder's existence, because _Apagar was told not to
                // throw.
                log.Info(Directory.Exists(WORKING_FOLDER)
                    ? "nao foi possivel apagar " + WORKING_FOLDER + "; a pasta pode ser removida na mao"
                    : WORKING_FOLDER + " apagada apos a instalacao");
            }
            catch (Exception e)
            {
                log.Warn("falha ao limpar " + WORKING_FOLDER + ": " + e.Message);
            }
        }


        /// <summary>
        /// rd's exit code is ignored, and success is judged only by the folder's existence
        /// afterwards, and only when obrigatorio is true. An already missing folder passes without
        /// error.
        /// </summary>
        private void _Apagar(string diretorio, bool obrigatorio)
        {
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c rd /s /q \"" + diretorio + "\"");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (Process p = Process.Start(info))
            {
                p.WaitForExit();
            }

            if (obrigatorio && Directory.Exists(diretorio))
            {
                throw new Exception("Nao foi possivel apagar a pasta '" + diretorio + "'.");
            }
        }

    }

}
