/*
 * Holds a reflected property together with its MapAttribute and NoMapAttribute declarations, read
 * once when the instance is built, so the mapper can check them repeatedly without reflecting
 * again.
 */
using System;
using System.Reflection;
using GalraRo.Core.Reflection;

namespace GalraRo.Core
{
    public class PropertyCache
    {
        public PropertyCache(PropertyInfo property, bool useMapAttribute)
        {
            Property = property;

            Initialize(useMapAttribute);
        }

        public MapAttribute[] MapAttributes { get; set; }
        public NoMapAttribute[] NoMapAttributes { get; set; }
        public PropertyInfo Property { get; set; }

        private void Initialize(bool useMapAttribute)
        {
            // With useMapAttribute false both arrays stay null, and callers test for null before
            // reading them.
            if (useMapAttribute)
            {
                NoMapAttributes = Attribute.GetCustomAttributes(Property, typeof(NoMapAttribute)) as NoMapAttribute[];
                MapAttributes = (MapAttribute[])Attribute.GetCustomAttributes(Property, typeof(MapAttribute));
            }
        }
    }
}
