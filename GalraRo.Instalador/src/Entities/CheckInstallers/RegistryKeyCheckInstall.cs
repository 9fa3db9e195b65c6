/*
 * Reads the registry value Key under the full path KeyPath and returns what CheckExpression yields
 * when evaluated against an object exposing it as Value. A missing setting or missing value gives
 * false.
 */
using GalraRo.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalraRo.Instalador.Entities.CheckInstallers
{
    public class RegistryKeyCheckInstall : CheckInstall
    {
        public string KeyPath { get; set; }

        public string Key { get; set; }

        public override bool IsInstalled()
        {
            if (string.IsNullOrEmpty(KeyPath) || string.IsNullOrEmpty(Key) || string.IsNullOrEmpty(CheckExpression))
            {
                return false;
            }

            // KeyPath must start with a root name such as HKEY_LOCAL_MACHINE; a missing value
            // returns the null default.
            var entry = Registry.GetValue(KeyPath, Key, null);
            if (entry == null)
            {
                return false;
            }

            var encapsulation = new {Value = entry};

            var evaluator = new Evaluator(CheckExpression, encapsulation);

            return evaluator.Execute<bool>();
        }
    }
}
