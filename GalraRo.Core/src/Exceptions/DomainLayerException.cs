/*
 * Domain-layer error that carries a severity Level (Error by default), optional warning and error
 * texts and a DomainData payload. Throw<T> reshapes that payload to T and then throws the instance
 * itself.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using GalraRo.Core.Extensions;

namespace GalraRo.Core.Exceptions
{
    public class DomainLayerException : BaseException
    {
        public ErrorLevel Level { get; set; } = ErrorLevel.Error;

        public DomainLayerException()
        {
        }

        public DomainLayerException(string message)
            : base(message)
        {
        }

        public DomainLayerException(string message, object domainData)
            : base(message, domainData)
        {
        }

        protected DomainLayerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public DomainLayerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public DomainLayerException(Exception innerException)
            : base(innerException)
        {
        }

        public string WarnMessage { get; set; }
        public string ErrorMessage { get; set; }

        public void Throw<T>()
        {
            // Null becomes default(T) and an exact type match is kept. A subclass of T or any
            // other type goes through TransformList<T> when it is an IList, and through
            // Transform<T> otherwise.
            DomainData = DomainData == null
                ? (object)default(T)
                : DomainData.GetType() == typeof(T)
                ? DomainData
                : DomainData is IList
                    ? (object)((IList)DomainData).TransformList<T>()
                    : (object)DomainData.Transform<T>();

            Throw();
        }

        public void Throw()
        {
            // Throwing the existing instance starts the stack trace in this method rather than at
            // the caller.
            throw this;
        }

        public static void Throw<T>(string message, object domainData)
        {
            DomainLayerException ex = new DomainLayerException(message, domainData);
            ex.Throw<T>();
        }
    }
}
