/*
 * Holds a type's public properties, read once, and builds a PropertyCache per property name on
 * first request, so attributes are reflected once per cache. GetPropertyCache is the entry point:
 * it adds a missing entry through AddProperty and then returns the stored one.
 */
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
        /// <summary>
        /// Keyed by property name and null until the first AddProperty.
        /// </summary>
        public ConcurrentDictionary<string, PropertyCache> PropertiesCache { get; set; }
        public Type Type { get; }

        public PropertyCache AddProperty(PropertyInfo property, bool useMapAttribute)
        {
            PropertiesCache = PropertiesCache ?? new ConcurrentDictionary<string, PropertyCache>();

            PropertyCache propertyCache = new PropertyCache(property, useMapAttribute);

            // TryAdd keeps an existing entry for the name, so the returned object may not be the
            // stored one; GetPropertyCache returns the stored one.
            PropertiesCache.TryAdd(property.Name, propertyCache);            

            return propertyCache;
        }

        public bool ContainsPropertyCache(PropertyInfo property)
        {
            // Returns false before any property has been added.
            return PropertiesCache != null && PropertiesCache.ContainsKey(property.Name);
        }

        public PropertyCache GetPropertyCache(PropertyInfo property, bool useMapAttribute)
        {
            if (!ContainsPropertyCache(property))
            {
                AddProperty(property, useMapAttribute);
            }

            return PropertiesCache[property.Name];
        }

        private void Initialize()
        {
            // GetProperties() without flags returns both public instance and public static
            // properties.
            Properties = Type.GetProperties();
        }
    }
}
