/*
 * Service-layer exception whose constructors pass straight to BaseException, so logging happens
 * only for those given an inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace GalraRo.Core.Exceptions
{
    public class ServiceLayerException : BaseException
    {
        public ServiceLayerException()
        {
        }

        public ServiceLayerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Reuses the inner exception's message as its own, so innerException must not be null.
        /// </summary>
        public ServiceLayerException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        protected ServiceLayerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ServiceLayerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
