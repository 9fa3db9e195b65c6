/*
 * Gives Web API controllers a way to run an action and turn any exception into a plain object with
 * a message and a type name, so the exception never leaves the controller. GetResult runs the
 * delegate and sends every exception to HandleException. HandleException passes service faults
 * through, spells out domain-layer errors with their data and level, and logs only the remaining,
 * unexpected exceptions.
 */
using System;
using GalraRo.Core.Security.Credentials;
using System.ServiceModel;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Services.Exceptions;
using System.Web.Http;

namespace GalraRo.Web
{
    // This base class takes care of all the result
    public class ApiControllerBase : ApiController
    {
        /// <summary>
        /// Reads the credential stored under "User" in the current ASP.NET session. It is null when
        /// nothing is stored there or the value has another type.
        /// </summary>
        public UserCredential UsuarioLogado => System.Web.HttpContext.Current.Session["User"] as UserCredential;

        protected object GetResult(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                // The error object comes back as the action's value, just like a success result,
                // so callers must inspect its fields to tell the two apart.
                return HandleException(ex);
            }
        }

        protected object HandleException(Exception ex)
        {
            if (ex is FaultException<GenericFaultException>)
            {
                var inner = (FaultException<GenericFaultException>)ex;
                // Fault details from the service layer already carry a message and a type, so they
                // are passed on as they are, without logging.
                return new { message = inner.Detail.Message, innerException = inner.Detail.Type };
            }
            if (ex is DomainLayerException)
            {
                // Its ok it wasn't died inside the service layer and went all the way to the frontend                
                var bllex = (DomainLayerException)ex;
                // Line breaks become <br>, e.g. "a\r\nb" becomes "a<br>b". Replacing "\r\n" before
                // a lone "\r" keeps a CRLF pair from leaving a stray "\n" behind.
                return new
                {
                    message = bllex.Message.Replace("\r\n", "<br>").Replace("\r", "<br>"),
                    innerException = "DomainLayerException",
                    exceptionType = bllex.GetType().Name,
                    domainData = bllex.DomainData,
                    level = bllex.Level.ToString(),
                    warnMessage = bllex.WarnMessage,
                    errorMessage = bllex.ErrorMessage
                };
            }

            // Much worse
            var logger = Common.Logging.LogManager.GetLogger<ControllerBase>();
            // Only exceptions that are neither service faults nor domain errors reach the log.
            logger.Error(ex);

            return new
            {
                message = ex.Message.Replace("\r\n", "<br>").Replace("\r", "<br>"),
                innerException = ex.GetType().Name
            };
        }
    }
}
