/*
 * Keeps a local file cache for named storages configured in storages/{name} sections. Get compares
 * the local copy's write time with the remote Last-Modified value and downloads when the file is
 * missing or the two times differ. Download then stamps the local file with the remote time, so
 * the next check finds them equal. File names come from the fileNamePattern setting, the folder
 * from relativepath mapped through the current HTTP context, and the remote address from baseUrl
 * plus relativeUrl.
 */
using System;
using System.Configuration;
using System.IO;
using GalraRo.Web;
using System.Web;
using System.Collections.Specialized;

namespace GalraRo.Comum
{
    public static class FileStorage
    {
        public static void AddOrUpdate(string storage, int fileId, byte[] bytes)
        {
            // WriteAllBytes creates or overwrites the file. The write time is then set to now,
            // which Download replaces with the remote time when one is available.
            System.IO.File.WriteAllBytes(GetFileNameWithDirectory(storage, fileId), bytes);
            var fileInfo = new FileInfo(GetFileNameWithDirectory(storage, fileId));
            fileInfo.LastWriteTime = DateTime.Now;
        }

        public static void Delete(string storage, int fileId)
        {
            System.IO.File.Delete(GetFileNameWithDirectory(storage, fileId));
        }

        private static void Download(string storage, int fileId)
        {
            // Throws when baseUrl is empty, because there is no remote address to fetch the whole
            // file from.
            string url = GetUrl(storage, fileId);

            if (string.IsNullOrEmpty(url))
                throw new Exception("Não foi possível fazer o download do arquivo, verifique as configurações do storage.");

            byte[] bytes = WebHelper.DownloadAllBytes(url);
            AddOrUpdate(storage, fileId, bytes);
            FileInfo fileInfo = new FileInfo(GetFileNameWithDirectory(storage, fileId));
            // AddOrUpdate has already stamped the current time. Copying the remote Last-Modified
            // value afterwards is what makes DownloadIfNeeded see equal times on the next call.
            // Without a remote value, the file keeps the local time.
            DateTime? lastModifiedUrl = WebHelper.GetLastModifiedDateTimeFromUrl(url);

            if (lastModifiedUrl != null)
                fileInfo.LastWriteTime = lastModifiedUrl.Value;
        }

        /// <summary>
        /// Downloads when the file is missing or its write time differs from the remote
        /// Last-Modified value, when the remote address gives one.
        /// </summary>
        private static void DownloadIfNeeded(string storage, int fileId)
        {
            DateTime? lastModified = GetLastModifiedDateTime(storage, fileId);
            string url = GetUrl(storage, fileId);
            DateTime? lastModifiedUrl = string.IsNullOrEmpty(url) ? null : WebHelper.GetLastModifiedDateTimeFromUrl(url);

            // There are four cases. With no local file, it downloads. With a local file but no
            // remote time (no baseUrl or no header), it keeps the file. With both times known and
            // different, it downloads; with equal times, it keeps the file. If the file is missing
            // and baseUrl is empty, Download throws.
            if (lastModified == null || (lastModifiedUrl != null && lastModified.Value != lastModifiedUrl.Value))
                Download(storage, fileId);
        }

        public static string Get(string storage, int fileId)
        {
            // Returns only the name produced by the pattern, without the directory, even though
            // the file was written to GetFileNameWithDirectory.
            DownloadIfNeeded(storage, fileId);
            return GetFileName(storage, fileId);
        }

        private static NameValueCollection GetConfig(string storage)
        {
            // Reads a section such as storages/docs from the application configuration. If the
            // section is missing or is not a NameValueCollection, the cast yields null and an
            // exception is thrown.
            NameValueCollection config = ConfigurationManager.GetSection(string.Format("storages/{0}", storage)) as NameValueCollection;

            if (config == null)
                throw new Exception("Storage configuration localServer not found.");

            return config;
        }

        public static string GetFileName(string storage, int fileId)
        {
            NameValueCollection config = GetConfig(storage);
            // fileNamePattern is a composite format string; for example, pattern file_{0}.pdf with
            // fileId 42 gives file_42.pdf. A missing key passes null as the format, and
            // string.Format throws.
            return string.Format(config["fileNamePattern"], fileId);
        }

        public static string GetFileNameWithDirectory(string storage, int fileId)
        {
            string path = GetPath(storage);            
            return Path.Combine(path, GetFileName(storage, fileId));
        }

        public static DateTime? GetLastModifiedDateTime(string storage, int fileId)
        {
            var fileName = GetFileNameWithDirectory(storage, fileId);

            // A missing file returns null, which DownloadIfNeeded treats as a reason to download.
            if (!System.IO.File.Exists(fileName))
                return null;

            FileInfo fileInfo = new FileInfo(fileName);
            return fileInfo.LastWriteTime;
        }

        public static string GetPath(string storage)
        {
            NameValueCollection config = GetConfig(storage);
            string path = null;

            // relativepath is resolved through HttpContext.Current, so this needs an active HTTP
            // request. An empty relativepath leaves path null, and Directory.CreateDirectory then
            // throws.
            if (!string.IsNullOrEmpty(config["relativepath"]))
                path = HttpContext.Current.Server.MapPath(config["relativepath"]);

            // Creates the folder on first use so that WriteAllBytes does not hit a missing
            // directory.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        public static string GetUrl(string storage, int fileId)
        {
            NameValueCollection config = GetConfig(storage);

            if (string.IsNullOrEmpty(config["baseUrl"]))
                return null;

            Uri urlBase = new Uri(config["baseUrl"]);
            string relativeUrl = config["relativeUrl"];

            // The relative part is resolved against baseUrl with Uri rules. With a base ending in
            // /app/ and relativeUrl files, the name lands under /app/files/. If the base lacks its
            // trailing slash, its last segment is replaced, and an empty relativeUrl yields a path
            // starting at the root.
            Uri url = new Uri(urlBase, string.Format("{0}/{1}", relativeUrl, GetFileName(storage, fileId)));
            return url.ToString();
        }
    }
}
