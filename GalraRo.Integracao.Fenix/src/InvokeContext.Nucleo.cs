using System;
using System.Collections.Generic;
using System.Text;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Security;

namespace GalraRo.Integracao.Fenix
{
    /// <summary>
    /// The core of the context: how it is made (a Fenix class, an instance, an entity), the
    /// collected errors and messages, and the short forms of Call, Read, Execute and List the
    /// callers use.
    /// </summary>
    public partial class InvokeContext : IDisposable
    {
        #region Campos

        private StringBuilder _errors;
        private StringBuilder _userMessage;
        private List<FenixException> _exceptions;
        private FenixContext _context;

        /// <summary>
        /// Raises the collected errors and user messages right after each call made without
        /// options of its own (Call(f), Read).
        /// </summary>
        private readonly bool _throwErrorIfExists = true;

        /// <summary>
        /// A read-only context leaves the instance's error log as it is after its calls.
        /// </summary>
        private readonly bool _somenteLeitura;

        #endregion

        #region Construtores

        /// <summary>
        /// Creates an object of the Fenix class on the context's session; it is released with this
        /// context.
        /// </summary>
        public InvokeContext(FenixContext context, string classe, bool throwErrorIfExists = true)
        {
            if (context == null)
                throw new NullFenixContextException(UsuarioLogado.Current?.IdSessao);

            _context = context;
            _throwErrorIfExists = throwErrorIfExists;
            DynamicInstance = context.ObterInstancia(classe);
            HasCreatedInstance = true;
        }

        /// <summary>
        /// Calls an object obtained elsewhere (the SistemaFenix, an item of a quote...).
        /// </summary>
        public InvokeContext(FenixContext context, object instance)
        {
            _context = context;
            DynamicInstance = instance;
        }

        /// <summary>
        /// Calls the Fenix object an entity holds, on the current session. The quote code of GalraRo.Orcamento.Dominio.Repositorio.Fenix
        /// names the flag readOnly, that of GalraRo.Venda.Repositorios.Orcamento controlSerialization (the same calls: ObterParcelamento,
        /// ObterParcelas, ObterTipoDocumento); both make a read-only context.
        /// </summary>
        public InvokeContext(ObjectBase entity, bool readOnly = false, bool controlSerialization = false)
        {
            Instance = entity;
            DynamicInstance = entity.DynamicInstance;
            _somenteLeitura = readOnly || controlSerialization;
        }

        #endregion

        #region Propriedades

        /// <summary>The Fenix object the calls go to.</summary>
        public dynamic DynamicInstance { get; private set; }

        /// <summary>The entity that holds DynamicInstance, when made from one; it receives the user messages.</summary>
        public ObjectBase Instance { get; private set; }

        /// <summary>The session's context: the one given, else the current one.</summary>
        public FenixContext Context => _context ?? (_context = FenixSession.GetCurrent());

        /// <summary>True when this context created DynamicInstance (and so releases it).</summary>
        public bool HasCreatedInstance { get; private set; }

        #endregion

        #region Call

        public dynamic Call(Func<dynamic, dynamic> action)
        {
            return Call(action, null, !_somenteLeitura, false, null, _throwErrorIfExists);
        }

        /// <summary>
        /// A mandatory call: its errors and user messages are raised at once.
        /// </summary>
        public dynamic Call(Func<dynamic, dynamic> action, bool isMandatory)
        {
            return Call(action, null, !_somenteLeitura, false, null, isMandatory || _throwErrorIfExists);
        }

        public dynamic Call(Func<dynamic, dynamic> action, bool cleanLogError = true, bool useDefaultValue = false, object defaultValue = null, bool throwErrorIfExists = false)
        {
            return Call(action, null, cleanLogError, useDefaultValue, defaultValue, throwErrorIfExists);
        }

        public dynamic Call(Func<dynamic, dynamic> action, Func<dynamic, dynamic> funcDynamic, bool cleanLogError, bool useDefaultValue, object defaultValue, bool throwErrorIfExists)
        {
            var retorno = Call(action, funcDynamic, cleanLogError, useDefaultValue, defaultValue);

            if (throwErrorIfExists)
            {
                ThrowErrorsIfExists();
                ThrowUserMessageIfExists();
            }

            return retorno;
        }

        public T Call<T>(Func<dynamic, dynamic> action)
        {
            return Call(action);
        }

        public T Call<T>(Func<dynamic, dynamic> action, Func<dynamic, dynamic> funcDynamic)
        {
            return Call(action, funcDynamic);
        }

        /// <summary>
        /// A failure gives null instead of an exception; its messages are still collected.
        /// </summary>
        public dynamic CallWithouException(Func<dynamic, dynamic> action, Func<dynamic, dynamic> funcDynamic = null)
        {
            return Call(action, funcDynamic, !_somenteLeitura, true, null);
        }

        /// <summary>
        /// The user messages the call leaves are dropped; those collected before stay.
        /// </summary>
        public dynamic CallWithoutUserMessages(Func<dynamic, dynamic> action)
        {
            var mensagens = _userMessage?.ToString();
            var retorno = Call(action, null, !_somenteLeitura, false, null);
            _userMessage = mensagens == null ? null : new StringBuilder(mensagens);
            return retorno;
        }

        #endregion

        #region Read

        public dynamic Read(Func<dynamic, dynamic> action, Func<dynamic, dynamic> funcDynamic = null, bool cleanLogError = true)
        {
            return Call(action, funcDynamic, cleanLogError && !_somenteLeitura, false, null, _throwErrorIfExists);
        }

        /// <summary>
        /// A read that fails gives defaultValue.
        /// </summary>
        public dynamic Read(Func<dynamic, dynamic> action, Func<dynamic, dynamic> funcDynamic, object defaultValue)
        {
            return Call(action, funcDynamic, !_somenteLeitura, true, defaultValue, false);
        }

        public T Read<T>(Func<dynamic, dynamic> action, Func<dynamic, dynamic> funcDynamic = null)
        {
            return Read(action, funcDynamic);
        }

        #endregion

        #region Execute

        /// <summary>
        /// A call required by the domain layer raises what it collects; a read-only one leaves the
        /// error log as it is.
        /// </summary>
        public T Execute<T>(Func<dynamic, FenixContext, string> action, bool requeridoPelaCamadaDominio, bool isReadOnly, object instance = null)
        {
            return Execute<T>(action, instance, !isReadOnly, requeridoPelaCamadaDominio);
        }

        #endregion

        #region List

        public PageMessage<T> List<T>(Func<dynamic, string> action, int tamanhoPagina = 0, int pagina = 0, bool jogarExcecaoRegistroNaoEncontrado = true) where T : ObjectBase
        {
            return List<T>((o, c) => action(o), tamanhoPagina: tamanhoPagina, pagina: pagina, jogarExcecaoRegistroNaoEncontrado: jogarExcecaoRegistroNaoEncontrado);
        }

        public PageMessage<T> List<T>(Func<dynamic, string> action, bool jogarExcecaoRegistroNaoEncontrado) where T : ObjectBase
        {
            return List<T>((o, c) => action(o), jogarExcecaoRegistroNaoEncontrado);
        }

        public PageMessage<T> List<T>(Func<dynamic, string> action, Func<dynamic, dynamic> funcDynamic, bool jogarExcecaoRegistroNaoEncontrado = true) where T : ObjectBase
        {
            return List<T>((o, c) => action(o), funcDynamic, jogarExcecaoRegistroNaoEncontrado);
        }

        /// <summary>
        /// Lists from the object funcDynamic reaches; getPage false asks for every row.
        /// </summary>
        public PageMessage<T> List<T>(Func<dynamic, FenixContext, string> action, Func<dynamic, dynamic> funcDynamic, int tamanhoPagina = 0, int pagina = 0, bool jogarExcecaoRegistroNaoEncontrado = true, bool getPage = true) where T : ObjectBase
        {
            return List<T>(action, instance: null, funcDynamic: funcDynamic, tamanhoPagina: getPage ? tamanhoPagina : 0, pagina: pagina, jogarExcecaoRegistroNaoEncontrado: jogarExcecaoRegistroNaoEncontrado);
        }

        #endregion
    }
}
