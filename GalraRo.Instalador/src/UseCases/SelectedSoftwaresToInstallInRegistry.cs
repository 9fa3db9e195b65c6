/*
 * Stores the selected software names under HKLM as one semicolon-joined value and reads them back
 * by splitting on ";".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace GalraRo.Instalador.UseCases
{
    public class SelectedSoftwaresToInstallInRegistry
    {
        private static string REGISTRY_KEY = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Galraro\\Instalador";



        public void Write(List<string> namesOfSoftwares)
        {
            // For example, ["a","b"] gives "a;b", and an empty list gives "".
            var valueToSave = namesOfSoftwares.Aggregate("", (acc, cur) => string.IsNullOrEmpty(acc) ? cur : acc + ";" + cur);

            Registry.SetValue(
                REGISTRY_KEY,
                "SoftwaresSelecionados",
                valueToSave);
        }


        /// <summary>
        /// A missing value reads as "", which splits into a list holding one empty string.
        /// </summary>
        public List<string> Read() => (((string)Registry.GetValue(REGISTRY_KEY, "SoftwaresSelecionados", "")) ?? "")
            .Split(';')
            .ToList();

    }
}
