using System.IO;

namespace GalraRo.Core.Extensions
{
  /// <summary>
  /// 
  /// </summary>
  public static class FileExtensions
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string GetFileName(this string fileName)
    {
      // Returns the part after the last directory separator.
      return Path.GetFileName(fileName);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string GetFileNameWithoutExtension(this string fileName)
    {
      // Also strips only the last extension, so "a.tar.gz" gives "a.tar".
      return Path.GetFileNameWithoutExtension(fileName);
    }
  }
}
