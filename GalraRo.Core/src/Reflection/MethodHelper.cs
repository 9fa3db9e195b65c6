/*
 * Extension methods that call an instance method by name through reflection, whether it is public
 * or not.
 */
using System.Reflection;

namespace GalraRo.Core.Reflection
{
    public static class MethodHelper
    {
        public static object InvokeMethod(this object instance, string methodName)
        {
            return instance.InvokeMethod(methodName, null);
        }

        public static object InvokeMethod(this object instance, string methodName, params object[] parameters)
        {
            // Returns null both when no such method exists and when the method returns void. A
            // null instance fails at GetType.
            MethodInfo m = instance.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (m != null)
            {
                return m.Invoke(instance, parameters);
            }

            return null;
        }
    }
}
