/*
 * Intercepts calls and, when running inside a job context, clears FenixSession after each call,
 * whether it returned or threw.
 */
using AopAlliance.Intercept;
using GalraRo.Core;
using GalraRo.Core.Contexts;
using GalraRo.Spring;
using System;

namespace GalraRo.Integracao.Fenix
{
    public class FenixContextAspect : ObjectBase, IMethodInterceptor
    {
        public object Invoke(IMethodInvocation invocation)
        {
            try
            {
                return invocation.Proceed();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after success and failure alike.
                if(Context.Current != null && Context.Current.IsInJobContext)
                    FenixSession.Clear();
            }
        }
    }
}
