/*
 * Creates objects from types or type-name strings with Activator and answers type questions about
 * instances: interface implementation, assignability and instance checks. The GetInstance
 * overloads funnel into the one taking constructor arguments, and GetInstanceFromTypeName resolves
 * a name to a Type before doing the same. Interface checks compare full names, not Type identity.
 */
using System;
using System.Linq;

namespace GalraRo.Core.Reflection
{
    public static class TypeHelper
    {
        public static Type GetGenericType(this object instance)
        {
            // Throws InvalidOperationException when the instance's type is not generic.
            return instance.GetType().GetGenericTypeDefinition();
        }

        public static T GetInstance<T>()
        {
            return GetInstance<T>(typeof(T));
        }
        /// <summary>
        /// A null result gives default(T); an object not convertible to T throws
        /// InvalidCastException.
        /// </summary>
        public static T GetInstance<T>(Type type)
        {
            T result = default(T);
            object obj = GetInstance(type);
            if (obj != null)
            {
                result = (T)obj;
            }

            return result;
        }
        public static object GetInstance(this Type type, params object[] ctorParams)
        {
            // A null or empty ctorParams calls the parameterless constructor; no matching
            // constructor throws MissingMethodException.
            return Activator.CreateInstance(type, ctorParams);
        }
        public static object GetInstance(this Type type)
        {
            return GetInstance(type, null);
        }

        /// <summary>
        /// Returns default(T) when the type is not found or does not implement the interface by
        /// full name; Assembly.Load throws rather than returning null for an unknown assembly.
        /// </summary>
        public static T GetInstance<T>(string assemblyName, string typeName, Type interfaceType)
        {
            T result = default(T);
            System.Reflection.Assembly target = System.Reflection.Assembly.Load(assemblyName);
            if (target != null)
            {
                Type type = target.GetType(typeName);
                if (type != null && type.GetInterface(interfaceType.FullName) != null)
                {
                    result = (T)TypeHelper.GetInstance(type);
                }
            }

            return result;
        }

        public static object GetInstanceFromTypeName(string typeName)
        {
            return GetInstanceFromTypeName(typeName, null);
        }

        public static T GetInstanceFromTypeName<T>(string typeName)
        {
            return (T)GetInstanceFromTypeName(typeName);
        }

        public static object GetInstanceFromTypeName(string typeName, params object[] ctorParams)
        {
            // Only a name with exactly one comma, such as "Ns.Foo, MyLib", is split into type and
            // assembly; an assembly-qualified name with version and culture has more parts and
            // goes whole to Type.GetType.
            string[] parts = typeName.Split(',');
            Type type = null;
            if (parts.Length == 2)
            {
                System.Reflection.Assembly assembly = AssemblyHelper.GetAssemblyByName(parts[1].Trim());
                if (assembly == null)
                {
                    return null;
                }

                type = assembly.GetType(parts[0].Trim());
            }

            if (type == null)
            {
                // Type.GetType with a bare name finds only types in the calling assembly or the
                // core library.
                type = Type.GetType(typeName);
            }

            return type == null ? null : type.GetInstance(ctorParams);
        }

        public static bool Implements(this object instance, Type interfaceType)
        {
            var interfaces = instance.GetType().GetInterfaces();
            // Matching by full name lets an interface loaded from another copy of the same
            // assembly still count.
            return interfaces.Where(i => i.FullName == interfaceType.FullName).Count() > 0;
        }

        public static bool IsExtends(this object instance, Type requiredType)
        {
            return IsExtends(instance.GetType(), requiredType);
        }

        public static bool IsExtends(this Type type, Type requiredType)
        {
            // For a generic type only its type arguments are tested, recursively, so
            // List<List<Foo>> extends Foo but not List.
            if (type.IsGenericType)
            {
                var arguments = type.GetGenericArguments();
                if (arguments.Count() == 0)
                {
                    return false;
                }

                foreach (var item in arguments)
                {
                    if (requiredType.IsAssignableFrom(item))
                    {
                        return true;
                    }
                    else if (IsExtends(item, requiredType))
                    {
                        return true;
                    }
                }
            }
            else
            {
                return requiredType.IsAssignableFrom(type);
            }

            return false;
        }

        public static bool IsInstanceOf(this object instance, Type requiredType)
        {
            // A null instance gives false.
            return requiredType.IsInstanceOfType(instance);
        }
    }
}
