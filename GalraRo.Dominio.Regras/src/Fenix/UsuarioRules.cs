/*
 * Signs users in and out through a FenixContext held in FenixSession, and runs password, group and
 * save operations on a Usuario through InvokeContext. Autenticar reuses the current session
 * context or opens a new one. After the login it registers that context, reads the authenticated
 * user from the repository and stores the resulting credential in UsuarioLogado.
 * FazerLogoffUsuario finds the context by the credential's SessionId, so it depends on the context
 * having been added by Autenticar. Each Usuario operation opens its own InvokeContext, makes one
 * call and checks for errors before the context is disposed.
 */
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Security;
using GalraRo.Spring.Data;
using System.Collections.Generic;

namespace GalraRo.Dominio.Regras.Fenix
{
    public class UsuarioRules : IUsuarioRules
    {
        #region Métodos

        public UserCredential Autenticar(string usuario, string senha, string estacao) {
            FenixContext current = FenixSession.GetCurrent();
            FenixContext context = current ?? new FenixContext();
            // A result of zero from FazerLoginUsuario is treated as a failed login, and the
            // context's LogUsuario text becomes the exception message.
            if (context.FazerLoginUsuario(usuario, senha, estacao) == 0) {
                string msg = context.LogUsuario;
                // A context opened here is disposed before throwing so a failed sign-in never
                // leaves an open context behind; the shared session context is kept.
                if (context != current) context.Dispose();
                throw new DomainLayerException(msg);
            }
            // The context is registered only after a successful login. It stays registered even if
            // the repository then finds no user and null is returned.
            FenixSession.Add(context);
            var user = DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>.Repository.ObterUsuarioAutenticado();
            // When no authenticated user is found, no credential is built or stored and the caller
            // gets null.
            if (user == null) return null;
            // Id and OidUsuario both take user.Codigo, Login and Name both take the sign-in name,
            // and the given password is kept as is.
            var credential = new UserCredential
                                 {
                                     Id = user.Codigo,
                                     OidUsuario = user.Codigo,
                                     OidEmpresa = user.OidEmpresa,
                                     OidFilial = user.OidFilial,
                                     SessionId = context.IdSessao,
                                     Password = senha,
                                     Login = usuario,
                                     Name = usuario,
                                     CodigoFilial = user.CodigoFilial,
                                     Filial = user.Filial,
                                     Estacao = estacao
                                 };
            UsuarioLogado.SetCredential(credential);
            return credential;
        }

        public void FazerLogoffUsuario(UserCredential credential) {
            var context = FenixSession.Get(credential.SessionId);
            // An unknown or already removed session id is ignored without error.
            if (context == null) return;
            context.FazerLogoffUsuario();
            // The context is removed by its own IdSessao, only after its logoff call has run.
            FenixSession.Remove(context.IdSessao);
        }

        public void DefinirSenha(Usuario usuario, string senha) {
            // A null or empty password returns at once without opening a context or making any
            // call.
            if (string.IsNullOrEmpty(senha)) return;
            using (var context = new InvokeContext(usuario)) {
                // The call asks for errors to be thrown, and ThrowErrorsIfExists is checked again
                // before the using block disposes the context.
                context.Call(i => i.DefinirSenha(senha), throwErrorIfExists:true);
                context.ThrowErrorsIfExists();
            }
        }

        public void DefinirGrupoPrincipal(Usuario usuario, int codigoGrupo) {
            using (var context = new InvokeContext(usuario)) {
                context.Call(i => i.DefinirGrupoPrincipal(codigoGrupo), throwErrorIfExists: true);
                context.ThrowErrorsIfExists();
            }
        }
        
        public void ExcluirGrupo(Usuario usuario, int codigoGrupo) {
            using (var context = new InvokeContext(usuario)) {
                context.Call(i => i.RemoverGrupo(codigoGrupo), throwErrorIfExists: true);
                context.ThrowErrorsIfExists();
            }
        }
        
        public void AdicionarGrupo(Usuario usuario, int codigoGrupo) {
            using (var context = new InvokeContext(usuario)) {
                context.Call(i => i.AdicionarGrupo(codigoGrupo), throwErrorIfExists: true);
                context.ThrowErrorsIfExists();
            }
        }

        /// <summary>
        /// Writes the Usuario through Gravar, with the same open-call-check sequence as the group
        /// operations above.
        /// </summary>
        public void Salvar(Usuario usuario) {
            using (var context = new InvokeContext(usuario)) {
                context.Call(i => i.Gravar(), throwErrorIfExists: true);
                context.ThrowErrorsIfExists();
            }
        }

        #endregion
    
    }
}
