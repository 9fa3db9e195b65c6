/*
 * Runs a caller-supplied listing action against the current Fenix session on a dynamic request
 * object, then deserializes the returned JSON into a page of entities. Before the call, the
 * request object gets paging settings and its logs are cleared. Afterwards, its user, warning and
 * error logs are copied into this context's message collections. Other exceptions are logged and
 * turned into messages taken from the object's exception or logs.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Security;


#endregion

namespace GalraRo.Integracao.Fenix
{
	public partial class InvokeContext : IDisposable
	{
		#region Methods
		
		public PageMessage<T> List<T>(Func<object, FenixContext, string> action, dynamic instance, Func<object, object> funcDynamic = null, int tamanhoPagina = 0, int pagina = 0, bool jogarExcecaoRegistroNaoEncontrado = true)
			where T : ObjectBase
		{
			try
			{
				var fenixContext = FenixSession.GetCurrent();
				if (fenixContext == null)
				{
					throw new NullFenixContextException(UsuarioLogado.Current.IdSessao);
				}

				// A null argument falls back to DynamicInstance; when neither exists the method
				// returns null without calling the action.
				if (instance == null && DynamicInstance != null)
				{
					instance = DynamicInstance;
				}

				if (instance == null)
				{
					return null;
				}

				// funcDynamic may replace the request object entirely, and the rest of the method
				// uses its result.
				instance = funcDynamic == null ? instance : funcDynamic(instance);
				// Exceptions from these assignments are ignored, so the action still runs.
				try
				{
					instance.DefinirTipoRetornoDados(GalraRo.Comum.FenixConfig.TipoRetornoDados);
					instance.nTamanhoDaPagina = tamanhoPagina;
					// The page number is sent only with a positive page size; for example,
					// tamanhoPagina 0 with pagina 3 sends 0.
					instance.nNumeroDaPagina = tamanhoPagina > 0 ? pagina : 0;
				}
				catch
				{

				}
				// Clearing first keeps the logs read below limited to this call.
				instance.LimparLogErro();
				var stringValue = action(instance, fenixContext);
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
				if (jogarExcecaoRegistroNaoEncontrado && string.IsNullOrEmpty(stringValue))
					throw new DomainLayerException("Nenhum registro encontrado.");

				List<T> entities = this.DeserializeJson<List<T>>(stringValue);
				// An empty list yields null, not an empty page.
				if (entities == null || entities.Count == 0)
					return null;

				var entity = entities.First();
				if (HasUserMessage && entity != null)
					entity.AddUserMessage(GetUserMessage());

				// PageSize and ActualPage echo the arguments, so pagina is reported even when 0
				// was sent.
				return new PageMessage<T>
				{
					RowsCount = entities.First().RowsCount,
					PageSize = tamanhoPagina,
					ActualPage = pagina,
					Entities = entities
				};
			}
			catch (DomainLayerException)
			{
				// Domain exceptions, including the no-records one above, propagate unchanged
				// without logging.
				throw;
			}
			catch (Exception e)
			{
				LogError(e);
				var exception = instance?.oExcecao;
				// DBNull counts as no exception, so the log branch handles it.
				if (exception != null && !(exception is DBNull))
				{
					var fex = new FenixException(exception);
					if (fex.PossuiMensagemUsuario)
					{
						AddUserMessage(fex.MensagemUsuario);
					}

					if (fex.PossuiMensagemErro)
					{
						AddError(fex.MensagemErro);
					}

					AddException(fex);

					if (jogarExcecaoRegistroNaoEncontrado)
					{
						ThrowUserMessageIfExists();
					}
				}
				else if (instance != null)
				{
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

				ThrowErrorsIfExists();
				// The original exception is rethrown only when no message or error was recorded;
				// otherwise null is returned.
				if (!(HasUserMessage || HasErrors))
				{
					throw;
				}

				return null;
			}
			finally
			{
				// In debug configuration this also runs after a successful return.
				if (GalraRo.Comum.FenixConfig.Debug)
				{
					ThrowErrorsIfExists();
					ThrowUserMessageIfExists();
				}
			}
		}
		#endregion
	}
}
