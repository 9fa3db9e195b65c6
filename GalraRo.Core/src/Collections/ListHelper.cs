/*
 * Extension methods that join the items of any sequence into one separated string, and split such
 * a string back into a typed list with each piece converted through ToGeneric.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace GalraRo.Core.Collections
{
    public static class ListHelper
    {
        public static string ConcatListItems(this IEnumerable list)
        {
            return list.ConcatListItems(",");
        }

        public static string ConcatListItems(this IEnumerable list, string separator)
        {
            if (list == null)
                return null;

            StringBuilder concatItems = new StringBuilder();
            string sep = string.Empty;

            foreach (var item in list)
            {
                // The first item gets an empty prefix and each later one gets the separator, so
                // [1,2,3] with "," gives "1,2,3". Null items format as empty text.
                concatItems.AppendFormat("{0}{1}", sep, item);

                if (string.IsNullOrEmpty(sep))
                    sep = separator;
            }

            return concatItems.ToString();
        }

        public static List<T> GetListFromConcatString<T>(this string concatItems, char separator)
        {
            if(string.IsNullOrEmpty(concatItems))
                return null;

            // A trailing or doubled separator produces empty pieces, and those pieces are still
            // passed to ToGeneric.
            string[] concatItemsLst = concatItems.Split(separator);

            if (concatItemsLst.Length == 0)
                return null;

            var lst = new List<T>();

            foreach (var item in concatItemsLst)
                lst.Add(item.ToGeneric<T>());

            return lst;
        }
    }
}
