/*
 * Reads resources from a .resx file, from an assembly's embedded manifest resources, or as
 * localised strings from this assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using GalraRo.Core.Reflection;

namespace GalraRo.Core.IO
{
    public static class ResourceHelper
    {
        public static Dictionary<string, string> GerResourceValues(string fileName)
        {
            using (ResXResourceReader resxReader = new ResXResourceReader(fileName))
            {
                Dictionary<string, string> keywords = null;
                System.Collections.IDictionaryEnumerator enumerator = resxReader.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // The dictionary is created on the first entry, so a file with no entries
                    // returns null rather than an empty dictionary. Values are stored as their
                    // ToString text.
                    keywords = keywords ?? new Dictionary<string, string>();
                    keywords.Add(enumerator.Key.ToString(), enumerator.Value.ToString());
                }
                return keywords;
            }
        }

        public static Stream GetResourceStream(string assemblyName, string name)
            => GetResourceStream(AssemblyHelper.GetAssemblyByName(assemblyName), name);

        public static Stream GetResourceStream(Assembly assembly, string name)
        {
            if (assembly == null)
                return null;

            // GetManifestResourceStream returns null when no resource has that name.
            return assembly.GetManifestResourceStream(name);
        }

        public static string GetResourceValue(string resourceName, string keyName)
        {
            // GetExecutingAssembly is the assembly that holds this class, and GetString looks the
            // key up for the current UI culture, returning null when the key is absent.
            ResourceManager resourceManager = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());

            return resourceManager.GetString(keyName);
        }
    }
}
