/*
 * Reflection helpers that read custom attributes from a single type or member, or that find every
 * public non-generic type in an assembly carrying a given attribute. The single-result methods
 * return only the first attribute found and fall back to default (null) when there is none. The
 * assembly lookup either takes a loaded assembly or loads one by name and then hands it to the
 * overload that takes an Assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core
{
    /// <summary>
    /// Helper for retrieving attribute from a member or a type.
    /// </summary>
    public static class AttributeHelper
    {
        /// <summary>
        /// Gets the first attribute from the type or null.
        /// </summary>
        /// <typeparam name="T">The type to be inspected.</typeparam>
        /// <returns>Returns the attribute or null.</returns>
        public static T GetAttribute<T>(Type type) where T : Attribute
        {
            // Stays default (null) unless at least one matching attribute is found below.
            var result = default(T);

            // The direct cast throws rather than yielding null if the returned array cannot be
            // treated as T[].
            var attributes = (T[])Attribute.GetCustomAttributes(type, typeof(T));

            // When several matching attributes are applied, only the first one in the returned
            // array is used.
            if (attributes != null && attributes.Length > 0)
            {
                result = attributes[0];
            }

            return result;
        }

        /// <summary>
        /// Gets the first attribute from the member info or null.
        /// </summary>
        /// <typeparam name="T">The type of the attribute.</typeparam>
        /// <param name="memberInfo">The member info to be inspected.</param>
        /// <returns>Returns the attribute or null.</returns>
        public static T GetAttribute<T>(MemberInfo memberInfo)
        {
            // Unlike the Type overload, 'as' gives null instead of throwing when the array is not
            // a T[], and that null is turned into default(T) below.
            var attributes = Attribute.GetCustomAttributes(memberInfo, typeof(T)) as T[];

            // FirstOrDefault also gives default(T) when the member carries no matching attribute.
            return attributes == null ? default(T) : attributes.FirstOrDefault();
        }

        /// <summary>
        /// Gets all attributes from a member.
        /// </summary>
        /// <typeparam name="T">The type of the attribute.</typeparam>
        /// <param name="memberInfo">The member info to be inspected.</param>
        /// <returns>The attribute array.</returns>
        public static T[] GetAttributes<T>(MemberInfo memberInfo)
        {
            // Callers must handle null as well as an empty array, because the 'as' conversion
            // yields null when the result is not a T[].
            return Attribute.GetCustomAttributes(memberInfo, typeof(T)) as T[];
        }

        /// <summary>
        /// Gets a list of the specified type for the specified MemberInfo.
        /// </summary>
        /// <typeparam name="T">The type of the attribute.</typeparam>
        /// <param name="type">The type to inspect.</param>
        /// <param name="inherits">Should inherits from the ancestors?</param>
        /// <returns>Returns an attribute list of <see cref="T"/>.</returns>
        public static List<T> GetAttributes<T>(Type type, bool inherits)
        {
            // The inherits flag decides whether base types are searched; every element already
            // matches typeof(T), so the Cast does not change the set.
            return type.GetCustomAttributes(typeof(T), inherits).Cast<T>().ToList();
        }

        /// <summary>
        /// Obtém tipos de uma determinada DLL (assembly), que possuam um atributo especificado.
        /// </summary>
        /// <param name="assemblyName">Nome do assembly</param>
        /// <param name="attributeType">Tipo do atributo desejado</param>
        /// <returns>Tipos (classes e suas interfaces) que compões o assembly que correspondam ao atributo especificados.</returns>
        public static List<Type> GetAttributeTypes(String assemblyName, Type attributeType)
        {
            // Loads by display name and then delegates to the Assembly overload for the actual
            // filtering.
            Assembly assem = Assembly.Load(assemblyName);
            if (assem != null)
            {
                return AttributeHelper.GetAttributeTypes(assem, attributeType);
            }
            return null;
        }

        /// <summary>
        /// Obtém tipos de uma determinada DLL (assembly), que possuam um atributo especificado.
        /// </summary>
        /// <param name="assembly">DLL (assembly)</param>
        /// <param name="attributeType">Tipo do atributo desejado</param>
        /// <returns>Tipos (classes e suas interfaces) que compões o assembly que correspondam ao atributo especificados.</returns>
        public static List<Type> GetAttributeTypes(Assembly assembly, Type attributeType)
        {
            // Only exported (public) types are scanned, attributes are looked up with inheritance
            // on, and generic types (open or closed) are dropped even when they carry the
            // attribute.
            return
                (from type in assembly.GetExportedTypes()
                 where type.GetCustomAttributes(attributeType, true).Length > 0
                       && !type.IsGenericType
                 select type
                        ).ToList(); // Ignora genéricos

        }
    }
}
