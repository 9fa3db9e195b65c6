/*
 * Keeps local copies of zip packages in step with a remote host, with all paths placed under the
 * entry assembly's directory. ShouldDownloadPackage compares the remote Last-Modified time with
 * the local zip's creation time. DownloadPackage stamps that same remote time onto the file so the
 * next check finds them equal.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using GalraRo.Web;

namespace GalraRo.Atualizador.Utils
{
    public static class Util
    {
        /// <summary>
        /// CodeBase is a URI, so LocalPath turns it into a file path before the directory is taken.
        /// </summary>
        public static string BasePath => Path.GetDirectoryName(new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath);

        public static string RemoteHost => ConfigurationManager.AppSettings["remoteHost"];

        public static void DeleteDirectory(string directory)
        {
            var info = new DirectoryInfo(directory);
            try
            {
                // If the first recursive delete throws, it is tried once more, and a second
                // failure is not caught.
                info.Delete(true);
            }
            catch
            {
                info.Delete(true);
            }
            Thread.Sleep(1000);
        }

        public static string GetPackagePath(string packageName)
        {
            return Path.Combine(BasePath, "packages", packageName);
        }

        public static string GetPackageDownloadDirectory()
        {
            return Path.Combine(BasePath, "downloads");
        }

        public static string GetPackageDownloadFile(string packageName)
        {
            return Path.Combine(GetPackageDownloadDirectory(), $"{packageName}.zip");
        }

        public static string GetPackageFileUrl(string packageName)
        {
            return new Uri(new Uri(RemoteHost), $"{packageName}.zip").ToString();
        }

        public static bool ShouldDownloadPackage(string packageName)
        {
            if (!Directory.Exists(GetPackagePath(packageName))) return true;
            var downloadFile = GetPackageDownloadFile(packageName);
            if (!File.Exists(downloadFile)) return true;
            var info = new FileInfo(downloadFile);
            var localTimestamp = info.CreationTime;
            // Every check makes a request to the remote host once the package directory and zip
            // both exist.
            var remoteTimestamp = WebHelper.GetLastModifiedDateTimeFromUrl(GetPackageFileUrl(packageName));
            // If the remote time is unknown, the package is always downloaded again.
            return !remoteTimestamp.HasValue || remoteTimestamp.Value != localTimestamp;
        }

        public static void DownloadPackage(string packageName)
        {
            var path = GetPackagePath(packageName);
            if (Directory.Exists(path))
            {
                // Any existing package directory is wiped and recreated empty.
                DeleteDirectory(path);
            }
            Directory.CreateDirectory(path);

            var downloadDirectory = GetPackageDownloadDirectory();
            if (!Directory.Exists(downloadDirectory))
            {
                Directory.CreateDirectory(downloadDirectory);
            }
            var downloadFile = GetPackageDownloadFile(packageName);
            var fileUrl = GetPackageFileUrl(packageName);
            // The time is read before the download so it can be stamped onto the saved file.
            var remoteTimestamp = WebHelper.GetLastModifiedDateTimeFromUrl(fileUrl);
            WebHelper.DownloadToFile(fileUrl, downloadFile, null);
            if (remoteTimestamp != null)
            {
                File.SetCreationTime(downloadFile, remoteTimestamp.Value);
                // Mono on Unix cannot set a creation time: it reads the older of the change and write times.
                File.SetLastWriteTime(downloadFile, remoteTimestamp.Value);
            }
        }
    }
}
