/*
 * Runs an action against a dynamic executable instance and turns the log fields it leaves, or its
 * oExcecao, into user messages, errors and exceptions on this context. On failure the exception is
 * logged and recorded, then either rethrown or replaced by a return value. The finally block
 * clears the instance's error log and, in debug configuration, throws whatever has been
 * accumulated.
 */
using System;
using GalraRo.Data;
using GalraRo.Comum;
using Newtonsoft.Json;
using System.Data.Common;
using GalraRo.Spring;
namespace GalraRo.Integracao.Fenix
{
    /// <summary>
    /// Classe para obter as propriedades, campos e valor de retorno do executavel dinaminco atual, 
    /// utilizada para uma representação mais simples dos parametros do executavel quando estiver logando ou exibindo
    /// um erro referente a excução do mesmo
    /// </summary>
    public partial class InvokeContext : IDisposable
    {
        public dynamic Call(Func<dynamic, dynamic> action, Func<dynamic, dynamic> funcDynamic, bool cleanLogError = true, bool useDefaultValue = false, Object defaultValue = null)
        {
            // With a null funcDynamic, DynamicInstance itself is used; the same instance is read
            // for logs on both the success and the failure path.
            object dynamicInstance = funcDynamic != null ? funcDynamic(DynamicInstance) : DynamicInstance;
            dynamic dynInstance = dynamicInstance;
            try
            {
                Object retorno = action(dynInstance);

                // LogUsuario and LogAviso both become user messages; only Log becomes an error.
                if (!String.IsNullOrEmpty(dynInstance.LogUsuario))
                {
                    AddUserMessage(dynInstance.LogUsuario);
                }

                if (!String.IsNullOrEmpty(dynInstance.LogAviso))
                {
                    AddUserMessage(dynInstance.LogAviso);
                }

                if (!String.IsNullOrEmpty(dynInstance.Log))
                {
                    AddError(dynInstance.Log);
                }
              
                return retorno;
            }
            catch (Exception e)
            {
                LogError(e);
                dynamic oExcecao = dynInstance.oExcecao;
                // An oExcecao holding DBNull is treated like no exception, falling back to the
                // plain log fields.
                if ((oExcecao != null) && (oExcecao.GetType() != typeof(DBNull)))
                {
                    FenixException throwFenix = new FenixException(oExcecao);
                    if (throwFenix.PossuiMensagemUsuario)
                    {
                        AddUserMessage(throwFenix.MensagemUsuario);
                    }
                    if (throwFenix.PossuiMensagemErro)
                    {
                        AddError(throwFenix.MensagemErro);
                    }
                    AddException(throwFenix);
                }
                else
                {
                    // Unlike the success path, LogAviso is not read here.
                    if (!String.IsNullOrEmpty(dynInstance.LogUsuario))
                    {
                        AddUserMessage(dynInstance.LogUsuario);
                    }
                    if (!String.IsNullOrEmpty(dynInstance.Log))
                    {
                        AddError(dynInstance.Log);
                    }
                    
                }

                // useDefaultValue takes precedence, so defaultValue is returned even when nothing
                // was recorded.
                if (useDefaultValue)
                {
                    return defaultValue;
                }
                // The original exception is rethrown only when no user message or error is
                // recorded; otherwise null is returned and the details stay on the context.
                if ((!HasUserMessage) && (!HasErrors))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                if (cleanLogError)
                {
                    try
                    {
                        // Failures here are ignored so cleanup cannot replace the result or the
                        // original exception.
                        dynInstance.LimparLogErro();
                    }
                    catch (Exception)
                    {
                    }
                }
                
                // Throwing from finally here replaces any returned value or rethrown exception.
                if (FenixConfig.Debug)
                {
                    ThrowErrorsIfExists();
                    ThrowUserMessageIfExists();
                }               
            }
        }

    }
}
