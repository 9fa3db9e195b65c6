/*
 * Downloads FileName from the remoteHost app setting, under a segment named after the package,
 * into a freshly emptied package subfolder, then lets FilePackageAction unpack and copy it;
 * without remoteHost nothing runs.
 */
using GalraRo.Web;
using System;
using System.Configuration;

namespace GalraRo.Instalador.Entities.Actions
{
    public class DownloadAndCopyPackageAction : FilePackageAction
    {
        public override void Execute()
        {
            var remoteHost = ConfigurationManager.AppSettings["remoteHost"];

            if (string.IsNullOrEmpty(remoteHost))
                return;

            var urlFile = new Uri(new Uri(remoteHost), $"{Package.Name}/{FileName}");

            Package.UpdateStatus($"Fazendo download do arquivo {urlFile}");

            // Called for its side effect: it sets FilePath and empties the folder the download
            // then writes into.
            GetFilePath();

            WebHelper.DownloadToFile(urlFile.ToString(), FilePath, null);

            Package.UpdateStatus($"Download do arquivo {urlFile} finalizado");

            base.Execute();
        }
    }
}
