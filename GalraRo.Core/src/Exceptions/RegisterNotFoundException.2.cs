/*
 * Domain exception with a fixed "no record found" message. It has no inner exception, so nothing
 * is logged when it is created.
 */
#region Using
using Common.Logging;
#endregion

namespace GalraRo.Core.Exceptions
{
  public class RegisterNotFoundException : DomainLayerException
  {
    #region Constructors

    public RegisterNotFoundException()
      : base("Nenhum registro encontrado.")
    {
    }

    #endregion
  }
}
