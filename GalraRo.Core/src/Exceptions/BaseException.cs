/*
 * Root exception type that, when constructed, sends its inner exception to a Common.Logging
 * logger. Nothing is logged when there is no inner exception, or when the inner is a BaseException
 * whose LogError is false. Subclasses set LogError in their own constructors, which run after this
 * logging, so the flag only matters once the instance becomes another exception's inner.
 */
using System;
using System.Runtime.Serialization;
using Common.Logging;

namespace GalraRo.Core.Exceptions
{
    public abstract class BaseException : Exception
    {
        private ILog _logger;

        protected BaseException() : base()
        {
            LogException();
        }

        protected BaseException(string message)
            : base(message)
        {
            LogException();
        }

        /// <summary>
        /// Chains to the message constructor, where logging runs before any inner exception exists,
        /// so this overload never logs.
        /// </summary>
        protected BaseException(string message, object domainData)
            : this(message)
        {
            DomainData = domainData;
        }

        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            LogException();
        }

        public BaseException(string message, System.Exception innerException)
            : base(message, innerException)
        {
            LogException();
        }

        public BaseException(System.Exception innerException)
            : base(string.Empty, innerException)
        {
            LogException();
        }

        public object DomainData { get; set; }
        public bool LogError { get; set; }

        public void LogException()
        {
            BaseException innerExceptionType = InnerException as BaseException;
            if (InnerException != null && (innerExceptionType == null || innerExceptionType.LogError))
            {
                if (_logger == null)
                    _logger = LogManager.GetLogger(InnerException.GetType());

                _logger.Error(InnerException.Message, InnerException);
            }
        }
    }
}
