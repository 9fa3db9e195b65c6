/*
 * Base class for the application's exceptions. Every constructor calls LogException, which writes
 * the inner exception, never this instance, to a Common.Logging logger. Derived types add fixed
 * messages, extra data or the LogError flag.
 */
using System;
using System.Runtime.Serialization;

#region Using Directives
using Common.Logging;
#endregion

namespace GalraRo.Core.Exceptions
{
  public abstract class BaseException : System.Exception
  {
    /// <summary>
    /// Created on first use in LogException and named after the type of the inner exception being
    /// logged.
    /// </summary>
    private ILog _logger;

    #region Public Constructors

    protected BaseException()
    {
      this.LogException();
    }

    protected BaseException(string message)
      : base(message)
    {
      this.LogException();
    }

    /// <summary>
    /// Chains to the message constructor, so logging runs before DomainData is assigned.
    /// </summary>
    protected BaseException(string message, object domainData)
      : this(message)
    {
      this.DomainData = domainData;
    }

    protected BaseException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.LogException();
    }

    public BaseException(string message, System.Exception innerException)
      : base(message, innerException)
    {
      this.LogException();
    }

    public BaseException(System.Exception innerException)
      : base(string.Empty, innerException)
    {
      this.LogException();
    }

    #endregion Public Constructors

    #region Properties

    public object DomainData { get; set; }

    public bool LogError { get; set; }

    #endregion Properties

    #region Public Methods

    public void LogException()
    {
      var baseException = this.InnerException as BaseException;

      // Logs only when there is an inner exception that is either not a BaseException or is one
      // whose LogError is true. Message-only and parameterless constructors therefore log nothing,
      // since InnerException is null.
      var logarExcessao = this.InnerException != null && (baseException == null || baseException.LogError);

      if (!logarExcessao)
        return;

      if (_logger == null)
        _logger = LogManager.GetLogger(this.InnerException.GetType());

      _logger.Error(this.InnerException.Message, this.InnerException);
    }

    #endregion Public Methods
  }
}
