/*
 * Reads a JSON array of package actions, choosing the concrete action class from each element's
 * type string, and returns them as a List<PackageAction>. Writing is not supported and throws
 * NotSupportedException.
 */
using GalraRo.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace GalraRo.Instalador.Entities.Actions
{
    public class PackageActionJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JArray.Load needs the reader on an array, so the property this converter is applied
            // to must hold a JSON array.
            var tokens = JArray.Load(reader);

            var actions = new List<PackageAction>();

            foreach (var token in tokens)
            {
                // Every element must carry a type property; without it the lookup yields null and
                // the Value call fails.
                var type = token["type"].Value<string>().ToEnum<PackageActionType>();
                PackageAction action = null;

                // The same token is read again as its own class so subclass properties such as
                // FileName or Name get filled; each new PackageActionType member needs a case
                // here.
                switch (type)
                {
                    case PackageActionType.StartWindowsService:
                        action = token.ToObject<StartWindowsServicePackageAction>();
                        break;
                    case PackageActionType.StopWindowsService:
                        action = token.ToObject<StopWindowsServicePackageAction>();
                        break;  
                    case PackageActionType.DownloadAndCopy:
                        action = token.ToObject<DownloadAndCopyPackageAction>();
                        break;
                    case PackageActionType.ExecutePowerShell:
                        action = token.ToObject<ExecutePowerShellPackageAction>();
                        break;
                    case PackageActionType.CreateFolder:
                        action = token.ToObject<CreateFolderPackageAction>();
                        break;
                    case PackageActionType.CreateFile:
                        action = token.ToObject<CreateFilePackageAction>();
                        break;            
                    default:
                        action = token.ToObject<PackageAction>();
                        break;
                }

                actions.Add(action);
            }

            return actions;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof (Package).IsAssignableFrom(objectType);
        }
    }
}
