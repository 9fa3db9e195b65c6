/*
 * Looks up custom attributes through reflection. ObjectMapAttribute carries a single Name and can
 * fetch the first such attribute declared on a type. AttributeHelper offers generic lookups of one
 * or all attributes of a given kind on a type or member, and scans an assembly's public types for
 * those carrying an attribute. Every method is stateless and calls the framework's attribute APIs
 * directly, so results always reflect the metadata at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core
{
    /// <summary>
    /// Several instances may be applied to one target, yet GetObjectMapAttribute returns only the
    /// first element that reflection yields.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ObjectMapAttribute : Attribute
    {
        #region Properties

        public string Name { get; set; }

        #endregion Properties

        #region Public Constructors

        public ObjectMapAttribute(string name)
        {
            Name = name;
        }

        #endregion Public Constructors

        #region Public Static Methods

        /// <summary>
        /// Calls the Attribute.GetCustomAttributes overload that also searches ancestors, so a map
        /// declared on a base class is found for derived types; returns null when none is present.
        /// </summary>
        public static ObjectMapAttribute GetObjectMapAttribute(Type type)
        {
            var result = (ObjectMapAttribute)null;
            // The returned array's runtime element type is the requested attribute type, which is
            // why this cast succeeds; with no match the array is empty and result stays null.
            var resultCustomAttributes = (ObjectMapAttribute[])Attribute.GetCustomAttributes(type, typeof(ObjectMapAttribute));

            if (resultCustomAttributes != null && resultCustomAttributes.Length > 0)
                result = resultCustomAttributes[0];

            return result;
        }

        #endregion Public Static Methods
    }

    public static class AttributeHelper
    {
        /// <summary>
        /// Obtener un atributo de tipo definido que pertenece a una clase.
        /// </summary>
        /// <typeparam name="T">Tipo de atributo.</typeparam>
        /// <param name="type">Tipo de datos de la clase.</param>
        /// <returns>Atributo.</returns>
        public static T GetAttribute<T>(Type type) where T : Attribute
        {
            var value = (T)null;
            // Same lookup as GetObjectMapAttribute generalized to any attribute type: inherited
            // attributes count, and the first match or null is returned.
            var valueAttributes = (T[])Attribute.GetCustomAttributes(type, typeof(T));

            if (valueAttributes != null && valueAttributes.Length > 0)
                value = valueAttributes[0];

            return value;
        }

        /// <summary>
        /// Obtener un atributo de tipo definido que pertenece a una clase.
        /// </summary>
        /// <typeparam name="T">Tipo de atributo.</typeparam>
        /// <param name="memberInfo">Miembro de la clase.</param>
        /// <returns>Atributo.</returns>
        public static T GetAttribute<T>(MemberInfo memberInfo)
        {
            // T has no Attribute constraint here; a non-attribute T makes GetCustomAttributes
            // throw ArgumentException, and FirstOrDefault yields default(T) when nothing matches.
            var attributes = Attribute.GetCustomAttributes(memberInfo, typeof(T)) as T[];
            return attributes == null ? default(T) : attributes.FirstOrDefault();
        }

        /// <summary>
        /// Obtener una lista de atributos de tipo definido que pertenecen a una clase.
        /// </summary>
        /// <typeparam name="T">Tipo de atributo.</typeparam>
        /// <param name="memberInfo">Miembro de la clase.</param>
        /// <returns>Arreglo de atributos.</returns>
        public static T[] GetAttributes<T>(MemberInfo memberInfo)
        {
            return Attribute.GetCustomAttributes(memberInfo, typeof(T)) as T[];
        }

        /// <summary>
        /// Obtener una lista de atributos de tipo definido que pertenecen a una clase.
        /// </summary>
        /// <typeparam name="T">Tipo de atributo.</typeparam>
        /// <param name="type">Clase.</param>
        /// <param name="inherits">Incluir sus heredados.</param>
        /// <returns>Lista de atributos.</returns>
        public static List<T> GetAttributes<T>(Type type, bool inherits)
        {
            // Unlike the MemberInfo overloads, the caller decides whether base classes are
            // searched; each returned object is cast to T into a new list.
            return type.GetCustomAttributes(typeof(T), inherits).Cast<T>().ToList();
        }

        /// <summary>
        /// Obtener una lista de las clases que contienen un atributo definido.
        /// </summary>
        /// <param name="assemblyName">Nombre del ensamblado.</param>
        /// <param name="attributeType">Tipo de atributo.</param>
        /// <returns>Lista de Clases.</returns>
        public static List<Type> GetAttributeTypes(string assemblyName, Type attributeType)
        {
            // Assembly.Load resolves the name through the runtime's normal probing and raises an
            // exception for a name it cannot load.
            var assembly = Assembly.Load(assemblyName);
            return assembly == null ? null : GetAttributeTypes(assembly, attributeType);
        }

        /// <summary>
        /// Obtener una lista de las clases que contienen un atributo definido.
        /// </summary>
        /// <param name="assembly">Ensamblado.</param>
        /// <param name="attributeType">Tipo de atributo.</param>
        /// <returns>Lista de Clases.</returns>
        public static List<Type> GetAttributeTypes(Assembly assembly, Type attributeType)
        {
            var types = assembly.GetExportedTypes();
            // Only public types visible outside the assembly are examined; inherit true lets an
            // attribute on a base class qualify a derived type, and generic types are then
            // dropped.
            return types.Where(type => type.GetCustomAttributes(attributeType, true).Length > 0).Where(type => !type.IsGenericType).ToList();
        }
    }
}
