/*
 * Base action for file payloads: it turns Bytes or an existing FilePath into a file on disk,
 * unzips it when Compressed is set, and copies the result to where CopyTo points. Subclasses fill
 * Bytes or FilePath and call Execute last. DestinationFolder being set by unzipping is what
 * switches the copy from one file to a whole folder.
 */
using GalraRo.Windows;
using System;
using System.IO;

namespace GalraRo.Instalador.Entities.Actions
{
    public class FilePackageAction : PackageAction
    {
        public string FileName { get; set; }

        public bool Compressed { get; set; }

        /// <summary>
        /// Informar o caminho completo aonde o arquivo deverá ser copiado
        /// </summary>
        public string CopyTo { get; set; }

        /// <summary>
        /// utilizado pelas ações que geram arquivos pelo serviço local
        /// </summary>
        public byte[] Bytes { get; set; }

        /// <summary>
        /// caminho completo aonde o arquivo está localizado localmente no pacote
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// A pasta aonde o arquivo descompactado estará disponível, ou nulo caso o arquivo não seja descompactado
        /// </summary>
        public string DestinationFolder { get; set; }

        public string WindowsServiceName { get; set; }

        /// <summary>
        /// Example: FileName setup.zip gives {package directory}\setup\setup.zip; an old setup
        /// folder is deleted with its contents first, so each run starts empty.
        /// </summary>
        protected string GetFilePath()
        {
            var filePath = Path.Combine(Package.GetDirectory(false),
                Path.GetFileNameWithoutExtension(FileName));

            if (Directory.Exists(filePath))
            {
                // If the first recursive delete throws, it is tried once more and a second failure
                // reaches the caller.
                try
                {
                    Directory.Delete(filePath, true);
                }
                catch
                {
                    Directory.Delete(filePath, true);
                }
            }
                

            Directory.CreateDirectory(filePath);

            FilePath = Path.Combine(filePath, FileName);

            return FilePath;
        }

        private static string QuotePath(string path)
        {
            // Rejects empty paths and paths with characters from Path.GetInvalidPathChars before
            // the value is quoted for the command line.
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                throw new ArgumentException($"Caminho inválido: {path}");
            }

            return "\"" + path + "\"";
        }

        private void Uncompress()
        {
            if (File.Exists(FilePath) == false)
            {
                return;
            }

            // Extraction always targets an uncompressed folder beside the file; ExtractToDirectory
            // throws when a file there already exists, which the folder emptied by GetFilePath
            // prevents.
            DestinationFolder = Path.Combine(Path.GetDirectoryName(FilePath), "uncompressed");

            Package.UpdateStatus($"Descompactando arquivo {FilePath}");
            System.IO.Compression.ZipFile.ExtractToDirectory(FilePath, DestinationFolder);

            Package.UpdateStatus($"Arquivo {FilePath} descompactado");
        }

        public override void Execute()
        {
            // Bytes are written only while FilePath is empty, so a subclass that already set
            // FilePath keeps its own file.
            if (string.IsNullOrEmpty(FilePath) && Bytes != null && Bytes.Length > 0)
            {
                GetFilePath();
                File.WriteAllBytes(FilePath, Bytes);
            }

            if (string.IsNullOrEmpty(FilePath))
            {
                return;
            }

            if(Compressed)
            {
                Uncompress();
            }

            if (string.IsNullOrEmpty(CopyTo))
            {
                return;
            }

            string to;

            // packageFolder and windowsServiceFolder are keywords resolved to real folders; any
            // other value is used as a literal destination path.
            switch (CopyTo)
            {
                case "packageFolder":
                    to = Package.GetInstalledFolder();
                    break;
                case "windowsServiceFolder":
                    to = WindowsHelper.GetWindowsServiceFolder(WindowsServiceName);
                    break;
                default:
                    to = CopyTo;
                    break;
            }

            // After unzipping, robocopy copies the whole tree (/e includes empty subfolders, /w:2
            // waits two seconds between retries); otherwise copy /Y copies the single file,
            // overwriting without asking.
            if (string.IsNullOrEmpty(DestinationFolder) == false)
            {
                Package.UpdateStatus($"Copiando conteúdo para {DestinationFolder}");
                    
                ("robocopy " + QuotePath(DestinationFolder) + " " + QuotePath(to) + " *.* /e /w:2").ExecuteCommand();
                
                Package.UpdateStatus($"Copia do conteúdo para {DestinationFolder} finalizada");
            }
            else
            {
                Package.UpdateStatus($"Copiando arquivo {FilePath} para {to}");
                $"copy /Y {QuotePath(FilePath)} {QuotePath(to)}".ExecuteCommand();

                Package.UpdateStatus($"Copia do arquivo {FilePath} finalizada");
            }
            
                
        }
    }
}
