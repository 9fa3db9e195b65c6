// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix". SistemaFenix
// connects to the database and opens and ends the users' sessions; sessions live in the process
// (the business objects find them by id in Inicializar).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class SistemaFenix : ObjetoFenix
    {
        private static readonly ConcurrentDictionary<int, SessaoFenix> _sessoes = new ConcurrentDictionary<int, SessaoFenix>();
        private static int _ultimaSessao;

        private string _stringConexao;
        private DadosFenix _dados;
        private int _idSessao;

        public object ConectarBanco(string stringConexao)
        {
            _dados = DadosFenix.Abrir(stringConexao);
            _stringConexao = stringConexao;
            return _dados;
        }

        /// <summary>
        /// Opens a session for a user and password of the database and answers its id; 0 (and a
        /// message in LogUsuario) when they don't match.
        /// </summary>
        public int FazerLoginUsuario(string usuario, string senha, string estacao, string sistema, string versaoAplicacao)
        {
            if (_dados == null)
                throw Falha("O banco de dados não está conectado.", "FazerLoginUsuario");

            var linha = _dados.Linhas("usuarios").FirstOrDefault(u => string.Equals((string)u["login"], usuario, StringComparison.OrdinalIgnoreCase) && (string)u["senha"] == senha);
            if (linha == null)
            {
                Recusar("Usuário ou senha inválidos.");
                return 0;
            }

            _idSessao = Interlocked.Increment(ref _ultimaSessao);
            _sessoes[_idSessao] = new SessaoFenix(_idSessao, linha);
            return _idSessao;
        }

        public bool FazerLogoffUsuario()
        {
            SessaoFenix sessao;
            _sessoes.TryRemove(_idSessao, out sessao);
            _idSessao = 0;
            return true;
        }

        /// <summary>The "Usuario" object of this session's user.</summary>
        public object ObterObjetoUsuario()
        {
            var usuario = new Usuario();
            usuario.DefinirStringConexao(_stringConexao);
            usuario.Inicializar(_idSessao);
            return usuario;
        }

        internal static SessaoFenix ObterSessao(int idSessao)
        {
            SessaoFenix sessao;
            return _sessoes.TryGetValue(idSessao, out sessao) ? sessao : null;
        }
    }

    /// <summary>An open session and its user's row.</summary>
    public class SessaoFenix
    {
        public SessaoFenix(int id, JObject usuario)
        {
            Id = id;
            Usuario = usuario;
        }

        public int Id { get; }
        public JObject Usuario { get; }
    }
}
