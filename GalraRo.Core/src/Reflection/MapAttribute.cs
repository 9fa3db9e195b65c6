/*
 * Marks a property, field or interface with mapping settings, and several can be stacked on one
 * member. The settings are a source property name, a default value, type names, and an optional
 * transformation given as a type plus a method name.
 */
using System;
using System.Reflection;

namespace GalraRo.Core.Reflection
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class MapAttribute : Attribute
    {
        public MapAttribute()
        { }
        public MapAttribute(string property)
        {
            PropertyName = property;
        }

        public object DefaultValue { get; set; }
        public string OriginTypeName { get; set; }

        public string PropertyName { get; set; }

        /// <summary>
        /// Método utilizado para realizar a transformação da propriedade de origem quando essa é executada
        /// </summary>
        public MethodInfo TransformAction
        {
            get
            {
                // Both TransformType and TransformMethod must be set; otherwise no transformation
                // is resolved.
                if (TransformType == null || TransformMethod == null)
                {
                    return null;
                }

                // Looks up an instance method of that name, public or not. If the name is
                // overloaded, GetMethod throws AmbiguousMatchException.
                return TransformType.GetMethod(TransformMethod, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            }
        }

        /// <summary>
        /// Nome do método que realiza a transformação da propriedade de origem
        /// </summary>
        public string TransformMethod { get; set; }

        /// <summary>
        /// Tipo do objeto que executa a transformação da propriedade de origem
        /// </summary>
        public Type TransformType { get; set; }

        /// <summary>
        /// Tipo da propriedade de origem 
        /// </summary>
        public string Type { get; set; }
    }
}
