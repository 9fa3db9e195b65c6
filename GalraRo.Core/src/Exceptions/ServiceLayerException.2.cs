/*
 * Service-layer exception that mirrors BaseException's constructors and adds nothing of its own.
 */
using System.Runtime.Serialization;

#region Using Directives
using Common.Logging;
#endregion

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
    /// Reuses the inner exception's message, so a null innerException throws NullReferenceException
    /// here.
    /// </summary>
    public ServiceLayerException(System.Exception innerException)
      : base(innerException.Message, innerException)
    {
    }

    protected ServiceLayerException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public ServiceLayerException(string message, System.Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
