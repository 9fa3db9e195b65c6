/*
 * Writes an object as a flat XML document: the type's CustomSerializationAttribute names the root
 * element, and each property carrying the attribute becomes one child element with its formatted
 * value. Values are formatted under a chosen culture, pt-BR unless given, set on the current
 * thread and restored in finally. Afterwards the stream is rewound to position 0 so the caller can
 * read it straight away.
 */
namespace GalraRo.Core.Serialization
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Xml;

    public class CustomSerializationHelper
    {
        public static void Serialize<T>(T entity, Stream output)
        {
            Serialize<T>(entity, output, CultureInfo.GetCultureInfo("pt-BR"));
        }

        public static void Serialize<T>(T entity, Stream output, CultureInfo cultureInfo)
        {
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            try
            {

            Type type = typeof(T);
            object[] attr = type.GetCustomAttributes(typeof(CustomSerializationAttribute), true);
            // Types without the attribute produce no output and leave the stream untouched.
            if (attr.Length == 0)
                return;

            CustomSerializationAttribute serializationAttribute = (CustomSerializationAttribute)attr[0];
            XmlWriter writer = XmlWriter.Create(output);

            writer.WriteStartDocument();
            writer.WriteStartElement(serializationAttribute.TagName);
            
            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                attr = propertyInfo.GetCustomAttributes(typeof(CustomSerializationAttribute), true);

                if (attr.Length == 0)
                    continue;

                serializationAttribute = (CustomSerializationAttribute)attr[0];

                //Get the value
                object val = propertyInfo.GetValue(entity, null);
                string valAsString = "";
                string stringFormat = String.IsNullOrEmpty(serializationAttribute.StringFormat) ? "" : serializationAttribute.StringFormat;
                if(val != null)
                    valAsString = val.GetType().GetInterface("IFormattable") != null ? ((IFormattable)val).ToString(stringFormat, null) : val.ToString();

                WriteElement(writer, serializationAttribute, valAsString);
            }

            //Write root closing tag
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flush pushes buffered XML into output; the rewind that follows needs a seekable
            // stream.
            writer.Flush();

            //Set position to 0 for output
            output.Position = 0;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previousCulture;
            }
        }

        private static void WriteElement(XmlWriter writer, CustomSerializationAttribute attr, string valor)
        {
            writer.WriteStartElement(attr.TagName);
            if (!String.IsNullOrEmpty(attr.AttributeName))
                writer.WriteAttributeString(attr.AttributeName, attr.AttributeValue);

            writer.WriteString(valor);
            writer.WriteEndElement();
        }
    }
}
