/*
 * Exposes settings from the fenixConfig configuration section as static properties. Config fetches
 * the section as a NameValueCollection. Most string properties cache their value in a private
 * field, but the cache counts only when it is non-empty, so a missing or empty key is looked up
 * again on every read. Debug, Teste and VersaoDll are recomputed on each access. The two integer
 * settings are cached only when their key is present.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace GalraRo.Core
{
    public static class FenixConfig
    {
        #region Variáveis privadas
        /// <summary>
        /// Each backing field holds the value of one key after its first non-empty read. Nothing
        /// resets these fields, so later edits to the section are not seen through these
        /// properties.
        /// </summary>
        private static string _caminhoArquivos;
        private static string _caminhoBaseImagensProdutos;
        /// <summary>
        /// Stays null while the section is missing, so GetSection is tried again on every Config
        /// read.
        /// </summary>
        private static NameValueCollection _config;
        private static string _connectionString;
        private static object _debug;
        private static string _estacao;
        private static string _pastaLog;
        private static int? _restApiAreaVendas;
        private static string _restApiFilial;
        private static string _restApiFormaPagamento;
        private static string _restApiTipoDocumento;
        private static string _restApiVendedor;
        private static string _senha;
        private static string _sistema;
        private static int? _tamanhoPagina;
        private static string _tipoRetornoDados;
        private static string _urlImagensProdutos;
        private static string _usuario;
        private static string _versao;
        private static string _versaoAplicacao;
        #endregion

        /// <summary>
        /// Caminho base para salvar arquivos
        /// </summary>
        public static string CaminhoArquivos
        {
            get
            {
                // A null or empty cached value counts as not loaded. The section must exist,
                // because indexing a null Config throws NullReferenceException.
                if (string.IsNullOrEmpty(_caminhoArquivos))
                    _caminhoArquivos = Config["caminhoArquivos"];

                return _caminhoArquivos;
            }
        }

        /// <summary>
        /// Caminho base para salvar imagens
        /// </summary>
        public static string CaminhoBaseImagensProdutos
        {
            get
            {
                // Reads key caminhoBaseImagensProdutos. Once that key yields a non-empty string,
                // later reads return the cached string without touching Config.
                if (string.IsNullOrEmpty(_caminhoBaseImagensProdutos))
                    _caminhoBaseImagensProdutos = Config["caminhoBaseImagensProdutos"];

                return _caminhoBaseImagensProdutos;
            }
        }

        /// <summary>
        /// Configurações do FenixConfig.
        /// </summary>
        public static NameValueCollection Config =>
            _config ?? (_config = ConfigurationManager.GetSection("fenixConfig") as NameValueCollection);

        /// <summary>
        /// String de conexão com o banco de dados.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Reads key connectionString and caches it like the other strings. A key that is
                // present but empty is read again each time.
                if (string.IsNullOrEmpty(_connectionString))
                    _connectionString = Config["connectionString"];

                return _connectionString;
            }
        }

        /// <summary>
        /// Aplicação em modo Debug.
        /// </summary>
        public static bool Debug =>
            Config["debug"] != null && Config["debug"].ToBoolean();

        /// <summary>
        /// Estação atual.
        /// </summary>
        public static string Estacao
        {
            get
            {
                // Reads key estacao, cached after the first non-empty value.
                if (string.IsNullOrEmpty(_estacao))
                    _estacao = Config["estacao"];

                return _estacao;
            }
        }

        /// <summary>
        /// Pasta para geração de LOG da aplicação.
        /// </summary>
        public static string PastaLog
        {
            get
            {
                // Reads key pastaLog, cached after the first non-empty value.
                if (string.IsNullOrEmpty(_pastaLog))
                    _pastaLog = Config["pastaLog"];

                return _pastaLog;
            }
        }

        /// <summary>
        /// Área de Vendas para Rest API
        /// </summary>
        public static int? RestApiAreaVendas
        {
            get
            {
                // Only a present key is cached. When restApi.AreaVendas is absent the field stays
                // null and the key is looked up on every read. The raw string is converted through
                // ToInt32.
                if (_restApiAreaVendas == null)
                {
                    var valor = Config["restApi.AreaVendas"];
                    _restApiAreaVendas = valor == null ? null : (int?)valor.ToInt32();
                }

                return _restApiAreaVendas;
            }
        }

        /// <summary>
        /// Filial para Rest API
        /// </summary>
        public static string RestApiFilial
        {
            get
            {
                // Reads the dotted key restApi.Filial as one flat key of the section.
                if (string.IsNullOrEmpty(_restApiFilial))
                    _restApiFilial = Config["restApi.Filial"];

                return _restApiFilial;
            }
        }

        /// <summary>
        /// Forma de Pagamento para Rest API
        /// </summary>
        public static string RestApiFormaPagamento
        {
            get
            {
                // Reads key restApi.FormaPagamento, cached once non-empty.
                if (string.IsNullOrEmpty(_restApiFormaPagamento))
                    _restApiFormaPagamento = Config["restApi.FormaPagamento"];

                return _restApiFormaPagamento;
            }
        }

        /// <summary>
        /// Tipo de Documento para Rest API
        /// </summary>
        public static string RestApiTipoDocumento
        {
            get
            {
                // Reads key restApi.TipoDocumento, cached once non-empty.
                if (string.IsNullOrEmpty(_restApiTipoDocumento))
                    _restApiTipoDocumento = Config["restApi.TipoDocumento"];

                return _restApiTipoDocumento;
            }
        }

        /// <summary>
        /// Vendedor para Rest API
        /// </summary>
        public static string RestApiVendedor
        {
            get
            {
                // Reads key restApi.Vendedor, cached once non-empty.
                if (string.IsNullOrEmpty(_restApiVendedor))
                    _restApiVendedor = Config["restApi.Vendedor"];

                return _restApiVendedor;
            }
        }

        /// <summary>
        /// Senha do usuário.
        /// </summary>
        public static string Senha
        {
            get
            {
                // Reads key senha and keeps it in a static field for the life of the process once
                // it is non-empty.
                if (string.IsNullOrEmpty(_senha))
                    _senha = Config["senha"];

                return _senha;
            }
        }

        /// <summary>
        /// Sistema.
        /// </summary>
        public static string Sistema
        {
            get
            {
                // Reads key sistema, cached once non-empty.
                if (string.IsNullOrEmpty(_sistema))
                    _sistema = Config["sistema"];

                return _sistema;
            }
        }

        /// <summary>
        /// Tamanho da página de listagens.
        /// </summary>
        public static int? TamanhoPagina
        {
            get
            {
                // Same rule as RestApiAreaVendas: the tamanhoPagina key is cached only when
                // present, otherwise null is returned and the key is read again next time.
                if (_tamanhoPagina == null)
                {
                    var valor = Config["tamanhoPagina"];
                    _tamanhoPagina = valor == null ? null : (int?)valor.ToInt32();
                }

                return _tamanhoPagina;
            }
        }

        /// <summary>
        /// Aplicação em modo Teste.
        /// </summary>
        public static bool Teste =>
            Config["teste"] != null && Config["teste"].ToBoolean();

        /// <summary>
        /// Tipo do retorno dos dados.
        /// </summary>
        public static string TipoRetornoDados
        {
            get
            {
                // Reads key tipoRetornoDados, cached once non-empty.
                if (string.IsNullOrEmpty(_tipoRetornoDados))
                    _tipoRetornoDados = Config["tipoRetornoDados"];

                return _tipoRetornoDados;
            }
        }
              
        /// <summary>
        /// URL para utilização em imagens de produtos.
        /// </summary>
        public static string UrlImagensProdutos
        {
            get
            {
                // Reads key urlImagensProdutos, cached once non-empty.
                if (string.IsNullOrEmpty(_urlImagensProdutos))
                    _urlImagensProdutos = Config["urlImagensProdutos"];

                return _urlImagensProdutos;
            }
        }

        /// <summary>
        /// Código do usuário atual.
        /// </summary>
        public static string Usuario
        {
            get
            {
                // Reads key usuario, cached once non-empty.
                if (string.IsNullOrEmpty(_usuario))
                    _usuario = Config["usuario"];

                return _usuario;
            }
        }

        /// <summary>
        /// Versão atual.
        /// </summary>
        public static string Versao
        {
            get
            {
                // Reads key versao; this is separate from VersaoAplicacao and VersaoDll.
                if (string.IsNullOrEmpty(_versao))
                    _versao = Config["versao"];

                return _versao;
            }
        }

        /// <summary>
        /// Versão da aplicação.
        /// </summary>
        public static string VersaoAplicacao
        {
            get
            {
                // Reads key versaoAplicacao, cached once non-empty.
                if (string.IsNullOrEmpty(_versaoAplicacao))
                    _versaoAplicacao = Config["versaoAplicacao"];

                return _versaoAplicacao;
            }
        }

        /// <summary>
        /// Versão da DLL atual.
        /// </summary>
        public static string VersaoDll
        {
            get
            {
                // Not cached: each read checks the file system, so a replaced fenix.dll shows up
                // on the next access.
                var path = Config["fenixDllPath"];

                // A missing folder setting or a folder without fenix.dll yields null instead of an
                // exception.
                if (string.IsNullOrEmpty(path))
                    return null;

                var dllPath = Path.Combine(path, "fenix.dll");

                if (!File.Exists(dllPath))
                    return null;

                var info = FileVersionInfo.GetVersionInfo(dllPath);

                // FileVersion comes from the file's version resource and can itself be null.
                return info.FileVersion;
            }
        }
    }
}
