/*
 * Authenticates a user through a Fenix context, reusing the current session's context when there
 * is one and creating a new one otherwise. On success the context is registered in FenixSession,
 * the user record is read from the repository, and a UserCredential built from both is stored as
 * the logged-in credential and returned. Logoff finds the context by the credential's SessionId,
 * logs off and unregisters it.
 */
using System;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Security;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public class UsuarioRules : IUsuarioRules
    {
        public UserCredential Autenticar(String usuario, String senha)
        {
            var sessaoAtual = FenixSession.GetCurrent();
            var fenixContext = sessaoAtual ?? new FenixContext();

            var autenticou = fenixContext.FazerLoginUsuario(usuario, senha);

            if (!autenticou)
            {
                // The login log is read before any disposal so the exception can still carry it.
                var msgErro = fenixContext.LogUsuario;
                // Only a context created here is disposed; the session's current context is left
                // alive.
                if (sessaoAtual == null)
                    fenixContext.Dispose();
                throw new DomainLayerException(msgErro);
            }

            FenixSession.Add(fenixContext);
            var dtoUsuario = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.Obter();

            var credential = new UserCredential
            {
                OidUsuario = dtoUsuario.Codigo,
                OidEmpresa = dtoUsuario.OidEmpresa,
                OidFilial = dtoUsuario.OidFilial,
                SessionId = fenixContext.IdSessao,
                Password = senha,
                Name = usuario,
                CodigoFilial = dtoUsuario.CodigoFilial,
                Filial = dtoUsuario.Filial
            };

            UsuarioLogado.SetCredential(credential);
            return credential;
        }

        public void FazerLogoffUsuario(UserCredential credential)
        {
            var fenixContext = FenixSession.Get(credential.SessionId);
            // An unknown or already removed session id ends quietly, with no error.
            if (fenixContext == null)
                return;
            fenixContext.FazerLogoffUsuario();
            FenixSession.Remove(fenixContext.IdSessao);
        }
    }
}
