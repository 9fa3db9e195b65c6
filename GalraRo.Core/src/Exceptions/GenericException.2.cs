/*
 * Wraps an inner exception under a message, and the base constructor logs that inner exception.
 */
using System;

#region Using
using Common.Logging;
#endregion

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
