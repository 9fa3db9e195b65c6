using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Extensions
{
  /// <summary>
  ///   Métodos de extensão para a classe PropertyInfo
  /// </summary>
  public static class PropertyInfoExtensions
  {
    /// <summary>
    ///   Obtém um <see cref="Attribute" /> associado a propriedade
    /// </summary>
    /// <typeparam name="TAttribute"> Tipo do atributo </typeparam>
    /// <param name="propertyInfo"> Instance do <see cref="PropertyInfo" /> </param>
    /// <returns> Instance do atributo ou Null caso não tenha </returns>
    public static TAttribute GetAttribute<TAttribute>(this PropertyInfo propertyInfo)
    {
      // Searches inherited attributes too and returns the first match, or the default value when
      // there is none.
      return (TAttribute)propertyInfo.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault();
    }

    /// <summary>
    ///   Obtém os <see cref="Attribute" />s associados a propriedade
    /// </summary>
    /// <typeparam name="TAttribute"> Tipo do atributo </typeparam>
    /// <param name="propertyInfo"> Instance do <see cref="PropertyInfo" /> </param>
    /// <returns> Enumerador com as instâncias dos atributos </returns>
    public static IEnumerable<TAttribute> GetAttributes<TAttribute>(this PropertyInfo propertyInfo)
    {
      // GetCustomAttributes(Type, bool) returns an array typed to the attribute type, so the cast
      // works for attribute classes; other TAttribute types cast to null.
      return propertyInfo.GetCustomAttributes(typeof(TAttribute), true) as IEnumerable<TAttribute>;
    }

    /// <summary>
    ///   Verifica se a propriedade e marcada com o atributo especfificado.
    /// </summary>
    public static bool IsMarkedWith<TAttribute>(this PropertyInfo propertyInfo)
    {
      // Inherited attributes count as a match.
      return propertyInfo.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault() != null;
    }
  }
}
