namespace GalraRo.Web.ProviderFactories
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Globalization;
    using System.IO;
    using System.Web.Mvc;
    using GalraRo.Core;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Class responsible by handle the Json.NET deserialization of Ajax requests.
    /// </summary>
    public class JsonDotNetValueProviderFactory : ValueProviderFactory
    {
        #region Methods

        /// <summary>
        /// Parse an object adding the result by reference
        /// </summary>
        /// <param name="backingStore">The safe for memory.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="value">The value parsed.</param>
        private static void AddToBackingStore(IDictionary<string, object> backingStore, string prefix, object value)
        {
            // Flattens a parsed JSON tree into form-style keys, so {"a":{"b":[1,2]}} becomes
            // "a.b[0]" = 1 and "a.b[1]" = 2, which the MVC model binder reads like posted form
            // fields.
            IDictionary<string, object> dictionary = value as IDictionary<string, object>;
            if (dictionary != null)
            {
                foreach (var item in dictionary)
                {
                    AddToBackingStore(backingStore, MakePropertyKey(prefix, item.Key), item.Value);
                }
                return;
            }

            IList collection = value as IList;
            if (collection != null)
            {
                for (int i = 0; i < collection.Count; i++)
                {
                    // An empty list adds no keys, so the property is absent from the store rather
                    // than present as empty.
                    AddToBackingStore(backingStore, MakeArrayKey(prefix, i), collection[i]);
                }
                return;
            }

            if (value != null)
            {
                string val = value.ToString();
                try
                {
                    // Only text holding both a dot and a comma is tried as a number, and only a
                    // positive result replaces the value; anything else, including a failed
                    // conversion, keeps the original object.
                    if (val.Contains(".") && val.Contains(",") && val.ToDouble() > 0)
                    {
                        value = val.ToDouble();
                    }
                }
                catch
                {
                }
            }

            // A null value is still stored under its key, so the binder sees the key as present
            // with no value.
            backingStore[prefix] = value;
        }

        /// <summary>
        /// Gets the value provider.
        /// </summary>
        /// <param name="controllerContext">The controllerContext.</param>
        /// <returns>Return the value provider.</returns>
        /// <exception cref="System.ArgumentNullException">When the parameter controllerContext is null.</exception>
        public override IValueProvider GetValueProvider(ControllerContext controllerContext)
        {
            if (controllerContext == null)
            {
                throw new ArgumentNullException("controllerContext");
            }

            // Requests that are not JSON return null, letting the other value provider factories
            // handle them.
            if (!controllerContext.HttpContext.Request.ContentType.StartsWith("application/json", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            StreamReader streamReader = new StreamReader(controllerContext.HttpContext.Request.InputStream);
            JsonTextReader jsonReader = new JsonTextReader(streamReader);
            // An empty body yields no provider at all.
            if (!jsonReader.Read())
            {
                return null;
            }

            JsonSerializer serializer = new JsonSerializer();
            serializer.Converters.Add(new ExpandoObjectConverter());

            // A top-level array is read as a list of objects, giving keys such as "[0].name";
            // anything else is read as a single object.
            object jsonData = jsonReader.TokenType == JsonToken.StartArray ?
                (object)serializer.Deserialize<List<ExpandoObject>>(jsonReader) : serializer.Deserialize<ExpandoObject>(jsonReader);

            // Keys match without regard to case, as form field names do in model binding.
            Dictionary<string, object> backingStore = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            AddToBackingStore(backingStore, string.Empty, jsonData);
            return new DictionaryValueProvider<object>(backingStore, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Makes an array key.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="index">The index.</param>
        /// <returns>Return the key.</returns>
        private static string MakeArrayKey(string prefix, int index)
        {
            return prefix + "[" + index.ToString(CultureInfo.InvariantCulture) + "]";
        }

        /// <summary>
        /// Makes the property key.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Return the key.</returns>
        private static string MakePropertyKey(string prefix, string propertyName)
        {
            return (string.IsNullOrEmpty(prefix)) ? propertyName : prefix + "." + propertyName;
        }

        #endregion
    }
}
