/*
 * Resolves the current logged-in user's credential and exposes its session id, name and password
 * with lazy caching. Current checks the web session's AuthSession first, then the factory
 * UsuarioLogado, then Context.Current. SetCredential writes to Context.Current or, when there is
 * none, to the factory object.
 */
using GalraRo.Core;
using GalraRo.Core.Contexts;
using GalraRo.Core.Security;
using GalraRo.Core.Security.Credentials;
using GalraRo.Spring;

namespace GalraRo.Security
{
    public class UsuarioLogado
    {
        public static UsuarioLogado Current
        {
            get
            {
                try
                {
                    AuthSessionBase authSessionBase = null;

                    // A session entry that is not an AuthSessionBase still yields a UsuarioLogado,
                    // with a null credential.
                    if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session != null &&
                    System.Web.HttpContext.Current.Session["AuthSession"] != null)
                    {
                        authSessionBase = (System.Web.HttpContext.Current.Session["AuthSession"] as AuthSessionBase);
                        return new UsuarioLogado { UserCredential = authSessionBase?.UserData };
                    }

                    var usuarioLogado = ObjectFactory.GetObject<UsuarioLogado>("UsuarioLogado");
                    // The factory object counts only when it holds a credential. Otherwise
                    // Context.Current's credential is wrapped, or null is returned without a
                    // context.
                    return usuarioLogado?.UserCredential != null ? usuarioLogado : Context.Current != null ? new UsuarioLogado()
                        {
                            UserCredential = Context.Current.UserCredential
                        } : null;
                }
                catch
                {
                    // Any exception during lookup returns null.
                    return null;
                }
            }
        }



        public static void SetCredential(UserCredential userCredential)
        {
            if (Context.Current != null)
                Context.Current.UserCredential = userCredential;
            else
                ObjectFactory.GetObject<UsuarioLogado>("UsuarioLogado").UserCredential = userCredential;
        }
        private int? _idSessao;
        public int? IdSessao
        {
            // Derived from SessionId on first read and cached once non-null.
            get { return _idSessao ?? (_idSessao = UserCredential?.SessionId.ToInt32()); }
            set { _idSessao = value; }
        }

        private string _nomeUsuario;

        public string NomeUsuario
        {
            // An empty cached name is refetched from the credential on each read.
            get { return string.IsNullOrEmpty(_nomeUsuario) ? _nomeUsuario = UserCredential?.Name : _nomeUsuario; }
            set { _nomeUsuario = value; }
        }

        private string _senha;

        public string Senha
        {
            get { return string.IsNullOrEmpty(_senha) ? _senha = UserCredential?.Password : _senha; }
            set { _senha = value; }
        }
        public UserCredential UserCredential { get; set; }
    }
}
