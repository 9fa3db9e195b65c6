/*
 * Keeps a process-wide registry of FenixContext objects keyed by session id, shared by every
 * caller through one static concurrent dictionary. GetCurrent looks up the logged user's session
 * id. When no context is registered, it builds one, logs in with the stored credential if a
 * password is present, and registers it through Add. Add skips contexts whose IdSessao is 0 and
 * copies the id into the current credential. Remove disposes the context it takes out, while Clear
 * calls Fechar on each context before emptying the map.
 */
namespace GalraRo.Integracao.Fenix
{
    using Core.Contexts;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    public static class FenixSession
    {
        private static ConcurrentDictionary<int, FenixContext> _instances = new ConcurrentDictionary<int, FenixContext>();

        public static FenixContext Add(FenixContext context)
        {
            if (context == null || context.IdSessao == 0)
                return null;

            // The indexer replaces any context already stored under the same id without disposing
            // the old one.
            _instances[context.IdSessao] = context;
            if (Context.Current != null && Context.Current.UserCredential != null)
                Context.Current.UserCredential.SessionId = context.IdSessao;

            return context;
        }

        public static void Remove(int idSessao)
        {
            if (_instances == null)
                return;

            FenixContext context;
            _instances.TryRemove(idSessao, out context);
            context?.Dispose();
        }

        public static FenixContext GetCurrent()
        {
            // In test mode each call builds and returns a fresh context, and Add stores it only if
            // its IdSessao is nonzero.
            if (Comum.FenixConfig.Teste)
            {
                FenixContext test = new FenixContext();
                Add(test);
                return test;
            }

            // A missing user, a missing session id or an unregistered id all lead to creating a
            // new context.
            FenixContext context = Security.UsuarioLogado.Current == null || Security.UsuarioLogado.Current.IdSessao.HasValue == false ? null : Get(Security.UsuarioLogado.Current.IdSessao.Value);
            if (context == null)
            {
                FenixContext newContext = new FenixContext();
                // Without a password no login is attempted.
                if (Security.UsuarioLogado.Current != null && Security.UsuarioLogado.Current.UserCredential != null && string.IsNullOrEmpty(Security.UsuarioLogado.Current.UserCredential.Password) == false)
                {
                    string password = Security.UsuarioLogado.Current.UserCredential.Password;
                    Security.UsuarioLogado.Current.UserCredential.SessionId = newContext.FazerLoginUsuario(Security.UsuarioLogado.Current.UserCredential.Login, password, Security.UsuarioLogado.Current.UserCredential.Estacao);
                    // The session id returned by the login is written back through SetCredential.
                    Security.UsuarioLogado.SetCredential(Security.UsuarioLogado.Current.UserCredential);
                }

                Add(newContext);
                return newContext;
            }
            return context;
        }

        /// <summary>
        /// With criarContexto false, only the context already open for the logged user (null when
        /// there is none); otherwise as GetCurrent().
        /// </summary>
        public static FenixContext GetCurrent(bool criarContexto)
        {
            if (criarContexto)
                return GetCurrent();

            var idSessao = Security.UsuarioLogado.Current?.IdSessao;
            return idSessao.HasValue ? Get(idSessao.Value) : null;
        }

        public static FenixContext Get(int idSessao)
        {
            // Ids of zero or below are never looked up.
            if (_instances == null || idSessao <= 0 || _instances.ContainsKey(idSessao) == false)
                return null;

            return _instances[idSessao];
        }

        public static void Clear()
        {
            if (_instances == null || _instances.Count == 0) return;

            // Contexts are closed one by one; the map is then emptied in a single call.
            foreach (KeyValuePair<int, FenixContext> fenix in _instances)
                fenix.Value.Fechar();

            _instances.Clear();
        }
    }
}
