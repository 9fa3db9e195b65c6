/*
 * Reads resources in three ways: every entry of a .resx file into a dictionary, an embedded
 * manifest stream from an assembly found by name, and a single string from a compiled resource in
 * this library's assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;

using GalraRo.Core.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalraRo.Core.IO
{
  /// <summary>
  /// 
  /// </summary>
  public static class ResourceHelper
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static Dictionary<string, string> GerResourceValues(string fileName)
    {
      using (ResXResourceReader resxr = new ResXResourceReader(fileName))
      {
        // Stays null for a file with no entries, so callers get null instead of an empty
        // dictionary.
        Dictionary<string, string> dictionary = null;

        foreach (System.Collections.DictionaryEntry resource in resxr)
        {
          if (dictionary == null)
            dictionary = new Dictionary<string, string>();

          // Values are stored as their ToString text, and Dictionary.Add throws on a repeated key.
          dictionary.Add(resource.Key.ToString(), resource.Value.ToString());
        }

        return dictionary;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="assemblyName"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Stream GetResourceStream(string assemblyName, string name)
    {
      Assembly assembly = AssemblyHelper.GetAssemblyByName(assemblyName);

      return GetResourceStream(assembly, name);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="assembly"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Stream GetResourceStream(Assembly assembly, string name)
    {
      // An assembly name that AssemblyHelper cannot resolve gives null here.
      // GetManifestResourceStream also returns null for an unknown resource name.
      if (assembly == null)
        return null;

      return assembly.GetManifestResourceStream(name);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="resourceName"></param>
    /// <param name="keyName"></param>
    /// <returns></returns>
    public static string GetResourceValue(string resourceName, string keyName)
    {
      // Looks in the assembly containing ResourceHelper, not the caller's, and creates a new
      // ResourceManager on every call. GetString returns null for a key the resource lacks, which
      // CurrencyConverter turns into a null result.
      return new ResourceManager(resourceName, Assembly.GetExecutingAssembly()).GetString(keyName);
    }
  }
}
