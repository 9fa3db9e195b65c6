/*
 * Picks the x86 or x64 subfolder by operating system bitness. It returns that subfolder alone when
 * no base path is given, or joined under the base path otherwise.
 */
using System;
using System.IO;

namespace GalraRo.Instalador.Entities
{
    public class WorkingDirectory
    {
        public string x86 { get; set; }
        public string x64 { get; set; }

        public string Get(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return Environment.Is64BitOperatingSystem ? x64 : x86;
            }

            return Path.Combine(path, (Environment.Is64BitOperatingSystem ? x64 : x86));
        }
    }
}
