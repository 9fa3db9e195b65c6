/*
 * Round-trip helpers for three formats: BinaryFormatter byte arrays, JSON read through
 * Newtonsoft.Json, and XML files through DataContractSerializer. Each method creates its
 * serializer per call and disposes any stream it opens.
 */
namespace GalraRo.Core.Serialization
{
    using Newtonsoft.Json;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    public class SerializationHelper
    {
        #region Binary methods

        public static T Deserialize<T>(byte[] value)
        {
            // The cast throws InvalidCastException when the stored object is not a T.
            return (T)Deserialize(value);
        }

        public static object Deserialize(byte[] value)
        {
            using (MemoryStream ms = new MemoryStream(value))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                return formatter.Deserialize(ms);
            }
        }

        public static byte[] Serialize(object value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, value);
                // ToArray returns only the written bytes, not the stream's whole internal buffer.
                return ms.ToArray();
            }
        }

        #endregion

        #region JSON methods

        public static T DeserializeFromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        #endregion

        #region XML methods

        public static T DeserializeFromXmlFile<T>(string filename)
        {
            T result = default(T);

            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            // FileMode.Open throws FileNotFoundException when the file does not exist.
            using (FileStream fileStream = File.Open(filename, FileMode.Open))
            {
                object serializedObject = serializer.ReadObject(fileStream);
                // A null read leaves result at default(T) instead of casting.
                if (serializedObject != null)
                    result = (T)serializedObject;
            }

            return result;
        }

        public static void SerializeToXmlFile<T>(T instance, string filename)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            // FileMode.Create truncates an existing file before writing.
            using (FileStream fileStream = File.Open(filename, FileMode.Create))
            {
                serializer.WriteObject(fileStream, instance);
            }
        }

        #endregion
    }
}
