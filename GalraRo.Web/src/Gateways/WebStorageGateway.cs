namespace GalraRo.Web.Gateways
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.IO;
    using System.Web;
    using GalraRo.Core;
    using GalraRo.Core.Gateways;
    using GalraRo.Core.IO;

    /// <summary>
    /// Class responsible by the operations on the local server.
    /// </summary>
    public class WebStorageGateway : IStorageGateway
    {
        #region Methods

        /// <summary>
        /// Gets the file url.
        /// </summary>
        /// <param name="folder">The folder name.</param>
        /// <param name="key">The file name.</param>
        /// <returns>Return the url.</returns>
        public string GetUrl(string folder, string key)
        {
            string url = this.GetUrl();

            // The time-of-day ticks act as a cache-busting query value; they repeat daily and
            // reset at midnight.
            return !string.IsNullOrEmpty(url) ? string.Format("{0}/{1}/{2}?timestamp={3}", url, folder, key, DateTime.Now.TimeOfDay.Ticks) : null;
        }

        /// <summary>
        /// Uploads the file.
        /// </summary>
        /// <param name="folder">The folder name.</param>
        /// <param name="key">The file name.</param>
        /// <param name="buffer">The buffer.</param>
        /// <returns>Return the file url.</returns>
        public string Upload(string folder, string key, byte[] buffer)
        {
            // Returns null without writing when no physical path is configured.
            string path = this.GetPath(folder);

            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            GalraRo.Core.IO.File.Write(path, key, buffer);
            return this.GetUrl(folder, key);
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <returns>Return the configuration.</returns>
        private NameValueCollection GetConfig()
        {
            // Settings come from the "storages/localServer" configuration section; a missing
            // section throws on every upload or path lookup.
            NameValueCollection settings = ConfigurationManager.GetSection("storages/localServer") as NameValueCollection;

            if (settings == null)
            {
                throw new Exception(string.Format("Storage configuration {0} not found.", "localServer"));
            }

            return settings;
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <param name="folder">The folder name.</param>
        /// <param name="key">The file name.</param>
        /// <returns>Return the file name.</returns>
        private string GetFileName(string folder, string key)
        {
            string path = this.GetPath(folder);

            return !string.IsNullOrEmpty(path) ? Path.Combine(path, key) : null;
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <param name="folder">The folder name.</param>
        /// <returns>Return the path.</returns>
        private string GetPath(string folder)
        {
            NameValueCollection config = this.GetConfig();

            // With "isphisicalpathrelative" true, "physical-path" is joined under the application
            // root; otherwise it is used as given. This reads HttpContext.Current, so it needs a
            // live request.
            string dir = config["isphisicalpathrelative"] != null && config["isphisicalpathrelative"].ToBoolean() ?
                Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath, config["physical-path"]) : config["physical-path"];

            return !string.IsNullOrEmpty(dir) ? Path.Combine(dir, folder) : null;
        }

        /// <summary>
        /// Gets the url.
        /// </summary>
        /// <returns>Return the url.</returns>
        private string GetUrl()
        {
            // Outside a request there is no host to build on, so no URL is returned even when an
            // absolute URL is configured.
            if (HttpContext.Current == null)
            {
                return null;
            }

            NameValueCollection config = this.GetConfig();

            bool isUrlRelative = config["isurlrelative"] != null && config["isurlrelative"].ToBoolean();
            if (!isUrlRelative)
            {
                return config["url"];
            }
            else
            {
                string urlReference = string.Format(
                    "{0}://{1}",
                    HttpContext.Current.Request.Url.Scheme,
                    HttpContext.Current.Request.Url.Authority);

                return string.Format("{0}/{1}", urlReference, config["url"]);
            }
        }

        #endregion
    }
}
