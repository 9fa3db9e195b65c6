/*
 * Reads settings from the fenixConfig configuration section and caches them in static fields.
 * Config loads the section as a NameValueCollection on first use; each cached string property
 * reads its key once, stores it and returns the stored copy afterwards. Because the cache test is
 * IsNullOrEmpty, a missing or empty key is looked up again on every access. VersaoDll, Teste and
 * Debug are not cached and are read on each call.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using GalraRo.Core;

namespace GalraRo.Comum
{
	public static class FenixConfig
	{
        /// <summary>
        /// Stays null until Config is read; if the section is absent or not a NameValueCollection,
        /// as yields null and each keyed lookup then throws NullReferenceException.
        /// </summary>
        private static NameValueCollection _config;
        private static string _connectionString;
        private static string _sistema;
        private static string _usuario;
        private static string _senha;
        private static string _estacao;
        private static string _versaoAplicacao;
        private static string _versao;
        /// <summary>
        /// Nullable so an unread page size differs from a cached one.
        /// </summary>
        private  static int? _tamanhoPagina;
        private static string _tipoRetornoDados;
        private static string _caminhoArquivos;
        private static string _urlImagensProdutos;
        private static string _caminhoBaseImagensProdutos;
        private static string _pastaLog;
        private  static object _debug;
        private static string _restApiVendedor;
        private static string _restApiFilial;
        private static string _restApiFormaPagamento;
        private static string _restApiTipoDocumento;
        private static string _restApiAreaVendas;

        /// <summary>
        /// ?? caches only a non-null section; the fields are not synchronised, so simultaneous
        /// first reads may each load the section.
        /// </summary>
        public static NameValueCollection Config =>
            _config ?? (_config = ConfigurationManager.GetSection("fenixConfig") as NameValueCollection);

        /// <summary>
        /// Pattern shared by the string properties: an empty cache triggers a lookup whose result
        /// the assignment both stores and returns; a key set to an empty string is fetched again
        /// each time.
        /// </summary>
        public static string ConnectionString =>
            string.IsNullOrEmpty(_connectionString) ? _connectionString = Config["connectionString"] : _connectionString;

        public static string Sistema =>
            string.IsNullOrEmpty(_sistema) ? _sistema = Config["sistema"] : _sistema;

        public static string Usuario =>
            string.IsNullOrEmpty(_usuario) ? _usuario = Config["usuario"] : _usuario;

        public static string Senha =>
            string.IsNullOrEmpty(_senha) ? _senha = Config["senha"] : _senha;

        public static string Estacao =>
            string.IsNullOrEmpty(_estacao) ? _estacao = Config["estacao"] : _estacao;

        public static string VersaoAplicacao =>
            string.IsNullOrEmpty(_versaoAplicacao) ? _versaoAplicacao = Config["versaoAplicacao"] : _versaoAplicacao;

        /// <summary>
        /// Computed on every read: null when fenixDllPath is unset or fenix.dll is not in that
        /// folder, otherwise that file's version string.
        /// </summary>
        public static string VersaoDll
        {
            get
            {
                var caminhoDll = Config["fenixDllPath"];
                if (string.IsNullOrEmpty(caminhoDll))
                    return null;

                var cminhoCompletoDll = Path.Combine(caminhoDll, "fenix.dll");
                if (!File.Exists(cminhoCompletoDll))
                    return null;

                var versionInfo = FileVersionInfo.GetVersionInfo(cminhoCompletoDll);

                return versionInfo.FileVersion;
            }
        }

        public static string Versao =>
            string.IsNullOrEmpty(_versao) ? _versao = Config["versao"] : _versao;

        /// <summary>
        /// ?. skips ToInt32 when the key is missing, giving null, which leaves the cache empty so
        /// the next read looks again.
        /// </summary>
        public static int? TamanhoPagina =>
            !_tamanhoPagina.HasValue ? _tamanhoPagina = Config["tamanhoPagina"]?.ToInt32()
                : _tamanhoPagina.Value;

        public static string TipoRetornoDados =>
            string.IsNullOrEmpty(_tipoRetornoDados) ? _tipoRetornoDados = Config["tipoRetornoDados"] : _tipoRetornoDados;

        /// <summary>
        /// Not cached: true only when the teste key exists and ToBoolean returns true for it; a
        /// missing key gives false.
        /// </summary>
        public static bool Teste => Config["teste"] != null && Config["teste"].ToBoolean();

        public static string CaminhoArquivos =>
            string.IsNullOrEmpty(_caminhoArquivos) ? _caminhoArquivos = Config["caminhoArquivos"] : _caminhoArquivos;

        public static string UrlImagensProdutos =>
            string.IsNullOrEmpty(_urlImagensProdutos) ? _urlImagensProdutos = Config["urlImagensProdutos"] : _urlImagensProdutos;

        public static string CaminhoBaseImagensProdutos =>
            string.IsNullOrEmpty(_caminhoBaseImagensProdutos) ? _caminhoBaseImagensProdutos = Config["caminhoBaseImagensProdutos"] : _caminhoBaseImagensProdutos;

        public static string PastaLog =>
            string.IsNullOrEmpty(_pastaLog) ? _pastaLog = Config["pastaLog"] : _pastaLog;

        /// <summary>
        /// Same rule as Teste, for the debug key.
        /// </summary>
        public static bool Debug => Config["debug"] != null && Config["debug"].ToBoolean();

        /// <summary>
        /// The REST API settings use dotted keys such as restApi.Vendedor in the same section.
        /// </summary>
        public static string RestApiVendedor =>
            string.IsNullOrEmpty(_restApiVendedor) ? _restApiVendedor = Config["restApi.Vendedor"] : _restApiVendedor;

        public static string RestApiFilial =>
            string.IsNullOrEmpty(_restApiFilial) ? _restApiFilial = Config["restApi.Filial"] : _restApiFilial;

        public static string RestApiFormaPagamento =>
            string.IsNullOrEmpty(_restApiFormaPagamento) ? _restApiFormaPagamento = Config["restApi.FormaPagamento"] : _restApiFormaPagamento;

        public static string RestApiTipoDocumento =>
            string.IsNullOrEmpty(_restApiTipoDocumento) ? _restApiTipoDocumento = Config["restApi.TipoDocumento"] : _restApiTipoDocumento;

        public static string RestApiAreaVendas =>
            string.IsNullOrEmpty(_restApiAreaVendas) ? _restApiAreaVendas = Config["restApi.AreaVendas"] : _restApiAreaVendas;
    }
}
