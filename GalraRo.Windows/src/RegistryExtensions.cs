/*
 * Finds registry keys starting from a hive named by a string. Both string-receiver methods map
 * "LocalMachine", "CurrentUser" or "ClassesRoot" to a base key in the requested view, and fall
 * back to LocalMachine for any other name. GetRegistryEntry then passes the opened path to the
 * recursive overload, which walks the subkeys depth-first looking for a value match.
 */
using Microsoft.Win32;
using System;
using System.Linq;

namespace GalraRo.Windows
{
    public static class RegistryExtensions
    {
        public static bool HasSubKey(this string root, string path, RegistryView registryView = RegistryView.Registry32)
        {
            var rootKey = default(RegistryKey);

            switch (root)
            {
                case "LocalMachine":
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
                    break;
                case "CurrentUser":
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, registryView);
                    break;
                case "ClassesRoot":
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, registryView);
                    break;
                default:
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
                    break;
            }

            // A missing path gives false; the opened key is not returned.
            return rootKey.OpenSubKey(path) != null;
        }

        public static RegistryKey GetRegistryEntry(this string root, string path, string keyName, string keyValue, RegistryView registryView = RegistryView.Registry32)
        {
            var rootKey = default(RegistryKey);

            switch (root)
            {
                case "LocalMachine":
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
                    break;
                case "CurrentUser":
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, registryView);
                    break;
                case "ClassesRoot":
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, registryView);
                    break;
                default:
                    rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
                    break;
            }

            var rootPath = rootKey.OpenSubKey(path);
            var registryEntry = rootPath != null ? GetRegistryEntry(rootPath, keyName, keyValue) : null;
            // A miss in the default 32-bit view is retried once in the 64-bit view. The retry's
            // view is no longer Registry32, so it returns its result, found or null, without
            // retrying again.
            if (registryEntry != null || registryView != RegistryView.Registry32)
                return registryEntry;

            return GetRegistryEntry(root, path, keyName, keyValue, RegistryView.Registry64);
        }

        public static RegistryKey GetRegistryEntry(RegistryKey root, string keyName, string keyValue)
        {
            if (root == null)
                return null;

            foreach (var subKeyName in root.GetSubKeyNames())
            {
                var key = root.OpenSubKey(subKeyName);
                if (key == null)
                    continue;

                // The keyName "default" reads the key's unnamed default value. A match is a
                // substring test on the trimmed texts: a value " Tool 2.0 " matches the keyValue
                // "Tool".
                object value = keyName == "default" ? key.GetValue(null) : key.GetValue(keyName);
                if (value != null && value.ToString().Trim().Contains(keyValue.Trim()))
                {
                    // The first match in depth-first order is returned still open, and the caller
                    // must close it. A key that does not match is searched through its own subkeys
                    // before the next sibling is tried.
                    return key;
                }
                else
                {
                    var registryEntry = GetRegistryEntry(key, keyName, keyValue);
                    if (registryEntry != null)
                        return registryEntry;
                }
            }

            return null;
        }
    }
}
