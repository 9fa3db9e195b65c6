/*
 * Extension methods that turn each row of a table into a new object of the requested type and
 * return them in a typed list. Each public property is filled from the column with the same name,
 * or from the column named by its MapAttribute. The value is copied as is or converted with
 * Convert.ChangeType.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace GalraRo.Data
{
    public static class DataTableTransformer
    {
        public static IList Transform<T>(this DataTable dataTable)
        {
            return dataTable.Transform(typeof(T));
        }

        public static IList Transform(this DataTable dataTable, Type destinyType)
        {
            // A table with no rows, or a type with no public properties, yields null rather than
            // an empty list.
            if (dataTable == null || dataTable.Rows.Count == 0)
                return null;

            var destinyProperties = destinyType.GetProperties();

            if (destinyProperties.Length == 0)
                return null;

            // Building List<destinyType> by reflection gives callers a typed list behind the
            // non-generic IList.
            Type listType = typeof(System.Collections.Generic.List<>).MakeGenericType(destinyType);
            var result = (IList)TypeHelper.GetInstance(listType);

            foreach (DataRow dataRow in dataTable.Rows)
            {
                var destinyObject = TypeHelper.GetInstance(destinyType);

                // The object is added before its properties are set, so a row still appears even
                // if every property fails.
                result.Add(destinyObject);

                foreach (PropertyInfo destinyProperty in destinyProperties)
                {
                    // Any failure here, such as a missing column or a failed conversion, skips
                    // only this property and leaves it at its default.
                    try
                    {
                        string propMap = destinyProperty.Name;
                        var map = AttributeHelper.GetAttribute<MapAttribute>(destinyProperty);

                        if (map != null)
                            propMap = map.PropertyName;

                        // A database null leaves the property at its default.
                        if (dataRow[propMap] == DBNull.Value)
                            continue;

                        object value = null;

                        // Nullable properties are compared by their underlying type: an int?
                        // property over an Int64 column goes through ChangeType to Int32.
                        Type targetType = Nullable.GetUnderlyingType(destinyProperty.PropertyType) ?? destinyProperty.PropertyType;
                        if (targetType == dataTable.Columns[propMap].DataType)
                            value = dataRow[propMap];
                        else
                            value = Convert.ChangeType(dataRow[propMap], targetType);

                        destinyProperty.SetValue(destinyObject, value, null);
                    }
                    catch
                    {
                        // Exceptions ignoradas
                    }
                }
            }

            return result;
        }
    }
}
