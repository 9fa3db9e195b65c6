/*
 * Extension methods on object, byte arrays and Type that move values between representations:
 * binary serialization to and from byte arrays, readable generic type names, collection detection,
 * filling null string properties with empty strings, and a set of primitive, nullable and generic
 * conversions. The conversions wrap Convert, Parse or TryParse, so their handling of null, empty
 * and malformed input differs from method to method. ToByteArray and FromByteArrayToObject form a
 * round trip: the bytes from one feed the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace GalraRo.Core
{
    /// <summary>
    /// Metodos extendidos de la clase object
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Convertir de un arreglo de bytes a objeto.
        /// </summary>
        /// <typeparam name="T">Tipo de datos que se desea convertir</typeparam>
        /// <param name="bytes">Arreglo de bytes del objeto a convertir</param>
        /// <returns>Instancia del objeto a convertir</returns>
        public static T FromByteArrayToObject<T>(this byte[] bytes)
        {
            using (var memStream = new MemoryStream(bytes))
            {
                var binForm = new BinaryFormatter();
                // Deserializes the whole stream with BinaryFormatter and casts the root object to
                // T, so a type mismatch raises InvalidCastException; null bytes make the
                // MemoryStream constructor throw.
                var obj = binForm.Deserialize(memStream);
                return (T)obj;
            }
        }

        /// <summary>
        /// Obtener el nombre de la clase incluyendo sus clases genericas.
        /// </summary>
        /// <param name="type">Clase.</param>
        /// <returns>Nombre de la clase.</returns>
        public static string GetName(this Type type)
        {
            if (!type.IsGenericType) return type.Name;

            var name = new StringBuilder();

            // Example: for Dictionary<string, List<int>> the name Dictionary`2 is cut at the
            // backtick to Dictionary, the arguments aggregate recursively into
            // <String,List<Int32>, and the closing bracket gives Dictionary<String,List<Int32>>.
            name.Append(type.Name.Substring(0, type.Name.LastIndexOf("`")));
            // The comma is skipped only while the accumulator still equals the opening bracket,
            // which puts a separator before every argument but the first.
            name.Append(type.GetGenericArguments().Aggregate("<", (aggregate, t) => aggregate + (aggregate == "<" ? string.Empty : ",") + t.GetName()));
            name.Append(">");

            return name.ToString();
        }

        /// <summary>
        /// Validar si el objecto es una lista de valores.
        /// </summary>
        /// <param name="instance">Objeto</param>
        /// <returns>Estado de la validación</returns>
        public static bool IsCollection(this object instance)
        {
            // Strings implement IEnumerable over their characters but are treated here as single
            // values; null fails both is tests and yields false.
            return !(instance is string) && instance is IEnumerable;
        }

        /// <summary>
        /// Asigna el valor por defecto a todas las propiedades que son del tipo String.
        /// </summary>
        /// <param name="instance">Instancia</param>
        public static void SetPropertiesDefaultValues(this object instance)
        {
            // Non-public instance properties are included, so private string properties are reset
            // as well.
            var properties = instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (!properties.Any()) return;

            foreach (var propertyInfo in properties)
            {
                var value = propertyInfo.GetValue(instance);

                // Only properties whose current value is null and whose declared type is exactly
                // string change; every other property keeps its value.
                if (value != null) continue;

                if (propertyInfo.PropertyType == typeof(string))
                    propertyInfo.SetValue(instance, string.Empty);
            }
        }

        /// <summary>
        /// Convertir a tipo Boolean
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Booleano</returns>
        public static bool ToBoolean(this object value)
        {
            // Convert.ToBoolean returns false for null and accepts the strings True or False
            // ignoring case; other text throws FormatException.
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Convertir a tipo byte
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato byte</returns>
        public static byte ToByte(this object value)
        {
            return Convert.ToByte(value);
        }

        /// <summary>
        /// Convertir objeto a un arreglo de bytes.
        /// </summary>
        /// <param name="instance">Instancia del objeto a convertir</param>
        /// <returns>arreglo de bytes del objeto</returns>
        public static byte[] ToByteArray(this object instance)
        {
            if (instance == null) return null;

            using (var memoryStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                // Serialize walks the full object graph; a type in it without the Serializable
                // mark raises SerializationException.
                binaryFormatter.Serialize(memoryStream, instance);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Convertir a tipo DateTime
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato DateTime</returns>
        public static DateTime ToDateTime(this object value)
        {
            return Convert.ToDateTime(value);
        }

        /// <summary>
        /// Convertir a tipo DateTime con formato
        /// </summary>
        /// <param name="value">Valor</param>
        /// <param name="provider">Proveedor de formato</param>
        /// <returns>Tipo de dato DateTime</returns>
        public static DateTime ToDateTime(this object value, IFormatProvider provider)
        {
            return Convert.ToDateTime(value, provider);
        }

        /// <summary>
        /// Convertir a tipo Double
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato Double</returns>
        public static double ToDouble(this object value)
        {
            if (value == null) return 0;

            // Parsing uses the current culture; a failed parse leaves result at 0, so text such as
            // abc converts to 0 instead of throwing.
            double.TryParse(value.ToString(), out double result);
            return result;
        }

        /// <summary>
        /// Convertir a tipo Float
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato Float</returns>
        public static float ToFloat(this object value)
        {
            return Convert.ToSingle(value);
        }

        /// <summary>
        /// Convertir un objeto a un tipo definido.
        /// </summary>
        /// <typeparam name="T">Tipo de datos a convertir.</typeparam>
        /// <param name="instance">Instancia.</param>
        /// <returns>Tipo de dato.</returns>
        public static T ToGeneric<T>(this object instance)
        {
            // Convert.ChangeType needs the value to implement IConvertible unless it is already a
            // T.
            return (T)Convert.ChangeType(instance, typeof(T));
        }

        /// <summary>
        /// Convertir a tipo Int32
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato Int32</returns>
        public static int ToInt32(this object value)
        {
            // Convert.ToInt32 rounds fractional values to the nearest even integer, so 2.5 becomes
            // 2 and 3.5 becomes 4; null becomes 0.
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Convertir a tipo Long
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato Int64</returns>
        public static long ToLong(this object value)
        {
            return Convert.ToInt64(value);
        }

        /// <summary>
        /// Convertir a tipo DateTime?
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato DateTime?</returns>
        public static DateTime? ToNullableDateTime(this object value)
        {
            // Null or empty text yields null; any other text, whitespace included, goes to
            // Convert.ToDateTime, which throws FormatException when it cannot parse it.
            return value != null && !string.IsNullOrEmpty(value.ToString()) ? (DateTime?)Convert.ToDateTime(value) : null;
        }

        /// <summary>
        /// Convertir a tipo Decimal?
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato Decimal?</returns>
        public static decimal? ToNullableDecimal(this string value)
        {
            // decimal.Parse uses the current culture and throws on text that is not a number; only
            // null or empty gives null.
            return value != null && !string.IsNullOrEmpty(value) ? (decimal?)decimal.Parse(value) : null;
        }

        /// <summary>
        /// Convertir a tipo Int32?
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato Int32?</returns>
        public static int? ToNullableInt32(this object value)
        {
            // Same null-or-empty rule as ToNullableDateTime, with the nearest-even rounding of
            // ToInt32 for fractional values.
            return value != null && !string.IsNullOrEmpty(value.ToString()) ? (int?)Convert.ToInt32(value) : null;
        }

        /// <summary>
        /// Convertir a tipo Short
        /// </summary>
        /// <param name="value">Valor</param>
        /// <returns>Tipo de dato Int16</returns>
        public static short ToShort(this object value)
        {
            return Convert.ToInt16(value);
        }

        /// <summary>
        /// Convierte un objeto a un DateTime.
        /// </summary>
        /// <param name="value">Valor.</param>
        /// <returns>Fecha en tipo de dato DateTime.</returns>
        public static DateTime? TryParseDateTime(this object value)
        {
            // Unlike ToNullableDateTime this does not throw on bad text: null or unparsable text
            // gives null.
            return value != null && DateTime.TryParse(value.ToString(), out DateTime result) ? result : default(DateTime?);
        }
    }
}
