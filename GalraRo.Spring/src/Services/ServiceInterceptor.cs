using Castle.DynamicProxy;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Services.Exceptions;
using System;
using System.ServiceModel;

namespace GalraRo.Spring.Services
{
    /// <summary>
    /// Maps service faults to application exceptions by the fault's Type text.
    /// </summary>
    public class ServiceInterceptor : IInterceptor
    {
        /// <summary>
        /// Processa falha nos serviços e trata da automatização da sessão invalida devido a inatividade do usuario.
        /// A sessão invalida é enviada ao usuario caso a tentativa de chamar um serviço esteja sem um usuario ativo.
        /// </summary>
        /// <param name="invocation"></param>
        public void Intercept(IInvocation invocation)
        {
            try
            {
                invocation.Proceed();
            }
            catch (FaultException<GenericFaultException> fex)
            {
                // The Detail.Type values are compared case-sensitively; any unknown value becomes
                // ServiceLayerException.
                switch (fex.Detail.Type)
                {
                    case "DomainLayerException":
                        throw new DomainLayerException(fex.Detail.Message);
                    case "NullFenixContextException":
                        throw new SessionExpiredException();
                    default:
                        throw new ServiceLayerException(fex.Detail.Message);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the fault branch also reach this handler; domain and
                // session errors pass through unchanged, and everything else, including
                // ServiceLayerException, is wrapped in GenericException.
                if (ex is DomainLayerException || ex is SessionExpiredException)
                    throw;

                throw new GenericException(ex.Message, ex);
            }
        }
    }
}
