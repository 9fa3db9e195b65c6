/*
 * LINQ-style helpers: a for-each that does nothing for a null collection, and an index-based
 * slice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Core.Extensions
{
    public static class EnumerableExtensions
    {
        public static void Each<TItem>(this IEnumerable<TItem> collection, Action<TItem> action)
        {
            if (collection == null)
                return;

            foreach (TItem item in collection)
            {
                action.Invoke(item);
            }
        }

        /// <summary>
        /// Copies items by index through ElementAt, so position 2 with length 3 yields items 2, 3
        /// and 4. An index past the end throws, and a length of 0 gives an empty list.
        /// </summary>
        public static IEnumerable<T> GetRange<T>(this IEnumerable<T> enumerable, int position, int length)
        {
            List<T> itens = new List<T>();

            for (int i = position; i < position + length; i++)
            {
                itens.Add(enumerable.ElementAt(i));
            }

            return itens;
        }
    }
}
