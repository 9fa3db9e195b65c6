/*
 * Maps an object onto an instance of another type by copying its public properties. Properties are
 * matched by name, redirected by MapAttribute and skipped by NoMapAttribute, and the mapping
 * recurses into nested objects, lists, arrays and dictionaries. The Transform overloads end in the
 * six-argument Transform, which walks the destination type's properties, finds each source value
 * through PropertyHelper and picks a copy or conversion for it; the list, array and dictionary
 * helpers call it for elements of non-System types. A dictionary of TypeCache keyed by type full
 * name is created by the outermost call and passed down the recursion. The PropertyCache field
 * instead lives as long as the context and keeps, per source instance, the property graphs
 * PropertyHelper returns.
 */
using GalraRo.Core.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core
{
    /// <summary>
    /// T is the destination of the parameterless Transform and the element type of the public
    /// TransformList results; the private overloads taking a Type can map to any type.
    /// </summary>
    public class TransformContext<T>
    {
        /// <summary>
        /// Sets the defaults: destination T, MapAttribute processing on, no target and no
        /// NoMapValue, so Transform() builds a fresh T.
        /// </summary>
        public TransformContext(object source)
        {
            Source = source;
            Destiny = typeof(T);
            UseMapAttribute = true;
        }
        /// <summary>
        /// With a target, Transform() fills that instance instead of creating one and returns it
        /// cast to T.
        /// </summary>
        public TransformContext(object source, object target) : this(source)
        {
            Target = target;
        }

        /// <summary>
        /// The destination type used by the parameterless Transform(). The constructor sets it to
        /// typeof(T), and any other value must produce objects that cast to T.
        /// </summary>
        public Type Destiny { get; set; }
        /// <summary>
        /// Compared with each NoMapAttribute's NoMapValue to decide which conditional exclusions
        /// apply.
        /// </summary>
        public string NoMapValue { get; set; }
        public object Source { get; set; }
        public object Target { get; set; }
        public bool UseMapAttribute { get; set; }

        /// <summary>
        /// Stores property graphs per source instance under the key "&lt;type full
        /// name&gt;_&lt;hash code&gt;". It is never cleared, and two instances of one type with
        /// equal hash codes share an entry.
        /// </summary>
        public Dictionary<string, Dictionary<string, Property>> PropertyCache = new Dictionary<string, Dictionary<string, Property>>();

        /// <summary>
        /// Adiciona uma propriedade no cache caso exista
        /// </summary>
        /// <param name="instance">instância onde a propriedade será buscada</param>
        /// <param name="property">propriedade para ser adicionada caso o cache já exista</param>
        private void AddPropertyToCache(object instance, Property property)
        {
            // valida se tem as informações necessárias para manipular o cache
            if (instance == null || property?.PropertyGraph == null || property.PropertyGraph.Count == 0)
            {
                return;
            }

            // busca a chave do cache da propriedade utilizada
            string cacheKey = string.Format("{0}_{1}", instance.GetType().FullName, instance.GetHashCode());

            var propertyGraph = PropertyCache.ContainsKey(cacheKey) ? PropertyCache[cacheKey] : null;

            if (propertyGraph == null)
            {
                // The first graph for a key is stored as the same dictionary object, so later
                // merges into the cache also change that property's PropertyGraph.
                propertyGraph = property.PropertyGraph;

                PropertyCache.Add(cacheKey, propertyGraph);
            }
            else
            {
                for (int i = 0; i < property.PropertyGraph.ToList().Count - 1; i++)
                {
                    var pair = property.PropertyGraph.ToList()[i];

                    // New keys are added and existing ones overwritten, so the cache keeps the
                    // most recent Property for each key it merges.
                    if (!propertyGraph.ContainsKey(pair.Key))
                    {
                        propertyGraph.Add(pair.Key, pair.Value);
                    }
                    else
                    {
                        propertyGraph[pair.Key] = pair.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a source property by name. The instance's cached graph, or null when nothing is
        /// cached yet, goes to PropertyHelper.GetProperty, and the graph of what it returns is
        /// merged back so that later lookups on the same instance pass it again.
        /// </summary>
        private Property GetProperty(object instance, string propertyName)
        {
            DateTime start = DateTime.Now;
            var propertyGraph = GetPropertyGraphFromCache(instance);
            var property = PropertyHelper.GetProperty(instance, propertyName, propertyGraph);

            if (property?.PropertyInfo?.DeclaringType != null)
            {
                var elapsed = DateTime.Now.Subtract(start);
            }

            // This does nothing when no property was found or the returned graph is empty.
            AddPropertyToCache(instance, property);

            return property;
        }

        /// <summary>
        /// Tries each attribute's PropertyName in order and stops at the first one PropertyHelper
        /// resolves; the cached graph is reread on each try. An empty array or no match returns
        /// null, which sends Transform back to a lookup by the destination property's own name.
        /// </summary>
        private Property GetProperty(object instance, MapAttribute[] attributes)
        {
            DateTime start = DateTime.Now;
            Property property = null;

            foreach (var attribute in attributes)
            {
                var propertyGraph = GetPropertyGraphFromCache(instance);
                property = PropertyHelper.GetProperty(instance, attribute.PropertyName, propertyGraph);

                if (property != null)
                {
                    break;
                }
            }

            if (property?.PropertyInfo?.DeclaringType != null)
            {
                var elapsed = DateTime.Now.Subtract(start);
            }

            AddPropertyToCache(instance, property);

            return property;
        }

        /// <summary>
        /// Busca no cache um grafo de propriedades caso exista
        /// </summary>
        /// <param name="instance">instância de referência para buscar a chave do cache</param>
        /// <returns></returns>
        private Dictionary<string, Property> GetPropertyGraphFromCache(object instance)
        {
            // valida se o objeto de referência e/ou o cache é válido
            if (instance == null || PropertyCache == null || PropertyCache.Count == 0)
            {
                return null;
            }

            // busca a chave do cache da propriedade utilizada
            string cacheKey = string.Format("{0}_{1}", instance.GetType().FullName, instance.GetHashCode());

            if (!PropertyCache.ContainsKey(cacheKey))
            {
                return null;
            }

            return PropertyCache[cacheKey];
        }

        /// <summary>
        /// Resolves the type named by class-level MapAttributes. Each Type string is split on
        /// commas, and only the two-part form "Namespace.TypeName, AssemblyName" is tried:
        /// "My.Dto.Order, My.Dto" loads assembly My.Dto and asks it for My.Dto.Order. Strings with
        /// more or fewer parts are skipped. The first type found wins, and null means none
        /// resolved.
        /// </summary>
        private Type GetType(MapAttribute[] attributes)
        {
            Type newType = null;

            foreach (var attribute in attributes)
            {
                var parts = attribute.Type.Split(new[] { "," }, StringSplitOptions.None);

                if (parts.Length == 2)
                {
                    Assembly assembly = Assembly.Load(parts[1].Trim());

                    if (assembly != null)
                    {
                        newType = assembly.GetType(parts[0].Trim());
                    }
                }

                if (newType != null)
                {
                    break;
                }
            }

            return newType;
        }

        /// <summary>
        /// These source-taking overloads ignore the context's Source, Target, NoMapValue and
        /// UseMapAttribute, and they always pass useMapAttribute true.
        /// </summary>
        public T Transform(object source)
        {
            return (T)Transform(source, typeof(T));
        }

        public T Transform(object source, string noMapValue)
        {
            return (T)Transform(source, typeof(T), null, true, noMapValue);
        }

        public T Transform(object source, T target)
        {
            return (T)Transform(source, typeof(T), target, true, null);
        }

        /// <summary>
        /// Uses the target's runtime type as the destination, so a derived instance gets its extra
        /// properties filled too; a null target throws on GetType.
        /// </summary>
        public object Transform(object source, object target)
        {
            return Transform(source, target.GetType(), target, true, null);
        }


        /// <summary>
        /// Transforma um objeto em outro
        /// </summary>
        /// <returns>Objeto transformado</returns>
        public T Transform()
        {
            // Reads all five context properties, so values set on them after construction apply
            // here.
            return (T)Transform(Source, Destiny, Target, UseMapAttribute, NoMapValue);
        }

        private object Transform(object source, Type destiny)
        {
            return Transform(source, destiny, true);
        }

        private object Transform(object source, Type destiny, bool useMapAttribute)
        {
            return Transform(source, destiny, null, useMapAttribute, null);
        }

        /// <summary>
        /// Transforma um objeto em outro
        /// </summary>
        /// <param name="source">Objeto que será transformado em outro</param>
        /// <param name="destiny">Tipo final do objeto</param>
        /// <param name="useMapAttribute">Utilizar map attribute na transformação</param>
        /// <returns>Objeto transformado</returns>
        private object Transform(object source, Type destiny, object target, bool useMapAttribute, string noMapValue)
        {
            return Transform(source, destiny, target, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// The core mapping step. The destination type may be replaced by a class-level
        /// MapAttribute, then an instance is created or the target reused. Each public property of
        /// the destination is filled from the mapped or same-named source property. For each one
        /// the code chooses a TransformAction, a recursive transform, a collection helper, a
        /// conversion or a direct assignment, depending on the source and destination types.
        /// </summary>
        private object Transform(object source, Type destiny, object target, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            // A null source returns null and leaves any given target untouched.
            if (source == null)
            {
                return null;
            }

            MapAttribute[] mapAttributes = null;

            if (useMapAttribute)
            {
                // Class-level MapAttributes on the destination type redirect the mapping to the
                // type they name, and that type's properties are the ones filled below.
                mapAttributes = (MapAttribute[])Attribute.GetCustomAttributes(destiny, typeof(MapAttribute));

                if (mapAttributes != null && mapAttributes.Length > 0)
                    destiny = GetType(mapAttributes);
            }

            // A supplied target is filled in place; otherwise Activator.CreateInstance needs the
            // destination to have a public parameterless constructor.
            object newObject = target ?? Activator.CreateInstance(destiny);

            // Only the outermost call creates the cache and then passes it to every nested call,
            // so all types met in one mapping share the TypeCache entries.
            if (cache == null)
            {
                cache = new Dictionary<string, TypeCache> { { destiny.FullName, new TypeCache(destiny) } };
            }

            // A nested call that reaches a type not yet seen adds it under its FullName.
            if (!cache.ContainsKey(destiny.FullName))
            {
                cache.Add(destiny.FullName, new TypeCache(destiny));
            }

            var cachedType = cache[destiny.FullName];

            // caso o tipo de destino seja um enum, o objeto de destino sempre será igual
            // ao objeto de origem
            if (destiny.IsEnum)
            {
                // An enum type exposes no public properties, so the loop below does nothing and
                // the source itself is returned.
                newObject = source;
            }

            // Properties holds every public property, static ones included, read once per type by
            // TypeCache.
            foreach (var property in cachedType.Properties)
            {
                try
                {
                    // Attributes are read the first time a property is seen in this call's cache,
                    // using this call's useMapAttribute.
                    var propertyCache = cachedType.GetPropertyCache(property, useMapAttribute);

                    Property property2 = null;
                    MethodInfo transformAction = null;
                    object defaultValue = null;

                    if (useMapAttribute)
                    {
                        var noMapPropAttributes = propertyCache.NoMapAttributes;

                        // A NoMapAttribute with an empty NoMapValue always excludes the property;
                        // one with a value excludes it only when that value equals the noMapValue
                        // passed in. Example: a NoMapAttribute with NoMapValue "api" skips the
                        // property when noMapValue is "api" and maps it when noMapValue is null.
                        bool hasNoMap = (noMapPropAttributes != null && noMapPropAttributes.Length > 0)
                            && noMapPropAttributes.Count(n => string.IsNullOrEmpty(n.NoMapValue) || n.NoMapValue == noMapValue) > 0;

                        // caso a propriedade tenha a declaração de que não deve ser mapeada, ignora a propriedade
                        if (hasNoMap)
                        {
                            continue;
                        }

                        var mapPropAttributes = propertyCache.MapAttributes;

                        if (mapPropAttributes != null && mapPropAttributes.Any())
                        {
                            string sourceTypeName = source.GetType().Name;

                            // An attribute whose OriginTypeName equals the source's short type
                            // name (without namespace) wins. Failing that, the first attribute
                            // without an OriginTypeName is used; with neither, the property falls
                            // back to name matching. Example: with attributes for origins Order
                            // and Invoice plus one without an origin, an Invoice source uses the
                            // Invoice attribute and any other source type uses the one without an
                            // origin.
                            var attribute = mapPropAttributes.Any(m => m.OriginTypeName == sourceTypeName)
                                ? mapPropAttributes.FirstOrDefault(m => m.OriginTypeName == sourceTypeName)
                                : mapPropAttributes.FirstOrDefault(m => string.IsNullOrEmpty(m.OriginTypeName));

                            if (attribute != null)
                            {
                                defaultValue = attribute.DefaultValue;
                                transformAction = attribute.TransformAction;
                                // The attribute's DefaultValue and TransformAction are kept even
                                // if this lookup finds nothing; in that case the name lookup below
                                // decides whether the property is mapped at all.
                                property2 = GetProperty(source, new MapAttribute[] { attribute });
                            }
                        }
                    }

                    // Destination properties without a public set accessor are skipped.
                    if (property.GetSetMethod() == null)
                        continue;

                    if (property2 == null)
                    {
                        // Falls back to the destination property's own name when no MapAttribute
                        // applied or the mapped name was not found.
                        property2 = GetProperty(source, property.Name);
                    }

                    // When no source property matches, the destination property keeps whatever
                    // value it had, which matters when a target was supplied.
                    if (property2 == null)
                        continue;

                    // DefaultValue is used only when the source value is null; a null with no
                    // default clears the destination further below.
                    object value = property2.Value ?? defaultValue;

                    if (value != null)
                    {
                        // For an NHibernate proxy, meaning a type implementing an interface whose
                        // name contains INHibernateProxy, the proxy's base type stands in for the
                        // value's type, so the entity's own type decides the nested-object test
                        // below.
                        Type parameterType = value.GetType().GetInterfaces().Any(i => i.FullName.Contains("INHibernateProxy")) ? value.GetType().BaseType : value.GetType();

                        if (transformAction != null)
                        {
                            // The TransformAction is invoked with the new object as its instance
                            // and the value as its single argument, and its result is assigned as
                            // is, bypassing every branch below.
                            object propertyTransformed = transformAction.Invoke(newObject, new[] { value });

                            property.SetValue(newObject, propertyTransformed, null);

                            continue;
                        }

                        // primaryNamespace is the first segment of the source property's declared
                        // type namespace, so System.Collections.Generic counts as "System"; it
                        // feeds the nested-object test below.
                        string[] namespaces = property2.Type.Namespace.Split(new[] { "." }, StringSplitOptions.None);

                        string primaryNamespace = string.Empty;

                        if (namespaces.Length > 0)
                        {
                            primaryNamespace = namespaces[0];
                        }

                        // Holds the generic arguments of the destination property type, and is
                        // empty when that type is not generic.
                        var genericTypes = property.PropertyType.GetGenericArguments();

                        if (property2.Type.IsGenericType && genericTypes.Length > 0)
                        {
                            // TransformDictionary is closed over the source's key and value types
                            // by reflection, and builds a dictionary of the destination's types.
                            if (property.PropertyType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                            {
                                MethodInfo tempDictionaryMethod = typeof(TransformContext<T>).GetMethod("TransformDictionary", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

                                var tempDictionaryGeneric = tempDictionaryMethod.MakeGenericMethod(property2.Type.GetGenericArguments());

                                // Passes the source dictionary, the destination's key and value
                                // types, the flags and the shared cache.
                                var dictionary = tempDictionaryGeneric.Invoke(this, new[] { value, genericTypes, useMapAttribute, noMapValue, cache });

                                property.SetValue(newObject, dictionary, null);
                            }
                            else
                            {
                                // A Nullable<> destination takes the value unchanged (an enum's
                                // value as the destination's enum of the same number); any other
                                // generic destination is rebuilt as a list of its first type
                                // argument.
                                property.SetValue(newObject, property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? (genericTypes[0].IsEnum ? Enum.ToObject(genericTypes[0], value) : value) :
                                    TransformList(value as IEnumerable, genericTypes[0], useMapAttribute, noMapValue, cache), null);
                            }
                        }
                        else if (property2.Type.IsArray && property.PropertyType.IsGenericType)
                        {
                            // A source array becomes a new List of the destination's first type
                            // argument, with each element transformed unless that type is string.
                            property.SetValue(newObject,TransformArrayToGenericList((object[])value,genericTypes[0],useMapAttribute,noMapValue,cache),null);
                        }
                        else if (property.PropertyType.IsArray && property2.Type.IsGenericType && property.PropertyType.GetElementType().IsValueType)
                        {
                            // A generic source such as List<int> going into a value-type array has
                            // its elements copied unchanged through CopyToValueArray.
                            property.SetValue(newObject, CopyToValueArray(value as IEnumerable, property.PropertyType.GetElementType()), null);
                        }
                        else if (property.PropertyType.IsArray && property2.Type.IsGenericType)
                        {
                            // A generic source going into an array of reference types is
                            // transformed element by element, unless the element type is primitive
                            // or in the System namespace.
                            property.SetValue(newObject, TransformListToArray(value as IEnumerable, property.PropertyType.GetElementType(), useMapAttribute, noMapValue, cache), null);
                        }
                        else if (property.PropertyType.IsArray && property2.Type.IsArray && value is int[])
                        {
                            // int[] to int[] is copied into a new array, so the destination does
                            // not share the source's array.
                            property.SetValue(newObject, TransformInt32ArrayToInt32Array((int[])value), null);
                        }
                        else if (property.PropertyType.IsArray && property.PropertyType.GetElementType() == typeof(byte) && property2.Type.IsArray && value is byte[])
                        {
                            // byte[] is assigned by reference, so both objects share one array.
                            property.SetValue(newObject, value, null);
                        }
                        else if (property.PropertyType.IsArray && property2.Type.IsArray && property.PropertyType.GetElementType().IsValueType)
                        {
                            // Any other source array going into a value-type array has its
                            // elements copied unchanged.
                            property.SetValue(newObject, CopyToValueArray((IEnumerable)value, property.PropertyType.GetElementType()), null);
                        }
                        else if (property.PropertyType.IsArray && property2.Type.IsArray)
                        {
                            // Remaining array-to-array pairs map element by element: nulls stay
                            // null, string elements are copied, and other elements are
                            // transformed.
                            property.SetValue(newObject, TransformArrayToArray((IEnumerable)(object[])value, property.PropertyType.GetElementType(), useMapAttribute, noMapValue, cache), null);
                        }
                        else if (!property2.Type.IsPrimitive && primaryNamespace != "System" && !property2.Type.IsEnum && !parameterType.IsPrimitive && !parameterType.Namespace.StartsWith("System") && !parameterType.IsEnum)
                        {
                            // seta o valor do objeto 
                            property.SetValue(newObject, Transform(value, property.PropertyType, null, useMapAttribute, noMapValue, cache), null);
                        }
                        else if (!property2.Type.Equals(typeof(string)) && property.PropertyType.Equals(typeof(string)))
                        {
                            // The branch just above recursively maps values whose source and
                            // runtime types are neither primitive, enum nor in a System namespace,
                            // using the destination property's type and the same cache. The rest
                            // reach here, where a non-string value going into a string uses
                            // ToString, so numbers and dates follow the current culture and an
                            // enum gives its member name.
                            property.SetValue(newObject, value.ToString(), null);
                        }
                        else if (Nullable.GetUnderlyingType(property.PropertyType) != null && property.PropertyType.GetGenericArguments().Length > 0 && property.PropertyType.GetGenericArguments().First() == property2.Type)
                        {
                            // Covers cases such as int into int?, where the source type equals the
                            // Nullable's underlying type and the value is assigned directly.
                            property.SetValue(newObject, value, null);
                        }
                        else if (property2.Type != property.PropertyType)
                        {
                            // Convert.ChangeType needs the value to implement IConvertible and
                            // uses the current culture; an enum takes the value as the
                            // destination's enum of the same number.
                            property.SetValue(newObject, property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, value) : Convert.ChangeType(value, property.PropertyType), null);
                        }
                        else
                        {
                            // Equal types are assigned directly, so reference-type values are
                            // shared rather than copied.
                            property.SetValue(newObject, value, null);
                        }
                        
                    }
                    else
                    {
                        // A null value clears the destination property, also on a supplied target;
                        // for a non-nullable value type, reflection sets the type's default
                        // instead.
                        property.SetValue(newObject, null, null);

                    }
                }
                catch
                {
                }
            }

            // An exception while handling one property is swallowed by the empty catch and the
            // loop moves on, so the returned object can be only partly filled.
            return newObject;
        }
    
        public T[] TransformArrayToArray(object[] array, bool useMapAttribute, string noMapValue)
        {
            // The array is built by Activator as T[], so the as cast returns it typed.
            return TransformArrayToArray(array, typeof(T), useMapAttribute, noMapValue) as T[];
        }

        private object[] TransformArrayToArray(IEnumerable list, Type objectType, bool useMapAttribute, string noMapValue)
        {
            return TransformArrayToArray(list, objectType, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// Null elements stay null; for a string element type items are copied, and otherwise each
        /// item is transformed with the shared cache.
        /// </summary>
        private object[] TransformArrayToArray(IEnumerable enumerable, Type objectType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
            {
                cache = new Dictionary<string, TypeCache> { { objectType.FullName, new TypeCache(objectType) } };
            }

            if (!cache.ContainsKey(objectType.FullName))
            {
                cache.Add(objectType.FullName, new TypeCache(objectType));
            }

            // The input is read once into a list so its count can size the result array.
            var list = enumerable.Cast<object>().ToList();

            object[] listResulted = (object[])Activator.CreateInstance(objectType.MakeArrayType(), new object[] { list.Count });

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    listResulted[i] = objectType == typeof(string) ? list[i] : Transform(list[i], objectType, null, useMapAttribute, noMapValue, cache);
                }
            }

            return listResulted;
        }

        private IList TransformArrayToGenericList(object[] arrayList, Type genericListType, bool useMapAttribute, string noMapValue)
        {
            return TransformArrayToGenericList(arrayList, genericListType, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// Unlike TransformArrayToArray, null elements are passed to Transform, which returns null
        /// for them.
        /// </summary>
        private IList TransformArrayToGenericList(object[] arrayList, Type genericListType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
            {
                cache = new Dictionary<string, TypeCache> { { genericListType.FullName, new TypeCache(genericListType) } };
            }

            if (!cache.ContainsKey(genericListType.FullName))
            {
                cache.Add(genericListType.FullName, new TypeCache(genericListType));
            }

            object[] arrayResult = (object[])Activator.CreateInstance(genericListType.MakeArrayType(), new object[] { arrayList.Length });

            for (int i = 0; i < arrayList.Length; i++)
            {
                arrayResult[i] = genericListType == typeof(string) ? arrayList[i] : Transform(arrayList[i], genericListType, null, useMapAttribute, noMapValue, cache);
            }

            // The List is built from the typed array through List<T>'s collection constructor,
            // which keeps the order.
            return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(genericListType), new object[] { arrayResult });
        }

        public List<T> TransformArrayToList(object[] array, bool useMapAttribute, string noMapValue)
        {
            return (List<T>)TransformArrayToGenericList(array, typeof(T), useMapAttribute, noMapValue);
        }

        /// <summary>
        /// Reached from the core Transform by reflection, closed over the source's key and value
        /// types, and returns null when fewer than two destination type arguments are given. Keys
        /// are copied unchanged. Values are transformed into the destination value type unless that
        /// type is primitive or its first namespace segment is System. Example:
        /// Dictionary&lt;string, Order&gt; into Dictionary&lt;string, OrderDto&gt; transforms each
        /// Order, while Dictionary&lt;string, int&gt; values are copied.
        /// </summary>
        public object TransformDictionary<TKey, TValue>(IDictionary<TKey, TValue> sourceDictionary, Type[] genericTypes, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (genericTypes == null || genericTypes.Length < 2)
            {
                return null;
            }

            Type valueType = genericTypes[1];

            if (cache == null)
            {
                cache = new Dictionary<string, TypeCache> { { valueType.FullName, new TypeCache(valueType) } };
            }

            if (!cache.ContainsKey(valueType.FullName))
            {
                cache.Add(valueType.FullName, new TypeCache(valueType));
            }

            // The destination dictionary is created from the destination's generic arguments, and
            // IDictionary.Add throws when a key or value does not fit them.
            IDictionary destinyDictionary = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(genericTypes));

            foreach (var item in sourceDictionary)
            {
                string[] namespaces = valueType.Namespace.Split(new[] { "." }, StringSplitOptions.None);

                string primaryNamespace = string.Empty;

                if (namespaces.Length > 0)
                {
                    primaryNamespace = namespaces[0];
                }

                if (!valueType.IsPrimitive && primaryNamespace != "System")
                {
                    // seta o valor do objeto 
                    destinyDictionary.Add(item.Key, Transform(item.Value, valueType, null, useMapAttribute, noMapValue, cache));
                }
                else
                {
                    destinyDictionary.Add(item.Key, item.Value);
                }
            }

            return destinyDictionary;
        }

        private Array CopyToValueArray(IEnumerable source, Type elementType)
        {
            // Elements are set without transformation; Array.SetValue allows widening primitive
            // conversions such as int into long and throws on others.
            var items = source.Cast<object>().ToList();
            var newArray = Array.CreateInstance(elementType, items.Count);
            for (var i = 0; i < items.Count; i++)
            {
                newArray.SetValue(items[i], i);
            }

            return newArray;
        }

        /// <summary>
        /// Copies element by element into a new array of the same length.
        /// </summary>
        private object TransformInt32ArrayToInt32Array(Int32[] array)
        {
            Int32[] result = new Int32[array.Length];

            for (int i = 0; i < array.Length; i++)
            {
                result[i] = array[i];
            }

            return result;
        }

        public IList<T> TransformList()
        {
            // Source is read as IEnumerable, and the items are mapped to T with MapAttributes on.
            return TransformList(Source as IEnumerable);
        }

        /// <summary>
        /// Both of these overloads map with MapAttributes on and no NoMapValue; the IList one is
        /// chosen for IList arguments and gives the same result.
        /// </summary>
        public IList<T> TransformList(IList sourceList)
        {
            return (IList<T>)TransformList(sourceList, typeof(T), true, null);
        }

        public IList<T> TransformList(IEnumerable sourceList)
        {
            return (IList<T>)TransformList(sourceList, typeof(T), true, null);
        }

        public IList<T> TransformList(IEnumerable sourceList, bool useMapAttribute, string noMapValue)
        {
            return (IList<T>)TransformList(sourceList, typeof(T), useMapAttribute, noMapValue);
        }

        private IList TransformList(IEnumerable sourceList, Type destinyType, string noMapValue)
        {
            return TransformList(sourceList, destinyType, true, noMapValue);
        }

        private IList TransformList(IEnumerable sourceList, Type destinyType, bool useMapAttribute, string noMapValue)
        {
            return TransformList(sourceList, destinyType, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// Builds a List of destinyType. When destinyType is primitive or its first namespace
        /// segment is System, items are added unchanged and must already be of that type; any other
        /// destination type sends each item through Transform with the shared cache. Example: a
        /// list of Order into OrderDto transforms each item, while a list of int into int copies
        /// them.
        /// </summary>
        private IList TransformList(IEnumerable sourceList, Type destinyType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
            {
                cache = new Dictionary<string, TypeCache> { { destinyType.FullName, new TypeCache(destinyType) } };
            }

            if (!cache.ContainsKey(destinyType.FullName))
            {
                cache.Add(destinyType.FullName, new TypeCache(destinyType));
            }

            IList destinyList = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(destinyType));

            foreach (var item in sourceList)
            {
                string[] namespaces = destinyType.Namespace.Split(new[] { "." }, StringSplitOptions.None);

                string primaryNamespace = string.Empty;

                if (namespaces.Length > 0)
                {
                    primaryNamespace = namespaces[0];
                }

                if (!destinyType.IsPrimitive && primaryNamespace != "System")
                {
                    destinyList.Add(Transform(item, destinyType, null, useMapAttribute, noMapValue, cache));
                }
                else
                {
                    destinyList.Add(item);
                }
            }

            return destinyList;
        }

        public IList<T> TransformListNoMap(IEnumerable sourceList)
        {
            // With useMapAttribute false, Map and NoMap attributes are ignored and properties
            // match by name only; a noMapValue passed here then has no effect.
            return (IList<T>)TransformList(sourceList, typeof(T), false, null);
        }

        public IList<T> TransformListNoMap(IEnumerable sourceList, string noMapValue)
        {
            return (IList<T>)TransformList(sourceList, typeof(T), false, noMapValue);
        }

        public T0[] TransformListToArray<T0>(IEnumerable list, bool useMapAttribute, string noMapValue)
        {
            return TransformListToArray(list, typeof(T0), useMapAttribute, noMapValue) as T0[];
        }

        private object[] TransformListToArray(IEnumerable list, Type objectType, bool useMapAttribute, string noMapValue)
        {
            return TransformListToArray(list, objectType, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// Elements are copied unchanged only when the element type is primitive or its namespace
        /// is exactly System, as with string, DateTime or decimal. Any other element type,
        /// including types in System sub-namespaces, goes through Transform.
        /// </summary>
        private object[] TransformListToArray(IEnumerable enumerable, Type objectType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
            {
                cache = new Dictionary<string, TypeCache> { { objectType.FullName, new TypeCache(objectType) } };
            }

            if (!cache.ContainsKey(objectType.FullName))
            {
                cache.Add(objectType.FullName, new TypeCache(objectType));
            }

            var list = enumerable.Cast<object>().ToList();

            Type arrayType = objectType.MakeArrayType();

            object[] listResulted = (object[])Activator.CreateInstance(arrayType, new object[] { list.Count });

            for (int i = 0; i < list.Count; i++)
            {
                if (!objectType.IsPrimitive && !objectType.Namespace.Equals("System"))
                {
                    // arrayType.GetElementType() is objectType itself.
                    listResulted[i] = Transform(list[i], arrayType.GetElementType(), null, useMapAttribute, noMapValue, cache);
                }
                else
                {
                    listResulted[i] = list[i];
                }
            }

            return listResulted;
        }

        public T TransformNoMap(object source)
        {
            // Maps by property name only, without reading any MapAttribute or NoMapAttribute.
            return (T)Transform(source, typeof(T), false);
        }
    }
}
