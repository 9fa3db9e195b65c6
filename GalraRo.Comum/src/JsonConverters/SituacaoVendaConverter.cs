/*
 * Json.NET converter that reads SituacaoVenda from JSON and never writes it. ReadJson takes the
 * token's raw value as text and passes it to EnumHelper.GetItemByValue for SituacaoVenda. A null
 * or empty token gives null instead.
 */
using System;
using GalraRo.Comum;
using GalraRo.Core.Enums;
using Newtonsoft.Json;

namespace GalraRo.Comum.JsonConverters
{
    public class SituacaoVendaConverter : JsonConverter
    {
        public override bool CanWrite
        {
            // With CanWrite false, Json.NET writes the enum in its default way and never calls
            // WriteJson.
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string value = reader.Value != null ? reader.Value.ToString() : null;

            // Returns null for a null or empty value, which only a nullable target can hold.
            return !string.IsNullOrEmpty(value) ? EnumHelper.GetItemByValue(typeof(SituacaoVenda), value) : null;
        }

        public override bool CanConvert(Type objectType)
        {
            // Matches SituacaoVenda itself; typeof(SituacaoVenda?) is not assignable to it.
            return typeof(SituacaoVenda).IsAssignableFrom(objectType);
        }
    }
}
