using System;

#region Using Directives
using Common.Logging;
#endregion

namespace GalraRo.Core.Exceptions
{
  /// <summary>
  /// Exceção a ser disparada quando o usuário ou senha estão inválidos.
  /// </summary>
  public class AuthenticationFailureException : DomainLayerException
  {
    #region Construtor
    /// <summary>
    ///   Inicializar 
    /// </summary>
    public AuthenticationFailureException(string mensagem = null)
      : base((!String.IsNullOrEmpty(mensagem) ? mensagem : "Usuário ou senha inválido"))
    {

    }
    #endregion
  }
}
