/*
 * Wraps each intercepted call in a registered context built from the caller's credential. The
 * credential comes from a WCF message header, else from the web session, else from configured
 * defaults. The aspect then runs the target, logs how long it took and lets the context raise any
 * domain exceptions tied to the result. Failures are rethrown unchanged, turned into faults under
 * WCF, or wrapped as service-layer exceptions, and the context is always removed.
 */
using System;
using System.Linq;
using System.ServiceModel;
using AopAlliance.Intercept;
using GalraRo.Core;
using GalraRo.Core.Contexts;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Logging;
using GalraRo.Core.Security.Credentials;
using GalraRo.Core.Services.Exceptions;
using ObjectBase = GalraRo.Core.ObjectBase;

namespace GalraRo.Spring.Aop.Contexts
{
    public class ContextAspect : ObjectBase, IMethodInterceptor
    {
        public object Invoke(IMethodInvocation invocation)
        {

            // Captured before the try so every catch block can choose between a fault and a plain
            // rethrow.
            bool isWCF = OperationContext.Current != null;

            try
            {
                UserCredential credential = null;
                // The Any check keeps GetHeader from being called when no header named
                // UserCredential exists; the header is read under namespace "ns".
                if (OperationContext.Current != null && OperationContext.Current.IncomingMessageHeaders.Count > 0 && OperationContext.Current.IncomingMessageHeaders.Any(h => h.Name == "UserCredential"))
                    credential = OperationContext.Current.IncomingMessageHeaders.GetHeader<UserCredential>("UserCredential", "ns");
                // Used only when no header credential was found; a session value that is not a
                // UserCredential yields null through the as cast.
                if (credential == null && System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session != null && System.Web.HttpContext.Current.Session["User"] != null) credential = System.Web.HttpContext.Current.Session["User"] as UserCredential;
                
                if (credential == null)
                {
                    // Last fallback: configured login, password and station data.
                    credential = new UserCredential{Login = FenixConfig.Usuario, Password = FenixConfig.Senha};
                    credential.AddData("Estacao", FenixConfig.Estacao);
                }

                var context = Context.Add(credential);
                // Marks the context as a job run when the current stack trace contains the text
                // Quartz.
                context.IsInJobContext = System.Environment.StackTrace.Contains("Quartz");
                
                DateTime initTime = DateTime.Now;
                object result = invocation.Proceed();
                TimeSpan responseTime = DateTime.Now.Subtract(initTime);

                LogHelper.LogExecutionTime(string.Format("{0}.{1}",invocation.TargetType.Name, invocation.Method.Name), responseTime);
                // Runs after timing is logged, so elapsed time is recorded even when this throws.
                context.ThrowDomainExceptionsIfExists(result);
                
                return result;
            }
            catch (FaultException)
            {
                throw;
            }
            catch (DomainLayerException dmle)
            {
                if (isWCF) throw new FaultException<GenericFaultException>(new GenericFaultException { Message = dmle.Message, Type = dmle.GetType().Name });
                throw;
            }
            catch (SessionExpiredException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (isWCF) throw new FaultException<GenericFaultException>(new GenericFaultException { Message = ex.Message, Type = ex.GetType().Name });
                throw new ServiceLayerException(ex.Message, ex);
            }
            finally 
            {
                // Runs on success and on every failure path, so the registered context never
                // outlives this call.
                Context.RemoveCurrent();
            }
        }
    }
}
