/*
 * Type-level versions of the property attribute helpers, plus a field search that can also walk up
 * the base types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Extensions
{
    public static class TypeExtensions
    {
        public static TAttribute GetAttribute<TAttribute>(this Type type)
        {
            return (TAttribute)type
                .GetCustomAttributes(typeof(TAttribute), true)
                .FirstOrDefault();
        }

        public static IEnumerable<TAttribute> GetAttributes<TAttribute>(this Type type)
        {
            return type
                .GetCustomAttributes(typeof(TAttribute), true) as IEnumerable<TAttribute>;
        }

        public static FieldInfo[] GetFields(this Type type, BindingFlags bindingFlags, bool inheritance)
        {
            // This one-argument call binds to Type.GetFields. The base-type call below recurses
            // into this extension and continues up to object.
            List<FieldInfo> fieldList = type.GetFields(bindingFlags).ToList();

            // Fields that bindingFlags already return as inherited are added a second time by the
            // base-type pass.
            if (inheritance == true && type.BaseType != null)
                fieldList.AddRange(type.BaseType.GetFields(bindingFlags, inheritance));

            return fieldList.ToArray();
        }

        public static bool IsMarkedWith<TAttribute>(this Type type)
        {
            return type
                .GetCustomAttributes(typeof(TAttribute), true)
                .FirstOrDefault() != null;
        }

    }
}
