/*
 * Access token issued to a user for one IP and application session, stored as a hash with an
 * optional expiry. The constructor fills the fields, builds the token from login, password and IP,
 * and then sets the expiry from configuration. Validar later checks a request's IP and the time.
 */
using System;
using System.Configuration;
using GalraRo.Core;
using GalraRo.Core.Security;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;

// ReSharper disable VirtualMemberCallInConstructor
namespace GalraRo.Entidades.Seguranca
{
    public class TokenUsuario : DomainBaseRepository<TokenUsuario, ITokenUsuarioRepository>
    {
        private string _ip;
        private Token _token;

        protected TokenUsuario()
        {
        }

        /// <summary>
        /// Ip is assigned before CriarToken because the token is built from it.
        /// </summary>
        public TokenUsuario(int codigoUsuario, string login, string senha, string ip, int sessaoAplicativo)
        {
            CodigoUsuario = codigoUsuario;
            Login = login;
            Senha = senha;
            Ip = ip;
            SessaoAplicativo = sessaoAplicativo;
            CriarToken();
            DefinirExpiracao();
        }

        public virtual int Codigo { get; set; }

        public virtual int CodigoUsuario { get; set; }

        public virtual DateTime? Expiracao { get; set; }

        public virtual string Hash { get; set; }

        public virtual string Ip
        {
            get { return _ip; }
            // The IPv6 loopback is stored as the IPv4 loopback, so tokens issued and checked over
            // either address compare equal.
            set { _ip = value == "::1" ? "127.0.0.1" : value; }
        }

        public virtual int SessaoAplicativo { get; protected set; }

        public virtual string Login { get; set; }

        public virtual string Senha { get; set; }

        public virtual Token Token
        {
            // Rebuilt from Hash on each read. It is null when there is no hash, as when CriarToken
            // found no user.
            get { return !string.IsNullOrEmpty(Hash) ? new Token(Hash) : null; }
        }

        public virtual bool Validar(string ip)
        {
            ip = ip == "::1" ? "127.0.0.1" : ip;
            return Ip == ip && (!Expiracao.HasValue || Expiracao.Value >= DateTime.Now);
        }

        private void CriarToken()
        {
            var usuario = Usuario.Repository.Obter(CodigoUsuario);
            if (usuario == null) return;

            _token = new Token(Login, Senha, Ip);
            Hash = _token.ToString();
        }

        private void DefinirExpiracao()
        {
            var tokenExpiracao = ConfigurationManager.AppSettings["expiracaoTokenRest"];
            if (string.IsNullOrEmpty(tokenExpiracao)) return;

            // The setting is a number of minutes. When it is absent or empty, Expiracao stays null
            // and Validar treats the token as never expiring.
            Expiracao = DateTime.Now.AddMinutes(tokenExpiracao.ToInt32());
        }
    }
}
