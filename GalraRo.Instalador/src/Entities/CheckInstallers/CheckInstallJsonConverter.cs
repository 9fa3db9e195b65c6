/*
 * Reads one JSON object and returns the CheckInstall subclass matching its method string, so that
 * field decides which extra properties are read. Writing throws NotSupportedException.
 */
using GalraRo.Core;
using GalraRo.Instalador.Entities.CheckInstallers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace GalraRo.Instalador.Entities.CheckInstallers
{
    public class CheckInstallJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JObject.Load(reader);

            // The method property must be present; without it the lookup yields null and reading
            // fails before any subclass is chosen.
            var method = token["method"].Value<string>().ToEnum<CheckInstallMethod>();

            switch (method)
            {
                case CheckInstallMethod.RegistryKey:
                    return token.ToObject<RegistryKeyCheckInstall>();
                case CheckInstallMethod.InstalledApp:
                    return token.ToObject<InstalledApp>();
                case CheckInstallMethod.FileVersion:
                    return token.ToObject<FileVersionCheckInstall>();
                case CheckInstallMethod.ExistingDirectory:
                    return token.ToObject<ExistingDirectoryCheckInstall>();
                case CheckInstallMethod.DestinationDirectoryExists:
                    return token.ToObject<DestinationDirectoryExistsInstall>();
                case CheckInstallMethod.PythonPackage:
                    return token.ToObject<PythonPackageCheckInstall>();
                default:
                    return token.ToObject<CheckInstall>();
            }
        }

        public override bool CanConvert(Type objectType)
        {
            // ToObject runs without the outer serializer, so settings given to that serializer are
            // not applied when the chosen subclass is read.
            return typeof (CheckInstall).IsAssignableFrom(objectType);
        }
    }
}
