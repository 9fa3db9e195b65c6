/*
 * Resolves a dot-separated path of fields and properties on an object, one name per step, and
 * reads or writes the member at the end. GetMember splits the path into the first name and the
 * rest. It swaps a non-empty list for its first element and finds the name with GetMemberFromType.
 * Then it recurses on that member's value until the last name, which it wraps in a Member. Exists,
 * GetValue, GetReturnedType and SetValue all go through GetMember, so a path that fails at any
 * step gives null, the default value, or no write.
 */
using GalraRo.Core.Extensions;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GalraRo.Core.Reflection
{
    /// <summary>
    /// Result of a path lookup: Info is the last member of the path, Source the object that holds
    /// it, and Value what was read from it.
    /// </summary>
    public class Member
    {
        public MemberInfo   Info    { get; set; }
        public object       Source  { get; set; }
        public object       Value   { get; set; }
    }

    public static class MemberHelper
    {
        public static bool Exists(object instance, string memberName)
        {
            return GetMember(instance, memberName) != null;
        }

        public static Member GetMember(this object instance, string sufix)
        {
            Member result = null;
            if (!string.IsNullOrEmpty(sufix))
            {
                string[] analise = sufix.Split('.');
                if (analise.Length > 0)
                {
                    string property = analise[0], separator = string.Empty;
                    var newSufix = new StringBuilder();

                    // Rebuilds the rest of the path after the first name: "A.B.C" gives property
                    // "A" and newSufix "B.C"; for "A" alone newSufix stays empty, which marks the
                    // last step.
                    for (int i = 0; i < analise.Length; i++)
                    {
                        if (i != 0)
                        {
                            newSufix.Append(separator + analise[i]);
                            if (separator.Length == 0)
                            {
                                separator = ".";
                            }
                        }
                    }

                    // The path is resolved against the first item of a non-empty list; an empty
                    // list is searched as the list itself.
                    var list = instance as IList;
                    if (list != null && list.Count > 0)
                    {
                        instance = list[0];
                    }

                    // A null instance throws NullReferenceException here, since nothing before it
                    // checks for null.
                    Type type = instance.GetType();
                    MemberInfo memberInfo = null;
                    try
                    {
                        memberInfo = GetMemberFromType(type, property);
                    }
                    catch
                    {
                        // If the full search throws, only the public members of the direct base
                        // type are tried, and a second failure leaves memberInfo null.
                        try
                        {
                            if (type.BaseType != null)
                            {
                                memberInfo = type.BaseType.GetMember(property).FirstOrDefault();
                            }
                        }
                        catch { memberInfo = null; }
                    }
                    if (memberInfo != null)
                    {
                        object member = memberInfo.GetValue(instance);
                        // When more of the path remains but the value is null, result stays null,
                        // so a null in the middle ends the whole lookup with null.
                        if (newSufix.Length > 0 && member != null)
                        {
                            result = GetMember(member, newSufix.ToString());
                        }
                        else if (newSufix.Length == 0)
                        {
                            // Only the last step builds a Member; its Source may be an object
                            // nested deep in the path, and SetValue writes to it.
                            result = new Member
                            {
                                Info = memberInfo,
                                Source = instance,
                                Value = member
                            };
                        }
                    }
                }
            }

            return result;
        }

        public static MemberInfo GetMemberFromType(this Type type, string memberName)
        {
            // Private members declared on a base type are not returned by this call, so the
            // recursion below walks BaseType until object, whose BaseType is null. Methods match
            // too, and FirstOrDefault takes whichever member comes first.
            var result = type.GetMember(memberName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy).FirstOrDefault();
            if (result == null && type.BaseType != null)
            {
                result = type.BaseType.GetMemberFromType(memberName);
            }

            return result;
        }

        /// <summary>
        /// Only properties and fields have a returned type; any other member kind gives null.
        /// </summary>
        public static Type GetReturnedType(this MemberInfo member)
        {
            var prop = member as PropertyInfo;
            if (prop != null)
            {
                return prop.PropertyType;
            }

            var field = member as FieldInfo;
            if (field != null)
            {
                return field.FieldType;
            }

            return null;
        }

        public static Type GetReturnedType(this object instance, string memberName)
        {
            var member = instance.GetMember(memberName);
            return member?.Info.GetReturnedType();
        }

        public static object GetValue(this object instance, string sufix)
        {
            return instance.GetValue(sufix, null);
        }

        /// <summary>
        /// A member found with a null value returns null, not defaultValue, which is used only when
        /// the path cannot be resolved.
        /// </summary>
        public static object GetValue(this object instance, string sufix, object defaultValue)
        {
            Member member = instance.GetMember(sufix);
            if (member == null)
            {
                return defaultValue;
            }

            return member.Value;
        }

        public static bool IsCollection(this MemberInfo member)
        {
            var type = member.GetReturnedType();
            // IList and ICollection both extend IEnumerable, so the last test decides alone; a
            // string member counts as a collection.
            return type != null &&
                   (typeof(IList).IsAssignableFrom(type) ||
                    typeof(ICollection).IsAssignableFrom(type) ||
                    typeof(IEnumerable).IsAssignableFrom(type));
        }

        public static void SetValue(this object instance, string memberName, object value)
        {
            Member member = instance.GetMember(memberName);
            if (member == null)
            {
                return;
            }

            // For "Address.Street" the write goes to the Address value, not to instance.
            member.Info.SetValue(member.Source ?? instance, value);
        }

        /// <summary>
        /// Members that are neither properties nor fields are left unchanged without an error.
        /// </summary>
        public static void SetValue(this MemberInfo member, object instance, object value)
        {
            if (member is PropertyInfo)
            {
                (member as PropertyInfo).SetValue(instance, value, null);
                return;
            }

            if (member is FieldInfo)
            {
                (member as FieldInfo).SetValue(instance, value);
                return;
            }
        }
    }
}
