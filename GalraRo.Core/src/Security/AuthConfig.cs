/*
 * Reads settings from the "microAuth" configuration section and exposes them as static strings,
 * loading the section once into _config and each value once into its own backing field on first
 * read. The URL properties are not cached: on every read they resolve a path setting against a
 * base-address setting with the Uri(base, relative) constructor, so both settings must be present
 * and the base must be an absolute URI. All state lives in static fields without locking, so
 * simultaneous first reads may each perform the same lookup.
 */
namespace GalraRo.Core.Security
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;

    public static class AuthConfig
    {
        /// <summary>
        /// Stays null while the section is missing or is not a NameValueCollection, so Config
        /// repeats the lookup on every read in that case.
        /// </summary>
        private static NameValueCollection _config;

        public static string AppBaseAddress
        {
            // A null or empty field means not loaded yet; a key absent from the section yields
            // null and is looked up again next time, and a missing section makes the indexer throw
            // NullReferenceException.
            get { return string.IsNullOrEmpty(_appBaseAddress) ? (_appBaseAddress = Config["appBaseAddress"]) : _appBaseAddress; }
        }

        public static string AuthorizePath
        {
            get { return string.IsNullOrEmpty(_authorizePath) ? (_authorizePath = Config["authorizePath"]) : _authorizePath; }
        }

        public static string ClientName
        {
            get { return string.IsNullOrEmpty(_clientName) ? (_clientName = Config["clientName"]) : _clientName; }
        }

        public static string ClientSecret
        {
            get { return string.IsNullOrEmpty(_clientSecret) ? (_clientSecret = Config["clientSecret"]) : _clientSecret; }
        }

        public static NameValueCollection Config
        {
            // The "as" cast yields null both when the section is absent and when its handler
            // returns some other type.
            get { return _config ?? (_config = ConfigurationManager.GetSection("microAuth") as NameValueCollection); }
        }

        public static string GridDataPath
        {
            get { return string.IsNullOrEmpty(_gridDataPath) ? (_gridDataPath = Config["gridDataPath"]) : _gridDataPath; }
        }

        public static string GridDataUrl
        {
            get
            {
                // new Uri throws UriFormatException for a relative or malformed base and
                // ArgumentNullException when the setting is missing.
                Uri baseAddress = new Uri(RestApiBaseAddress);
                Uri resourceTemplateUri = new Uri(baseAddress, GridDataPath);

                return resourceTemplateUri.ToString();
            }
        }

        public static string LoginPath
        {
            get { return string.IsNullOrEmpty(_loginPath) ? (_loginPath = Config["loginPath"]) : _loginPath; }
        }

        public static string LoginUrl
        {
            get
            {
                Uri serverBaseUri = new Uri(ServerBaseAddress);
                // Same resolution as GridDataUrl, but against ServerBaseAddress rather than the
                // REST base; LogoutUrl below does the same with LogoutPath.
                Uri loginUri = new Uri(serverBaseUri, LoginPath);

                return loginUri.ToString();
            }
        }

        public static string LogoutPath
        {
            get { return string.IsNullOrEmpty(_logoutPath) ? (_logoutPath = Config["logoutPath"]) : _logoutPath; }
        }

        public static string LogoutUrl
        {
            get
            {
                Uri serverBaseUri = new Uri(ServerBaseAddress);
                Uri loginUri = new Uri(serverBaseUri, LogoutPath);

                return loginUri.ToString();
            }
        }

        public static string ResourceBaseAddress
        {
            get { return string.IsNullOrEmpty(_resourceBaseAddress) ? (_resourceBaseAddress = Config["resourceBaseAddress"]) : _resourceBaseAddress; }
        }

        public static string RestApiBaseAddress
        {
            get { return string.IsNullOrEmpty(_restApiBaseAddress) ? (_restApiBaseAddress = Config["restApiBaseAddress"]) : _restApiBaseAddress; }
        }

        public static string ScriptsTemplateRelativeUrl
        {
            get {
                // No property here combines this value with a base address, so callers get it
                // exactly as stored.
                return string.IsNullOrEmpty(_scriptsTemplateRelativeUrl) ?
                    (_scriptsTemplateRelativeUrl = Config["scriptsTemplateRelativeUrl"]) :
                    _scriptsTemplateRelativeUrl;
            }
        }

        public static string ServerBaseAddress
        {
            get { return string.IsNullOrEmpty(_serverBaseAddress) ? (_serverBaseAddress = Config["serverBaseAddress"]) : _serverBaseAddress; }
        }

        public static string TemplateRelativeUrl
        {
            get { return string.IsNullOrEmpty(_templateRelativeUrl) ? (_templateRelativeUrl = Config["templateRelativeUrl"]) : _templateRelativeUrl; }
        }

        public static string TemplateUrl
        {
            get
            {
                // The only composed URL built on AppBaseAddress; the others use the server or REST
                // base.
                Uri baseAddress = new Uri(AppBaseAddress);
                Uri resourceTemplateUri = new Uri(baseAddress, TemplateRelativeUrl);

                return resourceTemplateUri.ToString();
            }
        }

        public static string TokenPath
        {
            get { return string.IsNullOrEmpty(_tokenPath) ? (_tokenPath = Config["tokenPath"]) : _tokenPath; }
        }

        public static string UpdateGridDataPath
        {
            get { return string.IsNullOrEmpty(_updateGridDataPath) ? (_updateGridDataPath = Config["updateGridDataPath"]) : _updateGridDataPath; }
        }

        public static string UpdateGridDataUrl
        {
            get
            {
                Uri baseAddress = new Uri(RestApiBaseAddress);
                Uri resourceTemplateUri = new Uri(baseAddress, UpdateGridDataPath);

                return resourceTemplateUri.ToString();
            }
        }

        public static string UserDataPath
        {
            get { return string.IsNullOrEmpty(_userDataPath) ? (_userDataPath = Config["userDataPath"]) : _userDataPath; }
        }

        public static string ValidateTokenPath
        {
            get
            {
                return string.IsNullOrEmpty(_validateTokenPath) ?
                        (_validateTokenPath = Config["validateTokenPath"]) :
                        _validateTokenPath;
            }
        }

        /// <summary>
        /// Returns the Uri object itself, where the other composed properties return its string
        /// form.
        /// </summary>
        public static Uri ValidateTokenUri
        {
            get
            {
                var baseAddress = new Uri(RestApiBaseAddress);
                return new Uri(baseAddress, ValidateTokenPath);
            }
        }

        private static string _clientName;
        private static string _clientSecret;
        private static string _serverBaseAddress;
        private static string _loginPath;
        private static string _tokenPath;
        private static string _authorizePath;
        private static string _logoutPath;
        private static string _userDataPath;
        private static string _resourceBaseAddress;
        private static string _gridDataPath;
        private static string _appBaseAddress;
        private static string _updateGridDataPath;
        private static string _templateRelativeUrl;
        private static string _scriptsTemplateRelativeUrl;
        private static string _restApiBaseAddress;
        private static string _validateTokenPath;
    }
}
