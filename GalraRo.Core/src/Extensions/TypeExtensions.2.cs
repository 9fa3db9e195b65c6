using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Extensions
{
  /// <summary>
  ///   Métodos de extensão para a classe <see cref="Type" />
  /// </summary>
  public static class TypeExtensions
  {
    /// <summary>
    ///   Obtém um <see cref="Attribute" /> associado a propriedade
    /// </summary>
    /// <typeparam name="TAttribute"> Tipo do atributo </typeparam>
    /// <param name="type"> Instance do <see cref="PropertyInfo" /> </param>
    /// <returns> Instance do atributo ou Null caso não tenha </returns>
    public static TAttribute GetAttribute<TAttribute>(this Type type)
    {
      // Includes attributes inherited from base classes.
      return (TAttribute)type.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault();
    }

    /// <summary>
    ///   Obtém os <see cref="Attribute" />s associados a propriedade
    /// </summary>
    /// <typeparam name="TAttribute"> Tipo do atributo </typeparam>
    /// <param name="type"> Instance do <see cref="PropertyInfo" /> </param>
    /// <returns> Enumerador com as instâncias dos atributos </returns>
    public static IEnumerable<TAttribute> GetAttributes<TAttribute>(this Type type)
    {
      // Becomes null when TAttribute does not match the returned array type.
      return type.GetCustomAttributes(typeof(TAttribute), true) as IEnumerable<TAttribute>;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="bindingFlags"></param>
    /// <param name="inheritance"></param>
    /// <returns></returns>
    public static FieldInfo[] GetFields(this Type type, BindingFlags bindingFlags, bool inheritance)
    {
      // Recurses up to object, so fields declared in every base class are added.
      List<FieldInfo> list = type.GetFields(bindingFlags).ToList();

      // With Public and Instance flags, inherited public fields are returned at each level and
      // appear more than once.
      if (inheritance && type.BaseType != null)
        list.AddRange(type.BaseType.GetFields(bindingFlags, inheritance));

      return list.ToArray();
    }

    /// <summary>
    ///   Verifica se um tipo e marcado com o atributo especificado
    /// </summary>
    public static bool IsMarkedWith<TAttribute>(this Type type)
    {
      // True also when only a base class carries the attribute.
      return type.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault() != null;
    }
  }
}
