/*
 * Holds a signed-in user's profile and travels as Base64 of UTF-8 JSON through ToString and
 * FromString. Extra values go through AddData, which stores each as JSON text in AdditionalData
 * and records its runtime type name in AdditionalDataTypes. GetData turns that text back into a
 * requested type. Data rebuilds every entry into an ExpandoObject, using the recorded type names
 * where a conversion succeeds and JSON parsing otherwise.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;

namespace GalraRo.Core.Security.Credentials
{
    public class UserCredential
    {
        public Dictionary<string, string>   AdditionalData      { get; set; }
        public Dictionary<string, string>   AdditionalDataTypes { get; set; }
        public string                       AuthID              { get; set; }
        public string                       BirthDate           { get; set; }

        public string   Country     { get; set; }

        /// <summary>
        /// Builds a new ExpandoObject on every read; it is not JsonIgnore, so ToString includes it
        /// in the JSON, and FromString cannot set it back because it has no setter.
        /// </summary>
        public object Data => GetDynamicData();

        public string                   Email           { get; set; }
        public string                   Environment     { get; set; }
        public string                   Gender          { get; set; }
        public long                     Id              { get; set; }
        public string                   Ip              { get; set; }
        public string                   Login           { get; set; }
        public bool                     Master          { get; set; }
        public string                   Name            { get; set; }
        public string                   NickName        { get; set; }
        public int                      OidUsuario      { get; set; }
        public string                   Password        { get; set; }
        public List<PermissaoContract>  Permissoes      { get; set; }
        public string                   Phone           { get; set; }
        public string                   PostalCode      { get; set; }
        public string                   Provider        { get; set; }
        public List<Role>               Roles           { get; set; }
        public int                      SessionId       { get; set; }
        public string                   System          { get; set; }
        public string                   TimeZone        { get; set; }
        public string                   Token           { get; set; }
        public string                   Url             { get; set; }

        public string Culture { get; set; }

        public void AddData(string name, object data)
        {
            AdditionalData = AdditionalData ?? new Dictionary<string, string>();
            AdditionalDataTypes = AdditionalDataTypes ?? new Dictionary<string, string>();

            // A repeated name overwrites the value and its type; AddData("Count", 5) stores "5"
            // with "System.Int32", and null data stores "null" with a null type name.
            AdditionalData[name] = JsonConvert.SerializeObject(data);
            AdditionalDataTypes[name] = data?.GetType().FullName;
        }

        public void ClearData()
        {
            // Type entries stay in AdditionalDataTypes, and Data returns null once the values are
            // cleared.
            AdditionalData?.Clear();
        }

        public static UserCredential FromString(string data)
        {
            // Throws FormatException for text that is not valid Base64.
            string json = Encoding.UTF8.GetString(Convert.FromBase64String(data));
            return JsonConvert.DeserializeObject<UserCredential>(json);
        }

        public T GetData<T>(string name)
        {
            // A missing dictionary, key or value all give default(T), so for value types a stored
            // 0 and a missing entry look alike.
            if (AdditionalData == null || !AdditionalData.Any() || !AdditionalData.ContainsKey(name))
            {
                return default(T);
            }

            string json = AdditionalData[name];
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }

            // A string stored as "\"abc\"" comes back as abc because the JSON quotes are parsed
            // here.
            return JsonConvert.DeserializeObject<T>(json);
        }

        private object GetDynamicData()
        {
            if (AdditionalData == null || !AdditionalData.Any())
            {
                return null;
            }

            var result = new ExpandoObject();
            var dictionary = (ICollection<KeyValuePair<string, object>>)result;
            foreach (var item in AdditionalData)
            {
                object value = null;
                string typeName = AdditionalDataTypes != null && AdditionalDataTypes.TryGetValue(item.Key, out var storedType) ? storedType : null;
                if (!string.IsNullOrEmpty(typeName))
                {
                    var type = Type.GetType(typeName);
                    // The key is always a string, so this skips conversion only for values
                    // recorded as System.String; "\"abc\"" then takes the JSON path and yields
                    // abc.
                    if (type != null && !string.Equals(typeName, item.Key.GetType().FullName))
                    {
                        try
                        {
                            // Only IConvertible targets can succeed; "5" recorded as System.Int32
                            // becomes 5, and any failure leaves value null for the JSON path.
                            value = Convert.ChangeType(item.Value, type);
                        }
                        catch
                        {
                        }
                    }
                }

                if (value == null)
                {
                    try
                    {
                        // A JSON object becomes a nested ExpandoObject; arrays and plain values
                        // throw here and go to the general parse.
                        value = JsonConvert.DeserializeObject<ExpandoObject>(item.Value, new ExpandoObjectConverter());
                    }
                    catch
                    {
                        // Text that is not valid JSON throws again here and leaves GetDynamicData,
                        // and with it the Data getter.
                        value = JsonConvert.DeserializeObject(item.Value);
                    }
                }

                dictionary.Add(new KeyValuePair<string, object>(item.Key, value));
            }

            return result;
        }

        /// <summary>
        /// True even when the stored value is the JSON text "null".
        /// </summary>
        public bool HasData(string name)
        {
            return AdditionalData != null && AdditionalData.ContainsKey(name);
        }

        public override string ToString()
        {
            string json = JsonConvert.SerializeObject(this);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }
    }
}
