// A small working replacement of the AopAlliance interception interfaces (as Spring.NET ships them),
// written for GalraRo: what GalraRo.Spring.Aop.Contexts ContextAspect and GalraRo.Integracao.Fenix FenixContextAspect implement and call.
using System;
using System.Reflection;

namespace AopAlliance.Intercept
{
    /// <summary>
    /// Um interceptador configurado pelo nome no atributo interceptors de um objeto (ver README).
    /// </summary>
    public interface IMethodInterceptor
    {
        object Invoke(IMethodInvocation invocation);
    }

    /// <summary>
    /// Uma chamada interceptada: Proceed segue para o próximo interceptador ou, no fim, para o alvo.
    /// </summary>
    public interface IMethodInvocation
    {
        object Proceed();

        MethodInfo Method { get; }

        Type TargetType { get; }
    }
}
