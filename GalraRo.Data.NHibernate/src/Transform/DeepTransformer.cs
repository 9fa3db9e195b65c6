/*
 * Each row gets a fresh instance of the target type, and each alias is resolved one segment at a
 * time through Propriedade. Intermediate objects that are missing are created along the way, and
 * Converter adapts the column value to the final property's type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using NHibernate.Transform;

namespace GalraRo.Data.NHibernate.Transform
{
    /// <summary>
    /// Turns each result row into an object of the given type, filling nested properties from
    /// dotted aliases such as "Fornecedor.Codigo". Null values leave the property (and the nested
    /// object) untouched.
    /// </summary>
    [Serializable]
    public class DeepTransformer : IResultTransformer
    {
        private readonly Type _tipo;

        public DeepTransformer(Type tipo)
        {
            _tipo = tipo;
        }

        public object TransformTuple(object[] tuple, string[] aliases)
        {
            // The true flag allows a non-public parameterless constructor; the type must have one.
            var resultado = Activator.CreateInstance(_tipo, true);

            for (int i = 0; i < aliases.Length; i++)
            {
                // A null alias, such as an unaliased projection, or a null value skips the column.
                // Nested objects therefore only exist when some value under them was set.
                if (aliases[i] == null || tuple[i] == null)
                    continue;

                var caminho = aliases[i].Split('.');
                var alvo = resultado;

                // Walks every segment but the last: for "Fornecedor.Codigo" it gets or creates
                // Fornecedor, then the step after the loop sets Codigo on it.
                for (int j = 0; j < caminho.Length - 1; j++)
                {
                    var propriedade = Propriedade(alvo.GetType(), caminho[j]);
                    var filho = propriedade.GetValue(alvo, null);

                    if (filho == null)
                    {
                        filho = Activator.CreateInstance(propriedade.PropertyType, true);
                        propriedade.SetValue(alvo, filho, null);
                    }

                    alvo = filho;
                }

                var final = Propriedade(alvo.GetType(), caminho[caminho.Length - 1]);
                final.SetValue(alvo, Converter(tuple[i], final.PropertyType), null);
            }

            return resultado;
        }

        public IList TransformList(IList collection)
        {
            return collection;
        }

        /// <summary>
        /// Case-insensitive and includes non-public instance properties, so the alias
        /// fornecedor.codigo still finds Fornecedor.Codigo; a missing name throws
        /// ArgumentException.
        /// </summary>
        private static PropertyInfo Propriedade(Type tipo, string nome)
        {
            return tipo.GetProperty(nome, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase)
                ?? throw new ArgumentException($"A propriedade {nome} não existe em {tipo.FullName}.");
        }

        /// <summary>
        /// A value already of the target type is kept; otherwise Nullable is unwrapped, so a
        /// decimal 12 bound for an int? property goes through Convert.ChangeType to the int 12.
        /// Enum targets take names from strings through the type converter and numbers through
        /// Enum.ToObject.
        /// </summary>
        private static object Converter(object valor, Type destino)
        {
            if (destino.IsInstanceOfType(valor))
                return valor;

            var tipo = Nullable.GetUnderlyingType(destino) ?? destino;

            if (tipo.IsEnum)
                return valor is string ? TypeDescriptor.GetConverter(tipo).ConvertFrom(valor) : Enum.ToObject(tipo, valor);

            return Convert.ChangeType(valor, tipo);
        }
    }
}
