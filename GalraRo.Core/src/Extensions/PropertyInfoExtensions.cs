/*
 * Attribute lookups on a property; each one asks GetCustomAttributes for the requested type with
 * inherit set to true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Extensions
{
    public static class PropertyInfoExtensions
    {
        /// <summary>
        /// Casts the first match, or null when the property has no such attribute.
        /// </summary>
        public static TAttribute GetAttribute<TAttribute>(this PropertyInfo propertyInfo)
        {
            return (TAttribute)propertyInfo
                .GetCustomAttributes(typeof(TAttribute), true)
                .FirstOrDefault();
        }

        public static IEnumerable<TAttribute> GetAttributes<TAttribute>(this PropertyInfo propertyInfo)
        {
            // The as cast yields null, rather than throwing, when the returned array is not an
            // IEnumerable<TAttribute>.
            return propertyInfo
                .GetCustomAttributes(typeof(TAttribute), true) as IEnumerable<TAttribute>;
        }

        public static bool IsMarkedWith<TAttribute>(this PropertyInfo propertyInfo)
        {
            return propertyInfo
                .GetCustomAttributes(typeof(TAttribute), true)
                .FirstOrDefault() != null;
        }

    }
}
