/*
 * Reads a JSON array of requisite actions, building each as the class named by its type string,
 * and returns them as a List<RequisiteAction>; writing throws NotSupportedException. The Requisite
 * back-reference is left unset here and filled in by RequisiteJsonConverter.
 */
using GalraRo.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace GalraRo.Instalador.Entities.Requisites
{
    public class RequisiteActionJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var tokens = JArray.Load(reader);

            var actions = new List<RequisiteAction>();

            foreach (var token in tokens)
            {
                // Every element needs a type property; without it the lookup yields null and
                // reading fails.
                var type = token["type"].Value<string>().ToEnum<RequisiteActionType>();

                RequisiteAction action;

                // A new RequisiteActionType member needs its own case here for its class's extra
                // properties to be read.
                switch (type)
                {
                    case RequisiteActionType.VerifyConnection:
                        action = token.ToObject<VerifyConnectionRequisiteAction>();
                        break;
                    case RequisiteActionType.RegistryKeyCheckInstall:
                        action = token.ToObject<RegistryKeyCheckInstallRequisiteAction>();
                        break;
                    default:
                        action = token.ToObject<RequisiteAction>();
                        break;
                }

                actions.Add(action);
            }

            return actions;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(RequisiteAction).IsAssignableFrom(objectType);
        }
    }
}
