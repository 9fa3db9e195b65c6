using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace GalraRo.Core
{
    /// <summary>
    /// Extension methods to bring common scenarios to instances.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Converts an array of bytes to an object.
        /// </summary>
        /// <typeparam name="T">The typed object that will be returned.</typeparam>
        /// <param name="bytes">An array of bytes to convert, it represents the object.</param>
        /// <returns>Returns an object of type <see cref="T"/>.</returns>
        public static T FromByteArrayToObject<T>(this byte[] bytes)
        {
            // The bytes must come from a BinaryFormatter stream such as the output of ToByteArray,
            // and the result must be castable to T.
            using (var memStream = new MemoryStream(bytes))
            {
                var binForm = new BinaryFormatter();
                var item = (T)binForm.Deserialize(memStream);
                return item;
            }
        }

        /// <summary>
        /// Obtém o nome de um tipo, incluindo o(s) tipo(s) do(s) argumento(s) que genericamente o tipo pode receber. 
        /// </summary>
        /// <remarks>
        /// Não suportado para tipos "nested" (flag "+" do reflection) e nested generic types.
        /// </remarks>
        /// <param name="type">Tipo sobre o qual deseja-se extrair o nome.</param>
        /// <returns>Nome do tipo fornecido como parâmetro, incluindo seus argumentos genéricos.</returns> 
        public static string GetName(this Type type)
        {
            // Non-generic types return their plain Name, which also ends the recursion on generic
            // arguments.
            if (!type.IsGenericType)
                return type.Name;

            // Segue a recursividade invocando GetName para cada type argument do tipo atual (recebido
            // como parâmetro).
            // Ex Func<T,TResult>: InnerMethod - [Func] [T] [TResult]

            var tName = new StringBuilder();
            // Drops the arity suffix that reflection adds to generic names, so "Dictionary`2"
            // becomes "Dictionary".
            tName.Append(type.Name.Substring(0, type.Name.LastIndexOf("`")));
            // The seed "<" marks the first argument, which gets no leading comma;
            // Dictionary<string, List<int>> yields "Dictionary<String,List<Int32>>" through the
            // recursive call on List<int>.
            tName.Append(type.GetGenericArguments().Aggregate("<", (aggregate, t) => aggregate + (aggregate == "<" ? string.Empty : ",") + GetName(t)));
            tName.Append(">");

            return tName.ToString();
        }

        /// <summary>
        /// Verifica se a instância é uma coleção.
        /// </summary>
        /// <param name="instance">Instância</param>
        public static bool IsCollection(this object instance)
        {
            // Strings are IEnumerable of char but are excluded; a null instance gives false
            // because both 'is' tests fail.
            return !(instance is string) && instance is IEnumerable;
        }

        /// <summary>
        /// Inicializa propriedades do tipo string que estejam nulas com String.Empty
        /// </summary>
        /// <param name="instance">Instância</param>
        public static void SetPropertiesDefaultValues(this object instance)
        {
            // Reads public and non-public instance properties alike, so private string properties
            // are filled in too.
            var propertyInfos = instance.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (!propertyInfos.Any()) return;

            foreach (var propertyInfo in propertyInfos)
            {
                var value = propertyInfo.GetValue(instance);
                // Only string-typed properties that are currently null change; other types and
                // non-null strings stay as they are.
                if (value == null && propertyInfo.PropertyType == typeof(string))
                {
                    propertyInfo.SetValue(instance, string.Empty);
                }
            }
        }

        public static bool ToBoolean(this object value)
        {
            return Convert.ToBoolean(value);
        }

        public static byte ToByte(this object value)
        {
            return Convert.ToByte(value);
        }

        /// <summary>
        /// Serializes an instance to an array of bytes using the binary formatter.
        /// </summary>
        /// <param name="instance">The instance to serialize.</param>
        /// <returns>Returns the bytes of the instance, or null.</returns>
        public static byte[] ToByteArray(this object instance)
        {
            // A null instance gives null instead of an exception from the formatter.
            if (instance == null) return null;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, instance);
                // ToArray copies the written bytes before the stream is disposed.
                return memoryStream.ToArray();
            }
        }

        public static DateTime ToDateTime(this object value)
        {
            return Convert.ToDateTime(value);
        }

        public static DateTime ToDateTime(this object value, IFormatProvider provider)
        {
            return Convert.ToDateTime(value, provider);
        }

        public static double ToDouble(this object value)
        {
            // A null value and any text that fails to parse both give 0.
            if (value == null) return 0;

            // The parse result is not checked; a failed TryParse leaves doubleResult at 0. Parsing
            // uses the current culture's number format.
            Double.TryParse(value.ToString(), out var doubleResult);
            return doubleResult;
        }

        public static float ToFloat(this object value)
        {
            return Convert.ToSingle(value);
        }

        /// <summary>
        /// Converte um objeto para o seu tipo genérico
        /// </summary>
        /// <typeparam name="T">Tipo retornado</typeparam>
        /// <param name="instance">Objeto a ser convertido</param>
        /// <returns>Objeto tipo T</returns>
        public static T ToGeneric<T>(this object instance)
        {
            // ChangeType needs a value that can convert to T; a null instance with a value-type T
            // throws.
            return (T)System.Convert.ChangeType(instance, typeof(T));
        }

        public static int ToInt32(this object value)
        {
            return Convert.ToInt32(value);
        }

        public static long ToLong(this object value)
        {
            return Convert.ToInt64(value);
        }

        public static DateTime? ToNullableDateTime(this object value)
        {
            // Null or empty text gives null, but any other text that is not a valid date still
            // makes Convert.ToDateTime throw.
            return value != null && !String.IsNullOrEmpty(value.ToString()) ? Convert.ToDateTime(value) : (DateTime?)null;
        }

        public static decimal? ToNullableDecimal(this string value)
        {
            // An empty string gives null, but text that is not a number makes decimal.Parse throw.
            return value != null && !String.IsNullOrEmpty(value) ? decimal.Parse(value) : (decimal?)null;
        }

        public static int? ToNullableInt32(this object value)
        {
            // Null or empty text gives null; any other value that cannot convert throws.
            return value != null && !String.IsNullOrEmpty(value.ToString()) ? Convert.ToInt32(value) : (int?)null;
        }

        public static short ToShort(this object value)
        {
            return Convert.ToInt16(value);

        }
        public static DateTime? TryParseDateTime(this object value)
        {
            if (value == null) return null;

            // Unlike ToNullableDateTime, text that fails to parse gives null instead of throwing;
            // parsing uses the current culture.
            if (DateTime.TryParse(value.ToString(), out DateTime result))
            {
                return result;
            }

            return null;
        }

    }
}
