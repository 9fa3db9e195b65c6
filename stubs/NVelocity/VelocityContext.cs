// A small working replacement of NVelocity's VelocityContext, written for GalraRo: the names a template reads.
using System.Collections.Generic;

namespace NVelocity
{
    public class VelocityContext
    {
        internal readonly Dictionary<string, object> Valores = new Dictionary<string, object>();

        public object Put(string key, object value)
        {
            Valores.TryGetValue(key, out var anterior);
            Valores[key] = value;
            return anterior;
        }
    }
}
