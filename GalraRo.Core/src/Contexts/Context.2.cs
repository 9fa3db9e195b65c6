/*
 * Keeps one Context per managed thread in a static dictionary: Add creates or returns the calling
 * thread's context, Current looks it up, and RemoveCurrent drops it. Each context carries a user
 * credential, a named data bag, parameters, and error and warning lists that callers fill and then
 * turn into one DomainLayerException through ThrowDomainExceptionsIfExists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;

namespace GalraRo.Core.Contexts
{
    public class Context
    {
        /// <summary>
        /// Callers append here; ThrowDomainExceptionsIfExists throws when either list is non-empty.
        /// </summary>
        public IList<string> ErrorMessages { get; set; } = new List<string>();
        public IList<string> WarnMessages { get; set; } = new List<string>();

        private Context(UserCredential userCredential, int sessionId)
        {
            SessionId = sessionId;
            UserCredential = userCredential;
        }

        public Dictionary<string, object> Data { get; set; }
        public bool IsInJobContext { get; set; }
        public int SessionId { get; set; }
        public ITransformBuilder TransformBuilder { get; set; }
        public UserCredential UserCredential { get; set; }

        public void AddData(string name, object value)
        {
            // Data stays null until the first add; a repeated name keeps its first value and
            // ignores the new one.
            Data = Data ?? new Dictionary<string, object>();
            if (Data.ContainsKey(name)) return;
            Data.Add(name, value);
        }

        /// <summary>
        /// A missing name gives default(T); a stored value of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public T GetData<T>(string name) => (Data != null && Data.ContainsKey(name)) ? (T)Data[name] : default(T);

        public void ThrowDomainExceptionsIfExists(object domainData)
        {
            if (!ErrorMessages.Any() && !WarnMessages.Any()) return;
            var errorMessages = new StringBuilder();
            var warnMessages = new StringBuilder();

            if (ErrorMessages.Any())
            {
                foreach (var error in ErrorMessages)
                    errorMessages.AppendLine(error);
            }
            if (WarnMessages.Any())
            {
                foreach (var error in WarnMessages)
                    warnMessages.AppendLine(error);
            }

            // Errors win over warnings: with error "A" and warning "B", the message is "A", Level
            // is Error, and "B" still travels in WarnMessage.
            var message = (errorMessages.Length > 0) ? errorMessages.ToString()
                : (warnMessages.Length > 0) ? warnMessages.ToString()
                : null;

            if (string.IsNullOrEmpty(message)) return;
            // AppendLine leaves a trailing newline; when it is "\r\n" it is cut from the message,
            // while ErrorMessage and WarnMessage keep it.
            if (message.Substring(message.Length - 2, 2) == "\r\n")
                message = message.Substring(0, message.Length - 2);

            throw new DomainLayerException(message, domainData)
            {
                Level = (errorMessages.Length > 0) ? Core.ErrorLevel.Error : Core.ErrorLevel.Warn,
                ErrorMessage = errorMessages.ToString(),
                WarnMessage = warnMessages.ToString()
            };
        }


        private static Dictionary<int, Context> _contexts;

        public static int ContextId => System.Threading.Thread.CurrentThread.ManagedThreadId;

        /// <summary>
        /// If the calling thread already has a context, that one is returned and the credential
        /// passed in is not applied.
        /// </summary>
        public static Context Add(UserCredential userCredential)
        {
            if (_contexts == null)
                _contexts = new Dictionary<int, Context>();
            lock (_contexts)
            {
                if (_contexts.ContainsKey(ContextId))
                    return _contexts[ContextId];
                var context = new Context(userCredential, ContextId);
                _contexts.Add(ContextId, context);
                return context;
            }
        }


        private Dictionary<string, object> _parameters;

        public void AddParameter(string paramater, object value)
        {
            if (_parameters == null)
                _parameters = new Dictionary<string, object>();
            // Unlike AddData, a repeated name makes Dictionary.Add throw ArgumentException.
            _parameters.Add(paramater, value);
        }

        public T GetParameterValue<T>(string parameter)
        {
            var value = GetParameterValue(parameter);
            // A stored string "5" read as int becomes 5 through Convert.ChangeType; a missing
            // parameter gives default(T).
            return (value == null) ? default(T) : (T)System.Convert.ChangeType(value, typeof(T));
        }

        public object GetParameterValue(string parameter)
        {
            return (_parameters != null && _parameters.Count > 0 && _parameters.ContainsKey(parameter))
                    ? _parameters[parameter]
                    : null;
        }
        
        
        public static void RemoveCurrent()
        {
            if (_contexts == null) return;
            lock (_contexts)
            {
                if (_contexts == null || !_contexts.ContainsKey(ContextId))
                    return;
                _contexts.Remove(ContextId);
            }
        }

        /// <summary>
        /// Null when the calling thread has no context, such as before Add or after RemoveCurrent.
        /// </summary>
        public static Context Current
        {
            get
            {
                Context currentContext = null;
                if (_contexts != null && _contexts.ContainsKey(ContextId))
                    currentContext = _contexts[ContextId];
                return currentContext;
            }
        }
    }
}
