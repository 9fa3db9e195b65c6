/*
 * Keeps one Context per managed thread in a shared static dictionary keyed by thread id, so code
 * on that thread reaches its credential, data, parameters and messages through Current. Add
 * creates or returns the thread's context, and RemoveCurrent drops it. Add, RemoveCurrent and
 * Current each lock the dictionary. Callers fill ErrorMessages and WarnMessages during their work,
 * then ThrowDomainExceptionsIfExists turns those messages into one DomainLayerException.
 */
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace GalraRo.Core.Contexts
{
    public class Context
    {
        private Dictionary<string, object> _parameters;
        /// <summary>
        /// An entry stays until RemoveCurrent runs on that thread, so a later thread with the same
        /// id finds the earlier context.
        /// </summary>
        private static Dictionary<int, Context> _contexts = new Dictionary<int, Context>();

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
            Data = Data ?? new Dictionary<string, object>();

            // The first value wins: adding a name that already exists is ignored, with no
            // overwrite and no exception.
            if (Data.ContainsKey(name))
                return;

            Data.Add(name, value);
        }

        public T GetData<T>(string name)
        {
            if (Data == null || !Data.ContainsKey(name))
                return default(T);

            // A missing name gives default(T). A stored value that isn't a T makes the cast throw
            // InvalidCastException.
            return (T)Data[name];
        }

        public void ThrowDomainExceptionsIfExists(object domainData)
        {
            if (!ErrorMessages.Any() && !WarnMessages.Any())
                return;

            StringBuilder errorMsgs = new StringBuilder();
            StringBuilder warnMsgs = new StringBuilder();

            if (ErrorMessages.Any())
            {
                foreach (string errorMsg in ErrorMessages)
                    errorMsgs.AppendLine(errorMsg);
            }

            if (WarnMessages.Any())
            {
                foreach (string warnMsg in WarnMessages)
                    warnMsgs.AppendLine(warnMsg);
            }

            // Errors take precedence. When both lists have entries, only the errors form the
            // message, while WarnMessage still carries the warnings.
            string message = errorMsgs.Length > 0 ? errorMsgs.ToString() : warnMsgs.Length > 0 ? warnMsgs.ToString() : null;

            if(string.IsNullOrEmpty(message))
                return;

            // Strips the \r\n that AppendLine leaves after the last entry when the newline is
            // \r\n, so a single error "X" yields "X".
            if (message.Substring(message.Length - 2, 2) == "\r\n")
                message = message.Substring(0, message.Length - 2);

            // Level is Error if any error was collected and Warn otherwise. ErrorMessage and
            // WarnMessage keep the joined lists untrimmed.
            throw new DomainLayerException(message, domainData)
            {
                Level = errorMsgs.Length > 0 ? ErrorLevel.Error : ErrorLevel.Warn,
                ErrorMessage = errorMsgs.ToString(),
                WarnMessage = warnMsgs.ToString()
            };
        }

        // Properties
        public static int ContextId
        {
            // Each managed thread is a separate context scope, so work moved to another thread
            // sees a different context or none.
            get { return Thread.CurrentThread.ManagedThreadId; }
        }

        public static Context Current
        {
            get
            {
                Context result = null;

                // Read under the same lock as Add and RemoveCurrent: other threads change the
                // dictionary meanwhile.
                if (_contexts != null)
                    lock (_contexts)
                        _contexts.TryGetValue(ContextId, out result);

                return result;
            }
        }

        // Methods
        public static Context Add(UserCredential userCredential)
        {
            if (_contexts == null)
            {
                _contexts = new Dictionary<int, Context>();
            }

            lock (_contexts)
            {
                // Calling Add again on the same thread returns the existing context and ignores
                // the new credential.
                if (_contexts.ContainsKey(ContextId))
                {
                    return _contexts[ContextId];
                }

                Context context = new Context(userCredential, ContextId);
                _contexts.Add(ContextId, context);

                return context;
            }
        }

        public void AddParameter(string paramater, object value)
        {
            if (_parameters == null)
            {
                _parameters = new Dictionary<string, object>();
            }

            // Unlike AddData, adding the same parameter name twice throws ArgumentException from
            // Dictionary.Add.
            _parameters.Add(paramater, value);
        }

        public T GetParameterValue<T>(string parameter)
        {
            object value = GetParameterValue(parameter);
            if (value == null)
            {
                return default(T);
            }

            // ChangeType lets a stored "42" be read as int 42. It throws when the value can't be
            // converted to T.
            return (T)System.Convert.ChangeType(value, typeof(T));
        }

        public object GetParameterValue(string parameter)
        {
            if (_parameters == null || _parameters.Count == 0 || !_parameters.ContainsKey(parameter))
            {
                return null;
            }

            return _parameters[parameter];
        }

        public static void RemoveCurrent()
        {
            if (_contexts == null)
            {
                return;
            }

            lock (_contexts)
            {
                if (_contexts == null || !_contexts.ContainsKey(ContextId))
                {
                    return;
                }

                _contexts.Remove(ContextId);
            }
        }
    }
}
