/*
 * Holds a browser name and a version as strings and checks them against the "browsers" entry of
 * the "supportedBrowsers" configuration section. Unlike the major-version check in
 * BrowserCheckFilter, it compares full dotted versions.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using GalraRo.Core;

namespace GalraRo.Web
{
    public class BrowserData
    {
        /// <summary>
        /// The lower-case properties hold the raw values. The capitalised ones expose them
        /// read-only, with Version parsed into System.Version.
        /// </summary>
        public string browser { get; set; }
        public string Browser { get { return browser; } }
        public string Description
        {
            get
            {
                var supportedBrowsers = ConfigurationManager.GetSection("supportedBrowsers") as NameValueCollection;
                return supportedBrowsers != null ? supportedBrowsers["description"] : null;
            }
        }
        public string version { get; set; }
        /// <summary>
        /// The version is parsed on every read, and text that is not a valid version throws.
        /// </summary>
        public Version Version { get { return !string.IsNullOrEmpty(version) ? new Version(version) : null; } }

        public bool IsBrowserSupported()
        {
            var supportedBrowsers = ConfigurationManager.GetSection("supportedBrowsers") as NameValueCollection;
            if (supportedBrowsers == null) return true;
            if (string.IsNullOrEmpty(supportedBrowsers["browsers"])) return true;

            var browsers = supportedBrowsers["browsers"].Split(';');
            foreach (var binfo in browsers)
            {
                var bdata = binfo.Split('|');
                if (bdata[0] != Browser) continue; // Tipo do Browser INCORRETO

                // A browser with no version given passes as soon as its name is listed.
                if (Version == null) return true;
                if (bdata.Length < 2) return true; // Não foi determinada a versão mínima pra esse Browser
                // A bare "60" becomes "60.0" because Version needs at least two parts. Against
                // minimum 60, "60.0.1" passes and "59.9" fails.
                var browserMinVersion = new Version(bdata[1].Contains(".") ? bdata[1] : bdata[1] + ".0");
                if (Version >= browserMinVersion) return true;
            }
            return false;
        }
    }
}
