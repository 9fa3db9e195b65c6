/*
 * Attribute that attaches a name to any kind of code element and can be applied several times to
 * the same target. Its static lookup returns only the first instance found on a type, or null when
 * the type carries none.
 */
using System;
using System.Linq;

namespace GalraRo.Core
{
    /// <summary>
    /// AllowMultiple permits several names on one target, but GetObjectMapAttribute below still
    /// returns only one of them.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ObjectMapAttribute : Attribute
    {
        public ObjectMapAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }

        public static ObjectMapAttribute GetObjectMapAttribute(Type type)
        {
            var result = (ObjectMapAttribute)null;

            var attributes = (ObjectMapAttribute[])Attribute.GetCustomAttributes(type, typeof(ObjectMapAttribute));

            // Picks the first attribute in the returned array and ignores any others applied to
            // the type.
            if (attributes != null && attributes.Length > 0)
            {
                result = attributes[0];
            }

            return result;
        }
    }
}
