/*
 * String extensions that delegate to Path: for a path ending in report.txt, one returns report.txt
 * and the other returns report.
 */
using System.IO;

namespace GalraRo.Core.Extensions
{
    public static class FileExtensions
    {
        public static string GetFileName(this string fileName)
        {
            return Path.GetFileName(fileName);
        }

        public static string GetFileNameWithoutExtension(this string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }
    }
}
