/*
 * Offers convenience overloads of List<T> that fill in defaults and choose the remote instance
 * before forwarding to the overload taking an explicit instance and funcDynamic. Two overloads
 * first require a current FenixSession context and throw NullFenixContextException with the
 * logged-in user's session id when there is none.
 */
namespace GalraRo.Integracao.Fenix
{
    using System;
    using GalraRo.Core;
    using GalraRo.Data.Pagging;
    using GalraRo.Security;

    public partial class InvokeContext : IDisposable
    {
        public PageMessage<T> List<T>(Func<dynamic, FenixContext, string> action, Func<dynamic, dynamic> funcDynamic, bool jogarExcecaoRegistroNaoEncontrado) where T : ObjectBase
        {
            // Skips the session check; the instance is left null and paging is zeroed.
            return List<T>(action, instance: null, funcDynamic: funcDynamic, tamanhoPagina: 0, pagina: 0, jogarExcecaoRegistroNaoEncontrado: jogarExcecaoRegistroNaoEncontrado);
        }

        public PageMessage<T> List<T>(Func<dynamic, FenixContext, string> action, bool jogarExcecaoRegistroNaoEncontrado) where T : ObjectBase
        {
            // Resolves to the overload below, since classe has no default and the class-name
            // overload can't match, so it inherits that overload's session check and
            // DynamicInstance.
            return List<T>(action, tamanhoPagina: 0, pagina: 0, jogarExcecaoRegistroNaoEncontrado: jogarExcecaoRegistroNaoEncontrado);
        }

        public PageMessage<T> List<T>(Func<dynamic, FenixContext, string> action, int tamanhoPagina = 0, int pagina = 0, bool jogarExcecaoRegistroNaoEncontrado = true, bool ignorePagging = false) where T : ObjectBase
        {
            // The context is read only to confirm that a session exists; the forwarded call
            // doesn't use it.
            var fenixContext = FenixSession.GetCurrent();
            if (fenixContext == null)
            {
                throw new NullFenixContextException(UsuarioLogado.Current.IdSessao);
            }

            // Uses DynamicInstance as the remote object and passes paging through unchanged
            // (ignorePagging asks for every row).
            return List<T>(action, instance: DynamicInstance, funcDynamic: null, tamanhoPagina: ignorePagging ? 0 : tamanhoPagina, pagina: pagina, jogarExcecaoRegistroNaoEncontrado: jogarExcecaoRegistroNaoEncontrado);
        }

        public PageMessage<T> List<T>(Func<dynamic, FenixContext, string> action, string classe, int tamanhoPagina = 0, int pagina = 0, bool jogarExcecaoRegistroNaoEncontrado = true) where T : ObjectBase
        {
            var fenixContext = FenixSession.GetCurrent();
            if (fenixContext == null)
            {
                throw new NullFenixContextException(UsuarioLogado.Current.IdSessao);
            }

            // Unlike the overload above, the instance comes from the context by class name, and
            // there is no ignorePagging switch.
            var instance = fenixContext.ObterInstancia(classe, false);
            return List<T>(action, instance: instance, funcDynamic: null, tamanhoPagina: tamanhoPagina, pagina: pagina, jogarExcecaoRegistroNaoEncontrado: jogarExcecaoRegistroNaoEncontrado);
        }
    }
}
