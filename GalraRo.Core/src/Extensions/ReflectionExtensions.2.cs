/*
 * Reflection helpers that find a named member on a type or its base classes, then read or write it
 * on an instance. GetMemberInfo returns the MemberInfo that GetValue and SetValue take. Only
 * PropertyInfo and FieldInfo are actually read or written.
 */
using System;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Extensions
{
  /// <summary>
  /// 
  /// </summary>
  public static class ReflectionExtensions
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="memberName"></param>
    /// <returns></returns>
    public static MemberInfo GetMemberInfo(this Type type, string memberName)
    {
      // Searches instance members, public and non-public. GetMember does not return private
      // members declared on base classes, which is why the method recurses into BaseType. If there
      // are overloads, the first one listed wins.
      MemberInfo memberInfo = type.GetMember(memberName, 
                                             BindingFlags.NonPublic |
                                             BindingFlags.FlattenHierarchy |
                                             BindingFlags.Public | 
                                             BindingFlags.Instance).FirstOrDefault();

      if (memberInfo != null)
        return memberInfo;

      // Stops before System.Object and returns null when no class in the chain has the name.
      if (type.BaseType != null && type.BaseType != typeof(object))
        return GetMemberInfo(type.BaseType, memberName);

      return null;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <param name="instance"></param>
    /// <returns></returns>
    public static object GetValue(this MemberInfo memberInfo, object instance)
    {
      // Other member kinds, such as methods or events, yield null instead of throwing.
      if (memberInfo is PropertyInfo)
      {
        PropertyInfo propertyInfo = memberInfo as PropertyInfo;
        // Passes null index arguments, so only non-indexed properties can be read.
        return propertyInfo.GetValue(instance, null);
      }

      if (memberInfo is FieldInfo)
      {
        FieldInfo fieldInfo = memberInfo as FieldInfo;
        return fieldInfo.GetValue(instance);
      }

      return null;
    }

    /// <summary>
    ///   Sets the value.
    /// </summary>
    /// <param name="memberInfo"> </param>
    /// <param name="instance"> </param>
    /// <param name="value"> </param>
    public static void SetValue(this MemberInfo memberInfo, object instance, object value)
    {
      if (memberInfo is PropertyInfo)
      {
        PropertyInfo propertyInfo = memberInfo as PropertyInfo;
        propertyInfo.SetValue(instance, value, null);
        return;
      }

      // Any other member kind is ignored without error.
      if (memberInfo is FieldInfo)
      {
        FieldInfo fieldInfo = memberInfo as FieldInfo;
        fieldInfo.SetValue(instance, value);
      }
    }
  }
}
