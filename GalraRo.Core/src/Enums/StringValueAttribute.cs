/*
 * Attribute for enum fields that pairs a short Value code with a readable Description, both
 * settable after construction; EnumHelper reads it through reflection.
 */
using System;
using System.ComponentModel;

namespace GalraRo.Core.Enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StringValueAttribute : Attribute
    {

        public StringValueAttribute()
        {

        }
        public StringValueAttribute(string value)
        {
            Value = value;

        }
        public StringValueAttribute(string value, string description)
        {
            Value = value;
            Description = description;
        }

        public string Description { get; set; }
        public string Value { get; set; }
        
        /// <summary>
        /// Looks up the field by the item's name and returns the first attribute's Description, or
        /// an empty string when none is present, unlike EnumHelper.GetItemDescription, which
        /// returns null.
        /// </summary>
        public static string GetDescription(Type enumType, object item)
        {
            var description = string.Empty;

            var attributes = enumType.GetField(item.ToString()).GetCustomAttributes(
                typeof(StringValueAttribute), false) as StringValueAttribute[];

            if (attributes.Length > 0)
                description = attributes[0].Description;

            return description;
        }

    }
}
