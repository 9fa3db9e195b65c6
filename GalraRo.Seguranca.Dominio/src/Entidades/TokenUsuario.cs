/*
 * Issues and checks a user access token bound to a client IP. The constructor stores the
 * credentials and IP. It then builds a Token from login, password and IP into Hash, but only when
 * CodigoUsuario resolves to a stored Usuario. Finally it sets Expiracao from the
 * expiracaoTokenRest app setting, counted in minutes. Validar later checks a caller's IP and the
 * clock against these stored values, and the Token property rebuilds a Token from Hash on every
 * read.
 */
using System;
using System.Configuration;
using GalraRo.Core;
using GalraRo.Core.Security;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Seguranca.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Seguranca.Dominio.Entidades
{
    public class TokenUsuario : DomainBaseRepository<TokenUsuario, ITokenUsuarioRepository>
    {
        private Token _token;
        private string _ip;

        protected TokenUsuario() { }

        public TokenUsuario(int codigoUsuario, string login, string senha, string ip)
        {
            CodigoUsuario = codigoUsuario;
            Login = login;
            Senha = senha;
            Ip = ip;
            CriarToken();
            DefinirExpiracao();
        }

        #region Propriedades

		public virtual int Codigo { get; set; }

        public virtual int CodigoUsuario { get; set; }

        public virtual string Login { get; set; }

        public virtual string Senha { get; set; }

        public virtual string Ip
        {
            get { return _ip; }
            // Maps the IPv6 loopback to its IPv4 form, so that tokens created and validated on the
            // same machine compare equal whichever form arrives.
            set { _ip = value == "::1" ? "127.0.0.1" : value; }
        }

        public virtual string Hash { get; set; }

        public virtual DateTime? Expiracao { get; set; }

        public virtual Token Token
        {
            get
            {
                if (string.IsNullOrEmpty(Hash)) return null;
                return new Token(Hash);
            }
        }

        #endregion

        #region Metodos de Instancia
        private void DefinirExpiracao()
        {
            var configExpiracaoToken = ConfigurationManager.AppSettings["expiracaoTokenRest"];
            // Without the setting, Expiracao stays null and Validar never rejects on time; a value
            // of "30" gives now plus 30 minutes.
            if (string.IsNullOrEmpty(configExpiracaoToken)) return;
            Expiracao = DateTime.Now.AddMinutes(configExpiracaoToken.ToInt32());
        }

        private void CriarToken()
        {
            var usuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter(CodigoUsuario);
            // When no user matches, Hash is left unset and the Token property returns null.
            if (usuario == null) return;
            _token = new Token(Login, Senha, Ip);
            Hash = _token.ToString();
        }

        public virtual bool Validar(string ip)
        {
            ip = ip == "::1" ? "127.0.0.1" : ip;
            if (Ip != ip) return false;
            if (Expiracao != null)
            {
                if (Expiracao.Value < DateTime.Now) return false;
            }
            return true;
        }
        #endregion
	}
}
