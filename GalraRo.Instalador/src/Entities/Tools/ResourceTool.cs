/*
 * Base for tools shipped as zip resources inside this assembly. GetDirectory unpacks a tool's zip
 * the first time into a tools subfolder next to the assembly, named after the zip without its
 * extension. GetInstance hands out one shared instance per tool type.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace GalraRo.Instalador.Entities.Tools
{
    public abstract class ResourceTool<T> where T: ResourceTool<T>, new()
    {
        public abstract string FileName { get; }

        /// <summary>
        /// Static in a generic type, so each tool type T keeps its own cached instance.
        /// </summary>
        protected static ResourceTool<T> _resourceTool;

        protected string GetDirectory()
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(FileName))
            {
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);

                var toolsDirectory = Path.GetDirectoryName((new Uri(Assembly.GetExecutingAssembly().CodeBase)).LocalPath);
                var destionationDirectory = Path.Combine(toolsDirectory, "tools", Path.GetFileNameWithoutExtension(FileName));

                // The folder's existence is the only marker of a finished extraction. When it
                // exists, nothing is written, though the resource is still read on every call.
                if (!Directory.Exists(destionationDirectory))
                {
                    var destionationPath = Path.Combine(destionationDirectory, FileName);
                    Directory.CreateDirectory(destionationDirectory);
                    File.WriteAllBytes(destionationPath, bytes);
                    ZipFile.ExtractToDirectory(destionationPath, destionationDirectory);
                }

                return destionationDirectory;
            }
        }

        public static T GetInstance()
        {
            _resourceTool = _resourceTool ?? (_resourceTool = new T());
            return (T)_resourceTool;
        }
    }
}
