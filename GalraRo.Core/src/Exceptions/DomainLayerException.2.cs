/*
 * Exception for domain rules that carries optional DomainData, an ErrorLevel defaulting to Error,
 * and separate warning and error texts. Throw<T> reshapes DomainData toward T and then throws the
 * instance itself.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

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

    public DomainLayerException(String message, System.Exception innerException) : base(message, innerException)
    {
    }

    public DomainLayerException(System.Exception innerException)
      : base(innerException)
    {
    }

    public string WarnMessage { get; set; }
    public string ErrorMessage { get; set; }

    public void Throw<T>()
    {
      // Null DomainData becomes default(T), and data already of exactly type T is kept. An IList
      // goes through TransformList<T> and any other object through Transform<T>. GetType is
      // compared exactly, so a subclass of T is still transformed.
      DomainData = DomainData != null ? DomainData.GetType() != typeof(T) ? DomainData is IList ? ((IList)DomainData).TransformList<T>() : (object)DomainData.Transform<T>() : DomainData : default(T);

      Throw();
    }

    public void Throw()
    {
      throw this;
    }

    /// <summary>
    /// Never returns normally: it builds the exception and throws it through Throw&lt;T&gt;.
    /// </summary>
    public static void Throw<T>(string message, object domainData)
    {
      var exception = new DomainLayerException(message, domainData);

      exception.Throw<T>();
    }
  }
}
