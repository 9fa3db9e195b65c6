/*
 * Copies values from a source object graph into a new or supplied destination object. Properties
 * are matched by name or by Map attributes, those marked NoMap are skipped, and nested objects,
 * lists, arrays and dictionaries are handled recursively. Every public entry point narrows to the
 * six-argument private Transform, which walks the destination type's public properties and picks
 * one conversion per property. Two caches run alongside: a dictionary of TypeCache passed down
 * each recursive call, so a destination type is reflected once per call, and the PropertyCache
 * field, which lives as long as the context and keeps property graphs per source instance for
 * PropertyHelper lookups.
 */
using GalraRo.Core.Logging;
using GalraRo.Core.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core
{
    /* A classe que contem o contexto dos mapeamentos dos objetos entre sí.
     * Este contexto salva o objeto fonte, alvo e se irá trabalhar com mapeamento por atributos [Map] 
     * e salva também o cache de todos os atributos da classe alvo da transformação para melhoria de performance
     * nas proximas chamadas de transformação. 
     * Sempre que ocorrer repetições de instancias dos objetos de origem ele se evita tambem a navegação novamente
     * nos atributos reaproveitando a proxima grafia a partir do ponto que houve a repetição do objeto e consequentemente
     * do proprio objeto e sua grafia de objetos filhos.
     * Caso sejam transferidas grafias diferentes de objetos, como por exemplo, PessoaFisica e PessoaJuridica, ele manterá 
     * os caches OK das duas grafias.
     * Caso haja a repetição de uma grafia, mesmo que parcial, todos os link de objetos serão direcionads para os mesmos
     * objetos, partindo do principio de que o transformação avalia tipo e value do objeto, onde, caso exista, apenas a 
     * referencia será repassada para o novo objeto.
     */
    public class TransformContext<T>
    {
        /// <summary>
        /// Keys take the form "FullTypeName_HashCode" of a source instance, e.g. "Ns.Person_4711".
        /// Two objects whose type and GetHashCode agree share one entry and so reuse the same
        /// graph.
        /// </summary>
        public Dictionary<string, Dictionary<string, Property>> PropertyCache = new Dictionary<string, Dictionary<string, Property>>();

        /// <summary>
        /// Transform() reads these properties only when it runs, so callers may change Destiny,
        /// UseMapAttribute or NoMapValue between construction and that call. Map attributes are on
        /// by default.
        /// </summary>
        public TransformContext(object source)
        {
            Source = source;
            Destiny = typeof(T);
            UseMapAttribute = true;
        }

        /// <summary>
        /// With a target, Transform() fills that object instead of creating a new one.
        /// </summary>
        public TransformContext(object source, object target) : this(source)
        {
            Target = target;
        }

        public Type Destiny { get; set; }
        public string NoMapValue { get; set; }
        public object Source { get; set; }
        public object Target { get; set; }
        public bool UseMapAttribute { get; set; }

        /// <summary>
        /// Stores the graph of a resolved property under the instance's key. The first graph for a
        /// key is stored by reference. A later graph is merged entry by entry over indices 0 to
        /// Count - 2, replacing values for keys already present. Null instances and missing or
        /// empty graphs are ignored.
        /// </summary>
        private void AddPropertyToCache(object instance, Property property)
        {
            if (instance == null || property?.PropertyGraph == null || property.PropertyGraph.Count == 0) { return; }

            var hashCode = $"{instance.GetType().FullName}_{instance.GetHashCode()}";
            var cache = this.PropertyCache.ContainsKey(hashCode) ? this.PropertyCache[hashCode] : null;

            if (cache == null)
            {
                cache = property.PropertyGraph;
                this.PropertyCache.Add(hashCode, cache);
            }
            else
            {
                for (int i = 0; i < property.PropertyGraph.ToList().Count - 1; i++)
                {
                    var propertyGraph = property.PropertyGraph.ToList()[i];

                    if (!cache.ContainsKey(propertyGraph.Key))
                        cache.Add(propertyGraph.Key, propertyGraph.Value);
                    else
                        cache[propertyGraph.Key] = propertyGraph.Value;
                }
            }
        }

        /// <summary>
        /// Passes any cached graph for the instance to PropertyHelper. When the result has a
        /// declaring type, it logs the lookup time under "DeclaringType.PropertyName". It then
        /// records the result's graph so the next lookup on the same instance can reuse it.
        /// </summary>
        private Property GetProperty(object instance, string propertyName)
        {
            var now1 = DateTime.Now;

            Dictionary<string, Property> graph = GetPropertyGraphFromCache(instance);
            var prop = PropertyHelper.GetProperty(instance, propertyName, graph);

            if (prop?.PropertyInfo?.DeclaringType != null)
            {
                var ans = DateTime.Now.Subtract(now1);
                LogHelper.LogExecutionTime($"{prop.PropertyInfo.DeclaringType.Name}.{prop.Name}", ans);
            }

            AddPropertyToCache(instance, prop);
            return prop;
        }

        /// <summary>
        /// Tries the attributes' PropertyName values in order and keeps the first that resolves;
        /// Transform always passes a single attribute. Returns null when none resolves.
        /// </summary>
        private Property GetProperty(object instance, MapAttribute[] attributes)
        {
            var now1 = DateTime.Now;

            Property property = null;
            foreach (var attribute in attributes.ToList())
            {
                var graph = GetPropertyGraphFromCache(instance);
                property = PropertyHelper.GetProperty(instance, attribute.PropertyName, graph);
                if (property != null) { break; }
            }

            if (property?.PropertyInfo?.DeclaringType != null)
            {
                var ans = DateTime.Now.Subtract(now1);
                LogHelper.LogExecutionTime($"{property.PropertyInfo.DeclaringType.Name}.{property.Name}", ans);
            }

            AddPropertyToCache(instance, property);

            return property;
        }

        /// <summary>
        /// Returns null when the instance is null or nothing has been cached yet.
        /// </summary>
        private Dictionary<string, Property> GetPropertyGraphFromCache(object instance)
        {
            if (!(instance != null && this.PropertyCache != null) || this.PropertyCache.Count == 0) { return null; }

            var hashCode = $"{instance.GetType().FullName}_{instance.GetHashCode()}";

            return this.PropertyCache.ContainsKey(hashCode) ? this.PropertyCache[hashCode] : null;
        }

        /// <summary>
        /// Each attribute's Type must read "TypeName, AssemblyName" with exactly one comma.
        /// "Ns.Dto, Ns.Assembly" splits into two parts, loads the assembly and looks up the type. A
        /// string with version or culture parts splits into more parts and is skipped. The first
        /// attribute that resolves wins, Assembly.Load throws if the named assembly cannot be
        /// loaded, and the result is null when none resolves.
        /// </summary>
        private Type GetType(MapAttribute[] attributes)
        {
            Type type = null;
            foreach (var attribute in attributes)
            {
                var typeInfo = attribute.Type.Split(',');

                if (typeInfo.Length == 2)
                {
                    Assembly assembly = Assembly.Load(typeInfo[1].Trim());

                    if (assembly != null)
                    {
                        type = assembly.GetType(typeInfo[0].Trim());
                    }
                }

                if (type != null)
                {
                    break;
                }
            }
            return type;
        }

        public T Transform(object source)
        {
            return (T)Transform(source, typeof(T));
        }

        /// <summary>
        /// Properties whose NoMap attribute carries this value are skipped, as are those whose
        /// NoMap attribute has an empty NoMapValue.
        /// </summary>
        public T Transform(object source, string noMapValue)
        {
            return (T)Transform(source, typeof(T), null, true, noMapValue);
        }

        public T Transform(object source, T target)
        {
            return (T)Transform(source, typeof(T), target, true, null);
        }

        /// <summary>
        /// The destination type comes from the target's runtime type, so a null target throws
        /// before any copying.
        /// </summary>
        public object Transform(object source, object target)
        {
            return Transform(source, target.GetType(), target, true, null);
        }

        public T Transform()
        {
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

        private object Transform(object source, Type destiny, object target, bool useMapAttribute, string noMapValue)
        {
            return Transform(source, destiny, target, useMapAttribute, noMapValue, null);
        }

        private object Transform(object source, Type destiny, object target, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (source == null) return null;

            MapAttribute[] mapattributes = null;

            // A Map attribute on the destination type itself redirects creation to the type it
            // names; GetType shows the expected format.
            if (useMapAttribute)
            {
                mapattributes = (MapAttribute[])Attribute.GetCustomAttributes(destiny, typeof(MapAttribute));
            }
            if (mapattributes != null && mapattributes.Length > 0)
            {
                destiny = GetType(mapattributes);
            }

            // An existing target is filled in place; otherwise the destination type needs a public
            // parameterless constructor. If the redirect resolved no type, destiny is null here
            // and CreateInstance throws out of Transform, since this happens outside the
            // per-property try.
            object destinationObj = target ?? Activator.CreateInstance(destiny);
            // The cache is created only at the top-level call and handed to every recursive call
            // below, so each destination type's properties are read once per transformation.
            if (cache == null)
                cache = new Dictionary<string, TypeCache>() { { destiny.FullName, new TypeCache(destiny) } };
            if (!cache.ContainsKey(destiny.FullName))
                cache.Add(destiny.FullName, new TypeCache(destiny));

            TypeCache destinyInCache = cache[destiny.FullName];
            // For an enum destination, the result is the source object itself, not a converted
            // value.
            if (destiny.IsEnum) destinationObj = source;

            PropertyInfo[] destinyProperties = destinyInCache.Properties;
            // Each property runs inside its own try with an empty catch. Any failure in lookup,
            // conversion or setter leaves that property unchanged, and the loop continues.
            foreach (PropertyInfo destinyPI in destinyProperties)
            {
                try
                {
                    PropertyCache destinyInPropertiesInCache = destinyInCache.GetPropertyCache(destinyPI, useMapAttribute);

                    Property property = null;
                    MethodInfo methodInfo = null;
                    object defaultValue = null;
                    object sourceValue;
                    if (useMapAttribute)
                    {
                        var noMapAttributes = destinyInPropertiesInCache.NoMapAttributes;
                        var verifyNoMapAttribute = false;
                        // A NoMap attribute skips the property when its NoMapValue is empty or
                        // equals the call's noMapValue. One with an empty value always skips; one
                        // whose value is "Api" skips only when noMapValue is "Api".
                        if (noMapAttributes != null && noMapAttributes.Length > 0)
                            verifyNoMapAttribute = noMapAttributes.Count(n => string.IsNullOrEmpty(n.NoMapValue) || n.NoMapValue == noMapValue) > 0;

                        if (verifyNoMapAttribute)
                        {
                            continue;
                        }

                        var mapAttributes = destinyInPropertiesInCache.MapAttributes;
                        if (mapAttributes != null && mapAttributes.Any())
                        {
                            var sourceTypeName = source.GetType().Name;

                            // Prefers a Map attribute whose OriginTypeName equals the source's
                            // short type name and falls back to one with no OriginTypeName. The
                            // chosen attribute supplies the source property name, a default value
                            // and an optional transform method.
                            var mapAttribute =
                                mapAttributes.Any(m => m.OriginTypeName == sourceTypeName) ?
                                mapAttributes.FirstOrDefault(m => m.OriginTypeName == sourceTypeName) :
                                mapAttributes.FirstOrDefault(m => string.IsNullOrEmpty(m.OriginTypeName));

                            if (mapAttribute != null)
                            {
                                defaultValue = mapAttribute.DefaultValue;
                                methodInfo = mapAttribute.TransformAction;
                                property = GetProperty(source, new[] { mapAttribute });
                            }
                        }

                    }
                    // Properties without a public setter are skipped.
                    if (destinyPI.GetSetMethod() == null)
                    {
                        continue;
                    }

                    // Falls back to the same-named source property when no Map attribute applies
                    // or its named property did not resolve. No match leaves the destination
                    // property untouched.
                    if (property == null) property = GetProperty(source, destinyPI.Name);
                    if (property == null)
                    {
                        continue;
                    }

                    // The attribute's default is used only when the source value is null.
                    sourceValue = property.Value ?? defaultValue;
                    if (sourceValue != null)
                    {
                        // An NHibernate proxy is detected by interface name, and its base type
                        // stands in for the runtime type in the namespace checks below.
                        var isNHibernateProxy = sourceValue.GetType().GetInterfaces().Any(i => i.FullName.Contains("INHibernateProxy"));
                        var sourceType = isNHibernateProxy ? sourceValue.GetType().BaseType : sourceValue.GetType();

                        // A transform method takes over the whole conversion. It is invoked on the
                        // destination object with the source value as its only argument, and its
                        // result is assigned without any of the conversions below.
                        if (methodInfo != null)
                        {
                            object transformedValue = methodInfo.Invoke(destinationObj, new[] { sourceValue });
                            destinyPI.SetValue(destinationObj, transformedValue, null);
                            continue;
                        }

                        // The first segment of the declared source type's namespace feeds the
                        // nested-object test further down; "System.Collections.Generic" gives
                        // "System". A value is transformed recursively only when neither the
                        // declared nor the runtime type is primitive, an enum or System-based.
                        // Failing that, a non-string source into a string destination uses
                        // ToString, and an X source into Nullable<X> is assigned directly.
                        // Differing types go through Convert.ChangeType, so an int into a long
                        // property becomes a long. Matching types are assigned as they are.
                        var sourceTypeNS = property.Type.Namespace.Split('.');
                        var sourceTypeFirstNameSpace = string.Empty;
                        if (sourceTypeNS.Length > 0) sourceTypeFirstNameSpace = sourceTypeNS[0];

                        // The branches below are tested in order, and the first match sets the
                        // value. After the generic cases, an array source into a generic
                        // destination becomes a list of the first generic argument. A generic
                        // source into an array copies elements for value-type arrays and
                        // transforms them otherwise. An Int32[] source is copied into a new array,
                        // and a Byte[] source into a byte[] destination is assigned by reference.
                        // Other value-type array pairs are copied element by element, and
                        // remaining array pairs are transformed per element.
                        var genericTypes = destinyPI.PropertyType.GetGenericArguments();
                        if (property.Type.IsGenericType && genericTypes.Length > 0)
                        {
                            // Dictionary destinations call TransformDictionary by reflection, so
                            // the method name string must match. The source's generic arguments
                            // serve as TKey and TValue, and the destination's arguments shape the
                            // new dictionary. Nullable destinations get the value as-is. Other
                            // generic destinations get a List of their first generic argument, so
                            // the destination property type must accept that list.
                            if (destinyPI.PropertyType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                                destinyPI.SetValue(destinationObj, typeof(TransformContext<T>).GetMethod("TransformDictionary", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).MakeGenericMethod(property.Type.GetGenericArguments()).Invoke(this, new[] { sourceValue, genericTypes, useMapAttribute, noMapValue, cache }), null);
                            else
                                destinyPI.SetValue(destinationObj, destinyPI.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? sourceValue : TransformList(sourceValue as IEnumerable, genericTypes[0], useMapAttribute, noMapValue, cache), null);
                        }
                        else if (property.Type.IsArray && destinyPI.PropertyType.IsGenericType)
                            destinyPI.SetValue(destinationObj, TransformArrayToGenericList((object[])sourceValue, genericTypes[0], useMapAttribute, noMapValue, cache), null);
                        else if (destinyPI.PropertyType.IsArray && property.Type.IsGenericType && destinyPI.PropertyType.GetElementType().IsValueType)
                            destinyPI.SetValue(destinationObj, CopyToValueArray(sourceValue as IEnumerable, destinyPI.PropertyType.GetElementType()), null);
                        else if (destinyPI.PropertyType.IsArray && property.Type.IsGenericType)
                            destinyPI.SetValue(destinationObj, TransformListToArray(sourceValue as IEnumerable, destinyPI.PropertyType.GetElementType(), useMapAttribute, noMapValue, cache), null);
                        else if (destinyPI.PropertyType.IsArray && property.Type.IsArray && sourceValue is Int32[])
                            destinyPI.SetValue(destinationObj, TransformInt32ArrayToInt32Array((Int32[])sourceValue), null);
                        else if (destinyPI.PropertyType.IsArray && destinyPI.PropertyType.GetElementType() == typeof(byte) && property.Type.IsArray && sourceValue is Byte[])
                            destinyPI.SetValue(destinationObj, sourceValue, null);
                        else if (destinyPI.PropertyType.IsArray && property.Type.IsArray && destinyPI.PropertyType.GetElementType().IsValueType)
                            destinyPI.SetValue(destinationObj, CopyToValueArray((IEnumerable)sourceValue, destinyPI.PropertyType.GetElementType()), null);
                        else if (destinyPI.PropertyType.IsArray && property.Type.IsArray)
                            destinyPI.SetValue(destinationObj, TransformArrayToArray((IEnumerable)sourceValue, destinyPI.PropertyType.GetElementType(), useMapAttribute, noMapValue, cache), null);
                        else if (!property.Type.IsPrimitive && !sourceTypeFirstNameSpace.Equals("System") && !property.Type.IsEnum && !sourceType.IsPrimitive && !sourceType.Namespace.StartsWith("System") && !sourceType.IsEnum)
                            destinyPI.SetValue(destinationObj, Transform(sourceValue, destinyPI.PropertyType, null, useMapAttribute, noMapValue, cache), null);
                        else if (!property.Type.Equals(typeof(string)) && destinyPI.PropertyType.Equals(typeof(string)))
                            destinyPI.SetValue(destinationObj, sourceValue.ToString(), null);
                        else if (Nullable.GetUnderlyingType(destinyPI.PropertyType) != null && destinyPI.PropertyType.GetGenericArguments().Length > 0 && destinyPI.PropertyType.GetGenericArguments().First() == property.Type)
                            destinyPI.SetValue(destinationObj, sourceValue, null);
                        else if (property.Type != destinyPI.PropertyType)
                            destinyPI.SetValue(destinationObj, Convert.ChangeType(sourceValue, destinyPI.PropertyType), null);
                        else
                            destinyPI.SetValue(destinationObj, sourceValue, null);
                    }
                    else
                    {
                        // A null value with no default is written explicitly, overwriting whatever
                        // a supplied target held.
                        destinyPI.SetValue(destinationObj, sourceValue, null);
                    }
                }
                catch
                {
                }
            }
            return destinationObj;
        }

        public T[] TransformArrayToArray(object[] array, bool useMapAttribute, string noMapValue)
        {
            return TransformArrayToArray(array, typeof(T), useMapAttribute, noMapValue) as T[];
        }

        private object[] TransformArrayToArray(IEnumerable list, Type objectType, bool useMapAttribute, string noMapValue)
        {
            return TransformArrayToArray(list, objectType, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// Null elements stay null and strings are copied as they are. Every other element goes
        /// through Transform with the shared cache.
        /// </summary>
        private object[] TransformArrayToArray(IEnumerable enumerable, Type objectType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
                cache = new Dictionary<string, TypeCache>() { { objectType.FullName, new TypeCache(objectType) } };
            if (!cache.ContainsKey(objectType.FullName))
                cache.Add(objectType.FullName, new TypeCache(objectType));

            var list = enumerable.Cast<object>().ToList();

            var objectArrayType = objectType.MakeArrayType();
            var objectArray = (object[])Activator.CreateInstance(objectArrayType, list.Count);
            for (var i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    objectArray[i] = objectType == typeof(string) ? list[i] : Transform(list[i], objectType, null, useMapAttribute, noMapValue, cache);
            }

            return objectArray;
        }

        private IList TransformArrayToGenericList(object[] arrayList, Type genericListType, bool useMapAttribute, string noMapValue)
        {
            return TransformArrayToGenericList(arrayList, genericListType, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// Unlike TransformArrayToArray, null elements are passed to Transform, which returns null
        /// for them. The transformed array seeds a new List of genericListType through the
        /// constructor that takes a collection.
        /// </summary>
        private IList TransformArrayToGenericList(object[] arrayList, Type genericListType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
                cache = new Dictionary<string, TypeCache>() { { genericListType.FullName, new TypeCache(genericListType) } };
            if (!cache.ContainsKey(genericListType.FullName))
                cache.Add(genericListType.FullName, new TypeCache(genericListType));

            var objectArrayType = genericListType.MakeArrayType();
            var objectArray = (object[])Activator.CreateInstance(objectArrayType, arrayList.Length);

            for (var i = 0; i < arrayList.Length; i++)
                objectArray[i] = genericListType == typeof(string) ? arrayList[i] : Transform(arrayList[i], genericListType, null, useMapAttribute, noMapValue, cache);

            var type = typeof(List<>).MakeGenericType(genericListType);

            var list = (IList)Activator.CreateInstance(type, new object[] { objectArray });

            return list;
        }

        /// <summary>
        /// The list is built for typeof(T), so the cast to List&lt;T&gt; matches.
        /// </summary>
        public List<T> TransformArrayToList(object[] array, bool useMapAttribute, string noMapValue)
        {
            return (List<T>)TransformArrayToGenericList(array, typeof(T), useMapAttribute, noMapValue);
        }

        /// <summary>
        /// Reached by name through reflection from Transform, so renaming it or changing its
        /// parameters makes dictionary properties fail silently in that method's catch. Returns
        /// null when fewer than two destination generic types are given. Keys are copied unchanged.
        /// Values are transformed into the destination value type unless that type is primitive or
        /// its namespace starts with a "System" segment, in which case they are copied.
        /// </summary>
        public object TransformDictionary<TKey, TValue>(IDictionary<TKey, TValue> sourceDictionary, Type[] genericTypes, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (genericTypes == null || genericTypes.Length < 2) return null;

            var type = genericTypes[1];
            if (cache == null)
                cache = new Dictionary<string, TypeCache>() { { type.FullName, new TypeCache(type) } };
            if (!cache.ContainsKey(type.FullName))
                cache.Add(type.FullName, new TypeCache(type));

            var dictionaryType = typeof(Dictionary<,>).MakeGenericType(genericTypes);
            var newDictionary = (IDictionary)Activator.CreateInstance(dictionaryType);

            foreach (var item in sourceDictionary)
            {
                var propTypeNS = type.Namespace.Split('.');
                var propTypeFirstNameSpace = string.Empty;
                if (propTypeNS.Length > 0) propTypeFirstNameSpace = propTypeNS[0];

                if (!type.IsPrimitive && propTypeFirstNameSpace != "System")
                    newDictionary.Add(item.Key, Transform(item.Value, type, null, useMapAttribute, noMapValue, cache));
                else
                    newDictionary.Add(item.Key, item.Value);
            }

            return newDictionary;
        }

        /// <summary>
        /// Builds an array of elementType and stores each item with Array.SetValue, which throws
        /// when an item cannot be stored in that element type.
        /// </summary>
        private Array CopyToValueArray(IEnumerable source, Type elementType)
        {
            var items = source.Cast<object>().ToList();
            var newArray = Array.CreateInstance(elementType, items.Count);
            for (var i = 0; i < items.Count; i++)
                newArray.SetValue(items[i], i);
            return newArray;
        }

        /// <summary>
        /// Returns a fresh copy, so the destination does not share the source's array.
        /// </summary>
        private object TransformInt32ArrayToInt32Array(Int32[] array)
        {
            var newArray = new Int32[array.Length];

            for (int i = 0; i < array.Length; i++)
            {
                newArray[i] = array[i];
            }

            return newArray;
        }

        /// <summary>
        /// Source must be enumerable; otherwise the cast yields null and enumerating it fails.
        /// </summary>
        public IList<T> TransformList()
        {
            return TransformList(Source as IEnumerable);
        }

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
        /// Items are transformed into destinyType unless it is primitive or its first namespace
        /// segment is "System". In that case they are added as they are, so they must already fit a
        /// List of destinyType.
        /// </summary>
        private IList TransformList(IEnumerable sourceList, Type destinyType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
                cache = new Dictionary<string, TypeCache>() { { destinyType.FullName, new TypeCache(destinyType) } };
            if (!cache.ContainsKey(destinyType.FullName))
                cache.Add(destinyType.FullName, new TypeCache(destinyType));

            var constructedListType = typeof(List<>).MakeGenericType(destinyType);
            var newlist = (IList)Activator.CreateInstance(constructedListType);

            foreach (var item in sourceList)
            {
                var propTypeNS = destinyType.Namespace.Split('.');
                var propTypeFirstNameSpace = string.Empty;
                if (propTypeNS.Length > 0) propTypeFirstNameSpace = propTypeNS[0];

                if (!destinyType.IsPrimitive && propTypeFirstNameSpace != "System")
                    newlist.Add(Transform(item, destinyType, null, useMapAttribute, noMapValue, cache));
                else
                    newlist.Add(item);
            }

            return newlist;
        }

        /// <summary>
        /// Map and NoMap attributes are ignored throughout, so the noMapValue overload passes a
        /// value that Transform never reads.
        /// </summary>
        public IList<T> TransformListNoMap(IEnumerable sourceList)
        {
            return (IList<T>)TransformList(sourceList, typeof(T), false, null);
        }

        public IList<T> TransformListNoMap(IEnumerable sourceList, string noMapValue)
        {
            return (IList<T>)TransformList(sourceList, typeof(T), false, noMapValue);
        }

        /// <summary>
        /// T0 is independent of the context's T.
        /// </summary>
        public T0[] TransformListToArray<T0>(IEnumerable list, bool useMapAttribute, string noMapValue)
        {
            return TransformListToArray(list, typeof(T0), useMapAttribute, noMapValue) as T0[];
        }

        private object[] TransformListToArray(IEnumerable list, Type objectType, bool useMapAttribute, string noMapValue)
        {
            return TransformListToArray(list, objectType, useMapAttribute, noMapValue, null);
        }

        /// <summary>
        /// Here only types whose namespace is exactly "System" count as simple and are copied,
        /// unlike the first-segment test in TransformList. Types from "System.Collections" and
        /// similar namespaces are therefore transformed.
        /// </summary>
        private object[] TransformListToArray(IEnumerable enumerable, Type objectType, bool useMapAttribute, string noMapValue, Dictionary<string, TypeCache> cache)
        {
            if (cache == null)
                cache = new Dictionary<string, TypeCache>() { { objectType.FullName, new TypeCache(objectType) } };
            if (!cache.ContainsKey(objectType.FullName))
                cache.Add(objectType.FullName, new TypeCache(objectType));

            var list = enumerable.Cast<object>().ToList();

            var objectArrayType = objectType.MakeArrayType();
            var objectArray = (object[])Activator.CreateInstance(objectArrayType, list.Count);
            for (var i = 0; i < list.Count; i++)
            {
                if (!objectType.IsPrimitive && !objectType.Namespace.Equals("System"))
                    objectArray[i] = Transform(list[i], objectArrayType.GetElementType(), null, useMapAttribute, noMapValue, cache);
                else
                    objectArray[i] = list[i];
            }

            return objectArray;
        }

        /// <summary>
        /// Works like Transform(source) but reads no Map or NoMap attributes.
        /// </summary>
        public T TransformNoMap(object source)
        {
            return (T)Transform(source, typeof(T), false);
        }
    }
}
