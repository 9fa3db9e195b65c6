/*
 * Reflection helpers that translate between enum members and the StringValueAttribute on their
 * fields. They give a member's code character, its Value code or its Description, or build tables
 * and list rows from all annotated members. Each method scans the enum's public fields and skips
 * fields that lack the attribute, or returns null for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Enums
{
    public static class EnumHelper
    {
        public static char GetCharValue(this System.Enum enumerator)
        {
            var fi = enumerator.GetType().GetField(enumerator.ToString());

            var attributes = fi.GetCustomAttributes(
                 typeof(StringValueAttribute), false) as StringValueAttribute[];

            // Takes the first character of the attribute Value and falls back to the member name:
            // Pending with [StringValue("X")] gives 'X', and without the attribute it gives 'P'.
            return attributes.Length > 0 ? attributes[0].Value.ToCharArray()[0] : enumerator.ToString()[0];
        }
        public static Dictionary<string, string> GetDataSource(this Type enumType)
        {
            var result = new Dictionary<string, string>();

            foreach (var field in enumType.GetFields())
            {
                var attr = AttributeHelper.GetAttribute<StringValueAttribute>(field);

                // Keyed by Value, so when codes are duplicated the first field wins and later ones
                // are dropped instead of throwing.
                if (attr != null && !result.ContainsKey(attr.Value))
                    result.Add(attr.Value, attr.Description);
            }

            return result;
        }

        /// <summary>
        /// Matches Value exactly and case-sensitively, and returns the boxed enum member or null
        /// when no field carries that code.
        /// </summary>
        public static object GetItemByValue(this Type enumeratorType, string value)
        {
            // Implementacion usando LINQ:
            return enumeratorType.GetFields()
             .Select(f => new { fieldInfo = f, attr = AttributeHelper.GetAttribute<StringValueAttribute>(f) })
               .Where(t => t.attr != null && t.attr.Value == value)
             .Select(t => t.fieldInfo)
             .Select(f => Enum.ToObject(f.FieldType, f.GetRawConstantValue()))
             .FirstOrDefault();
        }


        public static string GetItemDescription(this Type enumType, string enumItem)
        {
            var attr = AttributeHelper.GetAttribute<StringValueAttribute>(enumType.GetField(enumItem));

            return attr == null ? null : attr.Description;
            
        }

        public static string GetItemValue(object enumItem)
        {
            var type = enumItem.GetType();
            // Static member fields ignore the instance passed to GetValue and return their own
            // value, whose text is the member name, so the match below is by name; value__ holds
            // the raw number and is excluded.
            var value = enumItem.ToString();
            var enumItemFields = type.GetFields();

            if (!enumItemFields.Any())
                return null;

            // Obtenemos el atributo del campo seleccionado del enum:
            var attribute = enumItemFields
                .Where(f => f.Name != "value__")
                .Select(f => new { field = f, fieldValue = f.GetValue(enumItem) })
                .Where(t => t.fieldValue.ToString() == value)
                .Select(t => AttributeHelper.GetAttribute<StringValueAttribute>(t.field))
                .FirstOrDefault();

            return attribute == null ? null : attribute.Value;
        }

        public static IList GetList(this Type enumType, bool insertEmptyRow = false)
        {
            var result = new List<object>();

            var fields = enumType.GetFields();

            if (insertEmptyRow)
                result.Add(new KeyValuePair<string, string>(string.Empty, string.Empty));
            
            // Rows are Description-to-Value pairs, the reverse of GetDataSource's keys, and
            // duplicate codes are kept.
            foreach (var attr in fields.Select(AttributeHelper.GetAttribute<StringValueAttribute>).Where(attr => attr != null))
                result.Add(new KeyValuePair<string, string>(attr.Description, attr.Value));

            return result;
        }
    }
}
