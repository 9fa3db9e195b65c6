using System.Linq;

namespace GalraRo.Core.Extensions
{
  /// <summary>
  /// 
  /// </summary>
  public static class ArrayExtensions
  {
    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <returns></returns>
    public static T[] RemoveNullValues<T>(this T[] array) where T : class
    {
      // Returns a new array; the source is left unchanged.
      return array.Where(value => value != null).ToArray();
    }
  }
}
