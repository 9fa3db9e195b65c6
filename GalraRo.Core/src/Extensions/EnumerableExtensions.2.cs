using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Core.Extensions
{
  public static class EnumerableExtensions
  {
    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="collection"></param>
    /// <param name="action"></param>
    public static void Each<TItem>(this IEnumerable<TItem> collection, Action<TItem> action)
    {
      // A null collection is a no-op instead of an exception.
      if (collection != null)
      {
        foreach (TItem item in collection)
          action(item);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="enumerable"></param>
    /// <param name="position"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static IEnumerable<T> GetRange<T>(this IEnumerable<T> enumerable, int position, int length)
    {
      // Copies eagerly; each ElementAt may walk the sequence from the start on non-indexed
      // sources, and an out-of-range position throws.
      List<T> list = new List<T>();

      for (var i = position; i < position + length; i++)
        list.Add(enumerable.ElementAt(i));

      return list;
    }
  }
}
