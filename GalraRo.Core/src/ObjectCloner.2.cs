/*
 * Deep-copies an object by serializing it with BinaryFormatter into memory and reading it back
 * after rewinding the stream. Every object in the graph must be serializable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GalraRo.Core
{
    public static class ObjectCloner
    {
        public static T Clone<T>(this object source)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(ms, source);
                    ms.Seek(0, SeekOrigin.Begin);
                    return (T)formatter.Deserialize(ms);
                }
            }
            catch (Exception)
            {
                // Any failure, including a non-serializable member or a result that cannot be cast
                // to T, yields default(T) instead of an exception.
                return default(T);
            }
        }
    }
}
