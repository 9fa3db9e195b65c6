/*
 * Marks a type or property for CustomSerializationHelper: TagName names the XML element,
 * AttributeName and AttributeValue optionally add one attribute to it, and StringFormat is the
 * format passed to IFormattable property values. The shorter constructors leave the later
 * properties null.
 */
namespace GalraRo.Core.Serialization
{
    using System;

    public class CustomSerializationAttribute : Attribute
    {
        public CustomSerializationAttribute(string tagName)
        {
            TagName = tagName;
        }

        public CustomSerializationAttribute(string tagName, string attributeName, string attributeValue)
        {
            TagName = tagName;
            AttributeName = attributeName;
            AttributeValue = attributeValue;
        }

        public CustomSerializationAttribute(string tagName, string attributeName, string attributeValue, string stringFormat)
        {
            TagName = tagName;
            AttributeName = attributeName;
            AttributeValue = attributeValue;
            StringFormat = stringFormat;
        }

        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }
        public string StringFormat { get; set; }
        public string TagName { get; set; }
    }
}
