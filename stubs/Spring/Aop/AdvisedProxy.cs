// A small working replacement of Spring.NET's advised proxies, written for GalraRo: every proxy
// the container makes derives from AdvisedProxy, so GalraRo.Spring ObjectFactory.GetTarget can unwrap it.
using Spring.Aop.Framework.DynamicProxy;

namespace Spring.Aop
{
    /// <summary>
    /// Entrega o objeto real que está por trás de um proxy.
    /// </summary>
    public interface ITargetSource
    {
        object GetTarget();
    }
}

namespace Spring.Aop.Framework
{
    /// <summary>
    /// Um objeto interceptado pelo container.
    /// </summary>
    public interface IAdvised
    {
        ITargetSource TargetSource { get; }
    }
}

namespace Spring.Aop.Framework.DynamicProxy
{
    /// <summary>
    /// Classe base dos proxies gerados pelo container (Castle DynamicProxy, BaseTypeForInterfaceProxy).
    /// </summary>
    public class AdvisedProxy : Spring.Aop.Framework.IAdvised, Spring.Aop.ITargetSource
    {
        internal object Alvo;

        public Spring.Aop.ITargetSource TargetSource
        {
            get { return this; }
        }

        object Spring.Aop.ITargetSource.GetTarget()
        {
            return Alvo;
        }
    }
}
