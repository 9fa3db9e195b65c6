/*
 * Extension helpers that join any sequence into one separator-joined string and split such a
 * string back into a List<T>, converting each piece with ToGeneric<T>.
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
            return ConcatListItems(list, ",");
        }

        public static string ConcatListItems(this IEnumerable list, string separator)
        {
            if (list == null) return null;
            var sb = new StringBuilder();
            // join starts empty so no separator comes before the first item; e.g. items 1, 2, 3
            // with "," give "1,2,3", and a null item adds only its separator.
            string join = string.Empty;
            foreach (var item in list)
            {
                sb.AppendFormat("{0}{1}", join, item);
                if (string.IsNullOrEmpty(join))
                    join = separator;
            }
            return sb.ToString();
        }

        public static List<T> GetListFromConcatString<T>(this string concatItems, char separator)
        {
            // Null or empty input gives null, not an empty list.
            if (string.IsNullOrEmpty(concatItems)) return null;
            var items = concatItems.Split(separator);

            if (items.Length == 0) return null;

            var list = new List<T>();
            foreach (var item in items)
            {
                list.Add(item.ToGeneric<T>());
            }
            return list;
        }
    }
}
