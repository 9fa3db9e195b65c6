/*
 * Finds a member by name across a class hierarchy, then reads or writes field and property values
 * through a single MemberInfo-based API.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using GalraRo.Core.Reflection;

namespace GalraRo.Core.Extensions
{
    public static class ReflectionExtensions
    {
        public static MemberInfo GetMemberInfo(this Type type, string memberName)
        {
            // FlattenHierarchy affects only static members, and private members of a base class
            // are not returned here, hence the walk up BaseType on a miss. When several overloads
            // share the name, the first one wins.
            MemberInfo memberInfo = type.GetMember(memberName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).FirstOrDefault();
            if (memberInfo == null)
            {
                if (type.BaseType != null && type.BaseType != typeof(object))
                {
                    return GetMemberInfo(type.BaseType, memberName);
                }
                return null;
            }
            else
            {
                return memberInfo;
            }
        }

        public static object GetValue(this MemberInfo memberInfo, object instance)
        {
            // Passes null as the index, so only non-indexed properties work; members that are
            // neither properties nor fields yield null.
            if (memberInfo is PropertyInfo)
                return (memberInfo as PropertyInfo).GetValue(instance, null);

            if (memberInfo is FieldInfo)
                return (memberInfo as FieldInfo).GetValue(instance);

            return null;
        }

        public static void SetValue(this MemberInfo memberInfo, object instance, object value)
        {
            if (memberInfo is PropertyInfo)
            {
                (memberInfo as PropertyInfo).SetValue(instance, value, null);
            }
            else if (memberInfo is FieldInfo)
            {
                (memberInfo as FieldInfo).SetValue(instance, value);
            }
        }
        
    }
}
