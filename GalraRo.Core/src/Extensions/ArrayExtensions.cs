/*
 * Returns a new array that holds the non-null elements in their original order.
 */
using System.Linq;

namespace GalraRo.Core.Extensions
{
    public static class ArrayExtensions
    {
        public static T[] RemoveNullValues<T>(this T[] array) where T : class
        {
            return array.Where(value => value != null).ToArray();
        }
    }
}
