/*
 * Produces a deep copy of an object by writing it to an in-memory stream with BinaryFormatter and
 * reading it back. Any failure, such as a non-serializable object graph or a result that is not a
 * T, is swallowed and reported as default(T).
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GalraRo.Core
{
    public static class ObjectCloner
    {
        /// <summary>
        /// Deep clone an instance using the binary formatter.
        /// </summary>
        /// <typeparam name="T">The type of instance to clone.</typeparam>
        /// <param name="source">The instance to clone.</param>
        /// <returns>Returns a new clone of the instance.</returns>
        public static T Clone<T>(this object source)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(memoryStream, source);
                    // The stream has to be rewound after writing, or Deserialize would start at
                    // the end and find no data.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    return (T)binaryFormatter.Deserialize(memoryStream);
                }
            }
            catch
            {
                // Callers cannot tell a failed clone from a null source; both give default(T),
                // which is null for reference types.
                return default(T);
            }
        }
    }

}
