namespace GalraRo.Core.Security.Credentials
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Text;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Profile of a signed-in user, carried between calls as the Base64 of its JSON form (see
    /// ToString and FromString).
    /// </summary>
    public class UserCredential
    {
        #region [ PROPERTIES ]

        /// <summary>
        /// Each value is stored as a JSON string written by AddData, so GetData can turn it back
        /// into any requested type.
        /// </summary>
        public Dictionary<string, string> AdditionalData
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the full type name for each key in AdditionalData; GetDynamicData uses it to
        /// rebuild typed values.
        /// </summary>
        public Dictionary<string, string> AdditionalDataTypes
        {
            get;
            set;
        }

        public string AuthID
        {
            get;
            set;
        }

        public string BirthDate
        {
            get;
            set;
        }

        public string Country
        {
            get;
            set;
        }

        public string Culture
        {
            get;
            set;
        }

        /// <summary>
        /// Retorna os dados adicionais converitos em um objeto dinamico (ExpandoObject)
        /// </summary>
        [JsonIgnore]
        public dynamic Data => GetDynamicData();

        public string Email
        {
            get;
            set;
        }

        public string Environment
        {
            get;
            set;
        }

        public string Gender
        {
            get;
            set;
        }

        public long Id
        {
            get;
            set;
        }

        public string Ip
        {
            get;
            set;
        }

        public string Login
        {
            get;
            set;
        }

        public bool Master
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string NickName
        {
            get;
            set;
        }

        public int OidUsuario
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public List<PermissaoContract> Permissoes
        {
            get;
            set;
        }

        public string Phone
        {
            get;
            set;
        }

        public string PostalCode
        {
            get;
            set;
        }

        public string Provider
        {
            get;
            set;
        }

        public List<Role> Roles
        {
            get;
            set;
        }

        public int SessionId
        {
            get;
            set;
        }

        public string System
        {
            get;
            set;
        }

        public string TimeZone
        {
            get;
            set;
        }

        public string Token
        {
            get;
            set;
        }

        public string Url
        {
            get;
            set;
        }

        /// <summary>
        /// The branch and station values below are kept in AdditionalData, where AddData and
        /// GetData read and write them under the same names.
        /// </summary>
        [JsonIgnore]
        public int OidEmpresa
        {
            get => GetData<int>(nameof(OidEmpresa));
            set => AddData(nameof(OidEmpresa), value);
        }

        [JsonIgnore]
        public int OidFilial
        {
            get => GetData<int>(nameof(OidFilial));
            set => AddData(nameof(OidFilial), value);
        }

        [JsonIgnore]
        public string CodigoFilial
        {
            get => GetData<string>(nameof(CodigoFilial));
            set => AddData(nameof(CodigoFilial), value);
        }

        [JsonIgnore]
        public string Filial
        {
            get => GetData<string>(nameof(Filial));
            set => AddData(nameof(Filial), value);
        }

        [JsonIgnore]
        public string Estacao
        {
            get => GetData<string>(nameof(Estacao));
            set => AddData(nameof(Estacao), value);
        }

        #endregion [ PROPERTIES ]

        #region [ METHODS ]

        /// <summary>
        /// Adiciona um dado ao usuario atual
        /// </summary>
        /// <param name="name">Chave do dado</param>
        /// <param name="data">Dados</param>
        public void AddData(string name, object data)
        {
            // Both dictionaries are created on first use, so a credential read from JSON without
            // them can still take data.
            AdditionalData = AdditionalData ?? new Dictionary<string, string>();
            AdditionalDataTypes = AdditionalDataTypes ?? new Dictionary<string, string>();

            // A repeated name overwrites the earlier value and its type instead of throwing.
            AdditionalData[name] = JsonConvert.SerializeObject(data);
            // A null data value is recorded with a null type name.
            AdditionalDataTypes[name] = data?.GetType().FullName;
        }

        /// <summary>
        /// Limpa os dados adicionais
        /// </summary>
        public void ClearData()
        {
            // Only the values are cleared; the type entries in AdditionalDataTypes stay behind,
            // and Data returns null once the values are gone.
            AdditionalData?.Clear();
        }

        /// <summary>
        /// Cria uma instancia do contexto do usuario a partir de sua representação na forma de string converida em base64
        /// </summary>
        /// <param name="data">representação na forma de string</param>
        /// <returns></returns>
        public static UserCredential FromString(string data)
        {
            // Throws FormatException when the text is not valid Base64, so only strings made by
            // ToString should be passed in.
            var raw = Convert.FromBase64String(data);

            var json = Encoding.UTF8.GetString(raw);
            return JsonConvert.DeserializeObject<UserCredential>(json);
        }

        /// <summary>
        /// Busca um dado pelo seu nome
        /// </summary>
        /// <typeparam name="T">tipo de retorno do dado</typeparam>
        /// <param name="name">Chave do dado</param>
        /// <returns></returns>
        public T GetData<T>(string name)
        {
            // A missing name, an empty dictionary or a null dictionary all give default(T), so 0
            // and a missing entry look the same for value types.
            if (AdditionalData == null || !AdditionalData.Any() || !AdditionalData.ContainsKey(name))
                return default(T);

            var value = AdditionalData[name];

            if (string.IsNullOrEmpty(value))
                return default(T);

            // The stored text is JSON, so a string value comes back with its quotes removed only
            // because it is deserialized here.
            return JsonConvert.DeserializeObject<T>(value);
        }

        /// <summary>
        /// Builds an ExpandoObject with one member per stored key, so callers can read
        /// credential.Data.Key.
        /// </summary>
        private object GetDynamicData()
        {
            if (AdditionalData == null || !AdditionalData.Any())
                return null;

            IDictionary<string, object> result = new ExpandoObject();

            foreach (var item in AdditionalData)
            {
                object realValue = null;

                // A key missing from AdditionalDataTypes has no recorded type.
                var realType = AdditionalDataTypes != null && AdditionalDataTypes.TryGetValue(item.Key, out var storedType) ? storedType : null;

                if (!string.IsNullOrEmpty(realType))
                {
                    var type = Type.GetType(realType);

                    // The comparison is against the key's type, which is always System.String, so
                    // this skips only values whose recorded type is string.
                    if (type != null && !string.Equals(realType, item.Key.GetType().FullName))
                    {
                        try
                        {
                            // Works only for IConvertible targets; for example, JSON text "5"
                            // recorded as System.Int32 becomes 5. Any failure falls through to the
                            // JSON path below.
                            realValue = Convert.ChangeType(item.Value, type);
                        }
                        catch
                        {
                        }
                    }
                }

                // Quando não for possivel realizar a conversão do valor será tentada uma serialização do valor armazenado
                if (realValue == null)
                {
                    try
                    {
                        // JSON objects become nested ExpandoObjects; arrays and plain values make
                        // this throw and go to the general parse.
                        realValue = JsonConvert.DeserializeObject<ExpandoObject>(item.Value, new ExpandoObjectConverter());
                    }
                    catch
                    {
                        // A value that is not valid JSON still throws here, and that exception
                        // leaves GetDynamicData.
                        realValue = JsonConvert.DeserializeObject(item.Value);
                    }
                }

                result.Add(item.Key, realValue);
            }

            return result;
        }

        /// <summary>
        /// Verifica a existencia de um dado pelo seu nome
        /// </summary>
        /// <param name="name">Chave do dado</param>
        /// <returns></returns>
        public bool HasData(string name)
        {
            return AdditionalData != null && AdditionalData.ContainsKey(name);
        }

        /// <summary>
        /// Retorna uma representação em base 64 este contexto de usuario
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Data is marked JsonIgnore, so only the stored strings and type names travel, never
            // the built dynamic object.
            var json = JsonConvert.SerializeObject(this);

            // UTF-8 before Base64 keeps non-ASCII names and addresses intact through FromString.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        #endregion [ METHODS ]
    }
}
