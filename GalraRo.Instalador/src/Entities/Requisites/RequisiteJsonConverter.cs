/*
 * Reads one requisite object, then points each of its actions back at it through
 * RequisiteAction.Requisite, a link the action converter leaves empty.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GalraRo.Instalador.Entities.Requisites
{
    public class RequisiteJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JObject.Load(reader);

            // ToObject honours the JsonConverter attribute on Actions, so the list already holds
            // concrete action classes here.
            var requisite = token.ToObject<Requisite>();

            if (requisite.Actions != null && requisite.Actions.Any())
            {
                foreach (var requisiteAction in requisite.Actions)
                {
                    requisiteAction.Requisite = requisite;
                }
            }

            return requisite;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(Requisite).IsAssignableFrom(objectType);
        }
    }
}
