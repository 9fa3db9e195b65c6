/*
 * Collects errors and user-facing messages for an invoke context in two lazily created text
 * buffers, silently dropping any text that contains "OleAut" and any text already present. Callers
 * then query them through the Has and Get members or turn them into exceptions with the Throw
 * methods. AddException also keeps FenixException objects in a list and logs them. Dispose clears
 * both buffers after optionally releasing the COM instance.
 */
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace GalraRo.Integracao.Fenix
{
    public partial class InvokeContext : IDisposable
    {
        private T DeserializeJson<T>(string json)
        {
            // Dates in the JSON are parsed with this day-first pattern instead of the converter's
            // default ISO format.
            var dateFormat = "dd/MM/yyyy";
            var dateTimeConverter = new IsoDateTimeConverter { DateTimeFormat = dateFormat };

            return JsonConvert.DeserializeObject<T>(json, new JsonConverter[] { dateTimeConverter });
        }

        private void LogError(Exception ex)
        {
            // Messages containing "OleAut" are skipped entirely and never reach the log.
            if (ex.Message.Contains("OleAut"))
                return;
            LogHelper.Error<InvokeContext>(ex.Message,ex);
        }

        private void LogError(string message)
        {
            if (message.Contains("OleAut"))
                return;
            LogHelper.Error<InvokeContext>(message);
        }


        private void AddException(FenixException fenixException)
        {
            // The list is created only on the first exception, so it stays null until then.
            if (_exceptions == null)
                _exceptions = new List<FenixException>();
            _exceptions.Add(fenixException);
            LogError(fenixException.MensagemExcecao);
        }

        public void AddError(string error)
        {
            if(error.Contains("OleAut"))
                return;
            if (_errors == null)
                _errors = new StringBuilder();
            // The duplicate test is a substring search over the whole buffer, so after "Falha X"
            // is stored, adding "Falha" is skipped as well.
            if(_errors.ToString().Contains(error))
                return;
            _errors.AppendLine(error);
        }

        public void AddUserMessage(string message)
        {
            AddUserMessage(Instance,message);
        }

        public void AddUserMessage(ObjectBase instance, string message)
        {
            if (message.Contains("OleAut"))
                return;
            // The instance is sent the message before the duplicate check, so it receives it even
            // when this context's buffer already holds it.
            instance?.AddUserMessage(message);
            if (_userMessage == null)
                _userMessage = new StringBuilder();
            if (_userMessage.ToString().Contains(message))
                return;
            _userMessage.AppendLine(message);
        }

        public bool HasErrors => _errors != null && _errors.Length > 0;

        public bool HasUserMessage => _userMessage != null && _userMessage.Length > 0;

        public void ThrowUserMessageIfExists()
        {
            if (!HasUserMessage)
                return;
            throw new DomainLayerException(GetUserMessage());
        }


        public void ThrowUserMessageIfExists<T>(object domainData =null)
        {
            if (!HasUserMessage)
                return;
            // A null domainData gives default(T), and an object whose runtime type is exactly T is
            // passed through. Any IList goes through TransformList<T>, and anything else goes
            // through Transform<T>.
            object d = domainData != null ?
                    domainData.GetType() != typeof(T) ?
                      domainData is IList ?
                        TransformHelper.TransformList<T>((IList)domainData)
                      : (object)TransformHelper.Transform<T>(domainData)
                    : domainData 
                :(object)default(T);
            throw new DomainLayerException(GetUserMessage(),d);
        }

        public void ThrowErrorsIfExists()
        {
            // All stored errors, one per line, become the message of a plain Exception.
            if (HasErrors)
                throw new Exception(GetErrors());
        }

        public string GetErrors()
        {
            // Returns null rather than an empty string when nothing was recorded.
            if (!HasErrors)
                return null;
            return _errors.ToString();
        }

        public string GetUserMessage()
        {
            if (!HasUserMessage)
                return null;
            return _userMessage.ToString();
        }

        public void CleanUserMessage()
        {
            // Clears the instance's messages too, but leaves recorded errors untouched.
            _userMessage = null;
            Instance?.CleanUserMessage();
        }

        public void Dispose()
        {
            // Releases the COM object only when this context created it, so an instance supplied
            // from outside remains usable by its owner; a plain object (the stand-in's) has nothing
            // to release.
            if (HasCreatedInstance && Marshal.IsComObject((object)DynamicInstance))
                Marshal.ReleaseComObject(DynamicInstance);
            // The exception list is not reset here.
            _errors = null;
            _userMessage = null;
        }
        public T Execute<T>(Func<dynamic, FenixContext, string> action, bool limparLogErro = true, bool jogarExcecao = true)
        {
           // Forwards to the fuller overload with null as its second argument.
           return Execute<T>(action, null, limparLogErro, jogarExcecao);
        }
    }
}
