/*
 * Runs a caller-supplied call on a dynamic Fenix object and deserializes its JSON string result
 * into T. The call requires a current session context, falls back to DynamicInstance, and may
 * clear the instance's logs first. Afterwards LogUsuario, LogAviso and Log decide whether to throw
 * or record messages. Failures are logged and recorded as this context's messages and errors, and
 * rethrown only when nothing was recorded.
 */
using System;
using GalraRo.Core.Exceptions;
using GalraRo.Comum;
using GalraRo.Security;
using GalraRo.Core;

namespace GalraRo.Integracao.Fenix
{
    public partial class InvokeContext : IDisposable
    {
        public T Execute<T>(Func<dynamic, FenixContext, string> action, dynamic instance, bool limparLogErro = true, bool jogarExcecao = true)
        {
            try
            {
                FenixContext context = FenixSession.GetCurrent();

                if (context == null)
                    throw new NullFenixContextException(UsuarioLogado.Current.IdSessao);

                // With neither an argument nor a held instance, action is never called and
                // default(T) is returned.
                if ((instance == null) && (this.DynamicInstance != null))
                    instance = this.DynamicInstance;

                if (instance == null)
                    return default(T);

                // Without clearing, logs left by an earlier call are checked below as if this call
                // wrote them.
                if (limparLogErro)
                    instance.LimparLogErro();

                instance.DefinirTipoRetornoDados(GalraRo.Comum.FenixConfig.TipoRetornoDados);

                var method = action(instance, context);

                // With jogarExcecao false, none of the three logs is checked, so the result is
                // deserialized regardless.
                if ((jogarExcecao) && (!String.IsNullOrEmpty(instance.LogUsuario)))
                    throw new DomainLayerException(instance.LogUsuario);

                // A warning only records a user message and does not stop deserialization.
                if ((jogarExcecao) && (!String.IsNullOrEmpty(instance.LogAviso)))
                {
                    AddUserMessage(instance.LogAviso);
                }

                if ((jogarExcecao) && (!String.IsNullOrEmpty(instance.Log)))
                {
                    throw new Exception(instance.Log);
                }


                return this.DeserializeJson<T>(method);
            }
            catch (Exception oErro)
            {
                LogError(oErro);

                // oExcecao may hold DBNull, which is treated as no error object.
                var error = instance != null ? instance.oExcecao : null;

                if (error != null && error != DBNull.Value)
                {
                    FenixException oException = new FenixException(error);

                    if (oException.PossuiMensagemUsuario)
                    {
                        AddUserMessage(oException.MensagemUsuario);
                    }

                    if (oException.PossuiMensagemErro)
                    {
                        AddError(oException.MensagemErro);
                    }

                    AddException(oException);
                }
                else if (instance != null)
                {
                    // Example: a LogUsuario that raised DomainLayerException is recorded here, so
                    // the method returns default(T) instead of rethrowing.
                    if (!string.IsNullOrEmpty(instance.LogUsuario))
                    {
                        AddUserMessage(instance.LogUsuario);
                    }

                    if (!string.IsNullOrEmpty(instance.LogAviso))
                    {
                        AddUserMessage(instance.LogAviso);
                    }

                    if (!string.IsNullOrEmpty(instance.Log))
                    {
                        AddError(instance.Log);
                    }
                }

                if (!this.HasUserMessage && !this.HasErrors)
                {
                    throw;
                }

                return default(T);
            }
            finally
            {
                // In debug configuration, recorded errors and user messages still surface as
                // exceptions after any return.
                if (GalraRo.Comum.FenixConfig.Debug)
                {
                    ThrowErrorsIfExists();
                    ThrowUserMessageIfExists();
                }
            }
        }
	}
}
