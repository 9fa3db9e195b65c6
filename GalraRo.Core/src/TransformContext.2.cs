/*
 * Reflection caches for destination types. A TypeCache reads a type's public properties once on
 * construction and builds a PropertyCache per property name on first request. A PropertyCache
 * reads that property's Map and NoMap attributes once. The transform routines keep one dictionary
 * of TypeCache per call and ask it for each destination property.
 */
using GalraRo.Core.Reflection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace GalraRo.Core
{
    public class TypeCache
    {
        public TypeCache(Type type)
        {
            Type = type;
            Initialize();
        }

        public PropertyInfo[] Properties { get; set; }
        public ConcurrentDictionary<string, PropertyCache> PropertiesCache { get; set; }
        public Type Type { get; }

        /// <summary>
        /// TryAdd keeps the first entry for a name, yet the newly built object is returned even
        /// when it was not stored.
        /// </summary>
        public PropertyCache AddProperty(PropertyInfo property, bool useMapAttribute)
        {
            PropertiesCache = PropertiesCache ?? new ConcurrentDictionary<string, PropertyCache>();
            var propertyCache = new PropertyCache(property, useMapAttribute);
            PropertiesCache.TryAdd(property.Name, propertyCache);

            return propertyCache;
        }

        public bool ContainsPropertyCache(PropertyInfo property)
        {
            return PropertiesCache != null && PropertiesCache.ContainsKey(property.Name);
        }

        /// <summary>
        /// useMapAttribute counts only when the entry is first created. Later calls return the
        /// cached entry whatever flag they pass.
        /// </summary>
        public PropertyCache GetPropertyCache(PropertyInfo property, bool useMapAttribute)
        {
            if (!ContainsPropertyCache(property)) AddProperty(property, useMapAttribute);
            return PropertiesCache[property.Name];
        }

        private void Initialize()
        {
            Properties = Type.GetProperties();
        }
    }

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
            // With the flag false, both arrays stay null, and the transform code checks for null
            // before reading them.
            if (useMapAttribute)
            {
                NoMapAttributes = Attribute.GetCustomAttributes(Property, typeof(NoMapAttribute)) as NoMapAttribute[];
                MapAttributes = (MapAttribute[])Attribute.GetCustomAttributes(Property, typeof(MapAttribute));
            }
        }
    }
}
