/*
 * Copies every environment variable into an ExpandoObject, one member per variable name. Each
 * member holds the whole DictionaryEntry, key and value together, not just the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;

namespace GalraRo.Core
{
    public static class EnvironmentData
    {
        public static object Get()
        {
            var variables = Environment.GetEnvironmentVariables() as Hashtable;
            var data = new ExpandoObject();
            ICollection<KeyValuePair<string, object>> expando = data;
            foreach (DictionaryEntry item in variables)
            {
                expando.Add(new KeyValuePair<string, object>(item.Key.ToString(), item));
            }
            return expando;
        }
    }
}
