/*
 * True only for a non-null sequence that yields at least one element; Any stops after the first
 * item.
 */
using System.Collections;
using System.Linq;

namespace GalraRo.Core
{
    public static class EnumerableExtensions
    {
        public static bool HasItems(this IEnumerable list) =>
            list != null && list.Cast<object>().Any();
    }
}
