/*
 * Exception wrapper whose only constructor takes an inner exception, so the base logging check
 * always applies.
 */
using System;

namespace GalraRo.Core.Exceptions
{
    public class GenericException : BaseException
    {
        public GenericException(string message, System.Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
