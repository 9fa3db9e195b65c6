/*
 * Resolves a dotted property path such as "Order.Customer.Name" against an object and returns the
 * last hop as a Property holding its PropertyInfo, owning instance and value. GetProperty takes
 * the first segment and reads it, by reflection or, for dynamic objects, through the C# runtime
 * binder in GetPropertyValue. It then recurses on that value with the remaining segments. A
 * dictionary keyed by declaring type name and property name travels down the recursion and records
 * each intermediate hop. A caller that passes the dictionary back can reuse values already read
 * from the same instance.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace GalraRo.Core.Reflection
{
    /// <summary>
    /// One step of a resolved path; Name and Type can be set directly, or are filled lazily from
    /// PropertyInfo on first read.
    /// </summary>
    public class Property
    {
        private string _name;
        private Type _type;

        public string Name
        {
            get
            {
                // An empty name counts as unset, so a name set to "" is replaced by
                // PropertyInfo.Name when one is present.
                if (!string.IsNullOrEmpty(_name))
                {
                    return _name;
                }
                if (PropertyInfo != null)
                {
                    _name = PropertyInfo.Name;
                }
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Set only on the Property returned from the reflection branch of GetProperty;
        /// intermediate entries stored inside it leave this null.
        /// </summary>
        public Dictionary<string, Property>     PropertyGraph   { get; set; }
        public PropertyInfo                     PropertyInfo    { get; set; }
        public object                           Source          { get; set; }

        /// <summary>
        /// Caches PropertyInfo.PropertyType, the declared type, unlike GetProperty's intermediate
        /// entries, which set the runtime type of the value.
        /// </summary>
        public Type Type
        {
            get
            {
                if (_type != null)
                {
                    return _type;
                }

                if (PropertyInfo != null)
                {
                    _type = PropertyInfo.PropertyType;
                }

                return _type;
            }

            set { _type = value; }
        }
        public object Value { get; set; }
    }

    public class PropertyHelper
    {
        public static Property GetProperty(object instance, string sufix, Dictionary<string, Property> propertyGraph = null)
        {
            if (instance is IDynamicMetaObjectProvider)
            {
                // For a dynamic object only the text before the first dot is looked up, and the
                // rest is resolved recursively on the result.
                var dot = sufix?.IndexOf('.') ?? -1;
                object value = GetPropertyValue(instance as IDynamicMetaObjectProvider, dot < 0 ? sufix : sufix.Substring(0, dot));
                if (dot >= 0 && value != null)
                {
                    return GetProperty(value, sufix.Substring(dot + 1), propertyGraph);
                }
                // Name here is the value's type name, not the member name, and both Name and Type
                // stay null when the value is null.
                var valueType = value?.GetType();

                return new Property()
                {
                    Name = valueType?.Name,
                    Type = valueType,
                    Source = instance,
                    Value = value,
                };
            }

            // A null or empty path on a non-dynamic object resolves to nothing.
            if (string.IsNullOrEmpty(sufix))
            {
                return null;
            }

            var analise = sufix.Split('.');
            if (analise.Length == 0)
            {
                return null;
            }

            string property = analise[0],
                   separator = string.Empty;
            var newSufix = new StringBuilder();

            // Rebuilds the path without its first segment; for "A.B.C" the loop appends "B",
            // switches the separator to ".", then appends ".C", giving "B.C".
            for (int i = 0; i < analise.Length; i++)
            {
                if (i > 0)
                {
                    newSufix.Append(separator + analise[i]);
                    if (separator.Length == 0)
                    {
                        separator = ".";
                    }
                }
            }

            // For a non-empty list the property is looked up on its first element, so "Items.Name"
            // on a list reads the first item's Name; an empty list is searched as the list object
            // itself.
            var list = instance as IList;
            if (list != null && list.Count > 0)
            {
                instance = list[0];
            }

            Type type = instance.GetType();
            PropertyInfo propertyInfo = null;
            try
            {
                // Public properties are tried first, then non-public ones. A lookup that throws,
                // such as AmbiguousMatchException when a derived class hides a property, is
                // retried on the direct base type only.
                propertyInfo = type.GetProperty(property) ?? type.GetProperty(property, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetProperty);
            }
            catch
            {
                try
                {
                    if (type.BaseType != null)
                    {
                        propertyInfo = type.BaseType.GetProperty(property);
                    }
                }
                catch { propertyInfo = null; }
            }
            if (propertyInfo == null)
            {
                return null;
            }

            // For example, a Customer property declared on Order gets the key "Order.Customer", so
            // same-named properties on different types do not collide.
            var key = (propertyInfo.DeclaringType != null) ? propertyInfo.DeclaringType.Name + "." + property : property;

            // A stored entry is reused only when it was read from this very instance (reference
            // equality); a stored null value is read again.
            var graph = propertyGraph != null && propertyGraph.ContainsKey(key) && ReferenceEquals(propertyGraph[key].Source, instance) ? propertyGraph[key] : null;
            var member = graph?.Value ?? propertyInfo.GetValue(instance, null);
            propertyGraph = propertyGraph ?? new Dictionary<string, Property>();
            // Only hops that have further segments are recorded, so the graph holds the
            // intermediate objects and never the final one.
            if (newSufix.Length > 0)
            {
                var session = new Property
                {
                    Name = property,
                    PropertyInfo = propertyInfo,
                    Source = instance,
                    Value = member,
                    Type = member?.GetType()
                };

                if (!propertyGraph.ContainsKey(key))
                {
                    propertyGraph.Add(key, session);
                }
                else
                {
                    propertyGraph[key] = session;
                }
            }
            // When an intermediate value is null, resolution stops and that hop is returned with
            // Value null instead of null.
            if (newSufix.Length > 0 && member != null)
            {
                return GetProperty(member, newSufix.ToString(), propertyGraph);
            }

            return new Property
            {
                PropertyInfo = propertyInfo,
                Source = instance,
                Value = member,
                PropertyGraph = propertyGraph
            };
        }

        /// <summary>
        /// Reads one member of a dynamic object by building and compiling the same get-member
        /// binding a C# dynamic access would use; the lambda is compiled again on every call.
        /// </summary>
        public static object GetPropertyValue(IDynamicMetaObjectProvider o, string member)
        {
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }

            if (member == null)
            {
                throw new ArgumentNullException("member");
            }

            // The object's own runtime type is the binder's context, which decides which members
            // the binder may access.
            Type binderContext = o.GetType();
            IDynamicMetaObjectProvider obj = o;
            if (obj != null)
            {
                var parameterExpression = Expression.Parameter(typeof(object));
                var metaObject = obj.GetMetaObject(parameterExpression);
                var getMemberBinder = (GetMemberBinder)Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, member, binderContext, new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });
                var invocation = metaObject.BindGetMember(getMemberBinder);
                // The block declares the call-site update label so that a binding expression that
                // jumps to it still compiles outside a call site.
                var getMemberExpression = Expression.Lambda(Expression.Block(Expression.Label(CallSiteBinder.UpdateLabel), invocation.Expression), parameterExpression);

                var getMemberFunction = getMemberExpression.Compile();
                return getMemberFunction.DynamicInvoke(new object[] { o });
            }
            else
            {
                return o.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance).GetValue(o, null);
            }
        }

        /// <summary>
        /// Returns null both when the path cannot be resolved and when the resolved value is null.
        /// </summary>
        public static object GetPropertyValue(object instance, string sufix)
        {
            object result = null;
            Property member = GetProperty(instance, sufix);
            if (member != null)
            {
                result = member.Value;
            }

            return result;
        }
    }
}
