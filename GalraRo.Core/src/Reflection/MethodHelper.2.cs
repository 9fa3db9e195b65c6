/*
 * Invokes an instance method by name through reflection and returns its result. It returns null
 * when no public or non-public instance method has that name.
 */
namespace GalraRo.Core.Reflection
{
    using System.Reflection;

    public static class MethodHelper
    {
        #region [ METHODS ]

        public static object InvokeMethod(this object instance, string methodName)
        {
            // The null binds as a null parameter array, which suits a method that takes no
            // arguments.
            return instance.InvokeMethod(methodName, null);
        }

        public static object InvokeMethod(this object instance, string methodName, params object[] parameters)
        {
            // Static methods are not found with these flags. An overloaded name makes GetMethod
            // throw an ambiguous-match exception.
            MethodInfo method = instance.GetType().GetMethod(methodName, 
                                                                BindingFlags.Public | 
                                                                BindingFlags.Instance | 
                                                                BindingFlags.NonPublic);
            return method != null ? method.Invoke(instance, parameters) : null;
        }

        #endregion [ METHODS ]
    }
}
