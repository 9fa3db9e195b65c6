/*
 * Deserializes a package from JSON by reading its "type" field and building the matching Package
 * subclass. It then links the package back into its CheckInstall and into each Action, so those
 * can read package data when they run. Writing JSON is not supported.
 */
using System;
using System.Linq;
using GalraRo.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalraRo.Instalador.Entities
{
    public class PackageJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);
            var type = jsonObject["type"].Value<string>().ToEnum<PackageType>();

            Package package;
            switch (type)
            {
                case PackageType.Installer:
                    {
                        package = jsonObject.ToObject<InstallerPackage>();
                        break;
                    }
                case PackageType.Copy:
                    {
                        package = jsonObject.ToObject<CopyPackage>();
                        break;
                    }
                case PackageType.Directory:
                    {
                        package = jsonObject.ToObject<DirectoryPackage>();
                        break;
                    }
                case PackageType.PythonPackage:
                    {
                        package = jsonObject.ToObject<PythonPackage>();
                        break;
                    }
                default:
                    {
                        package = jsonObject.ToObject<Package>();
                        break;
                    }
            }

            // The back-references are set after deserialization because the JSON holds these child
            // objects without their owner.
            if (package.CheckInstall != null)
                package.CheckInstall.Package = package;
            if (package.Actions != null && package.Actions.Any())
            {
                foreach (var action in package.Actions)
                {
                    action.Package = package;
                }
            }

            return package;
        }

        /// <summary>
        /// Accepts Package and every type derived from it.
        /// </summary>
        public override Boolean CanConvert(Type objectType)
        {
            return typeof(Package).IsAssignableFrom(objectType);
        }
    }
}
