/*
 * Reads metadata and types out of assemblies through reflection. Most lookups take an assembly
 * name and go through Assembly.Load. The attribute getters all go through GetAssemblyAttribute and
 * return null when the attribute is absent, and GetAssemblyInfo bundles their results with the
 * version. The parameterless GetTypes scans every DLL beside this library, loads each one from a
 * temporary copy made by Load, and skips any file that fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GalraRo.Core.Reflection
{
    public static class AssemblyHelper
    {
        /// <summary>
        /// Returns the single attribute of type T declared on the named assembly, or null when the
        /// assembly does not declare it.
        /// </summary>
        public static T GetAssemblyAttribute<T>(string assemblyName) where T : Attribute
        {
            T att = null;
            var executingAssembly = Assembly.Load(assemblyName);
            if (executingAssembly != null)
            {
                if (Attribute.IsDefined(executingAssembly, typeof(T)))
                {
                    att = (T)Attribute.GetCustomAttribute(executingAssembly, typeof(T));
                }
            }

            return att;
        }

        public static Assembly GetAssemblyByName(string name)
        {
            return Assembly.Load(name);
        }

        public static string GetAssemblyCompany(string assemblyName)
        {
            string result = null;
            AssemblyCompanyAttribute att = GetAssemblyAttribute<AssemblyCompanyAttribute>(assemblyName);
            if (att != null)
            {
                result = att.Company;
            }

            return result;
        }

        public static string GetAssemblyDescription(string assemblyName)
        {
            string result = null;
            AssemblyDescriptionAttribute att = GetAssemblyAttribute<AssemblyDescriptionAttribute>(assemblyName);
            if (att != null)
            {
                result = att.Description;
            }

            return result;
        }

        /// <summary>
        /// Each getter loads the assembly by name on its own. Company, Description and Title come
        /// back null when their attribute is missing.
        /// </summary>
        public static AssemblyInfo GetAssemblyInfo(string assemblyName)
        {
            return new AssemblyInfo()
            {
                Company = GetAssemblyCompany(assemblyName),
                Description = GetAssemblyDescription(assemblyName),
                Title = GetAssemblyTitle(assemblyName),
                Version = GetAssemblyVersion(assemblyName)
            };
        }

        public static string GetAssemblyTitle(string assemblyName)
        {
            string result = null;
            AssemblyTitleAttribute att = GetAssemblyAttribute<AssemblyTitleAttribute>(assemblyName);
            if (att != null)
            {
                result = att.Title;
            }

            return result;
        }

        public static string GetAssemblyVersion(string assemblyName)
        {
            return GetAssemblyVersion(Assembly.Load(assemblyName));
        }

        /// <summary>
        /// Reports the version of the assembly that holds this helper, not the version of the
        /// caller.
        /// </summary>
        public static string GetAssemblyVersion()
        {
            return GetAssemblyVersion(Assembly.GetExecutingAssembly());
        }

        public static string GetAssemblyVersion(Type type)
        {
            return GetAssemblyVersion(type.Assembly);
        }

        private static string GetAssemblyVersion(Assembly assembly)
        {
            return assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Accepts a "TypeName, AssemblyName" pair with exactly one comma. Anything else, including
        /// a fully qualified name with Version or Culture parts, is handed to Type.GetType.
        /// </summary>
        public static Type GetType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            var parts = typeName.Split(',');
            if (parts.Length != 2)
            {
                return Type.GetType(typeName);
            }

            // For "Ns.Foo, MyLib" this loads MyLib and looks up Ns.Foo in it, giving null if the
            // type is not there.
            Assembly assembly = GetAssemblyByName(parts[1].Trim());
            return assembly?.GetType(parts[0].Trim());
        }

        public static List<Type> GetTypes(string assemblyName, Type type)
        {
            var result = new List<Type>();
            Assembly target = Assembly.Load(assemblyName);
            if (target != null)
            {
                foreach (Type item in target.GetTypes())
                {
                    // Matches by the interface's simple name only. The type argument is expected
                    // to be an interface, and a same-named interface from another namespace also
                    // counts as a match.
                    if (item.GetInterface(type.Name) != null)
                    {
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        public static List<Type> GetTypes()
        {
            // Searches the folder of this library, taken from its CodeBase URI, for DLL files.
            string[] files = System.IO.Directory.GetFiles(new Uri(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase)).LocalPath, "*.dll");
            var classes = new List<Type>();
            foreach (string file in files)
            {
                // Any file that cannot be copied, loaded or enumerated is skipped, so the list
                // holds only types from assemblies that loaded.
                try
                {
                    foreach (Type item in Load(file).GetTypes())
                    {
                        classes.Add(item);
                    }
                }
                catch (Exception) { continue; }
            }

            return classes;
        }

        public static Assembly Load(string fileName)
        {
            // Loads from a copy under a new temporary name with a .dll extension, so the loader
            // opens the copy rather than the source file.
            string path = System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), "dll");
            System.IO.File.Copy(fileName, path);

            return Assembly.LoadFile(path);
        }
    }

    public class AssemblyInfo
    {
        public string Company { get; set; }
        public string Description { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
    }
}
