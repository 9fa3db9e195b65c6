/*
 * Extension methods that return null when the data set is null or has no tables; otherwise they
 * return a fresh instance of the requested type, and table contents are not read.
 */
using GalraRo.Core.Reflection;
using System;
using System.Data;

namespace GalraRo.Data
{
    public static class DataSetTransformer
    {
        public static T Transform<T>(this DataSet dataSet)
        {
            var result = Transform(dataSet, typeof(T));
            // A null result becomes default(T), so value-type targets get their zero value instead
            // of failing on the cast.
            return result == null ? default(T) : (T)result;
        }

        public static object Transform(this DataSet dataSet, Type destinyType)
        {
            if (dataSet == null || dataSet.Tables.Count == 0)
                return null;

            return TypeHelper.GetInstance(destinyType);
        }
    }
}
