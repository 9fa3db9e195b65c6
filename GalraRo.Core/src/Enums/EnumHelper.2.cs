using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Enums
{
  /// <summary>
  ///   Classe resposnsável por fornecer métodos auxiliares para os <see cref="Enum" />
  /// </summary>
  public static class EnumHelper
  {
    #region Static Methods

    /// <summary>
    ///   Obtém o valor <see cref="char" /> associado ao Enum informado.
    /// </summary>
    /// <param name="enumerator"> Instância do Enum NotNull. </param>
    /// <returns> Instância de <see cref="char" /> do enum. </returns>
    public static char GetCharValue(this Enum enumerator)
    {
      // Obtém o tipo
      var type = enumerator.GetType();

      // Obtém o atributo customizado
      var attributeArray = type.GetField(enumerator.ToString())
                               .GetCustomAttributes(typeof(StringValueAttribute), false);

      /* Caso tenha o atributo customizado */
      if (attributeArray.Length != 0)
      {
        // Obtém o primeiro atributo
        var attribute = (StringValueAttribute)attributeArray[0];
        // Obtém o primeiro caractere do valor declarado no atributo
        return attribute.Value.ToCharArray()[0];
      }

      /* Caso não tenha o atributo customizado retorna o valor padrão convertido */
      return enumerator.ToString()[0];
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="enumType"></param>
    /// <returns></returns>
    public static Dictionary<string, string> GetDataSource(this Type enumType)
    {
      // Maps StringValue.Value to Description; fields without the attribute are skipped.
      var result = new Dictionary<string, string>();

      var fieldInfoCollection = enumType.GetFields();

      foreach (var field in fieldInfoCollection)
      {
        var attr = AttributeHelper.GetAttribute<StringValueAttribute>(field);
        // When two fields share a value, the first one wins.
        if (attr != null && !result.ContainsKey(attr.Value))
          result.Add(attr.Value, attr.Description);
      }

      return result;
    }

    /// <summary>
    /// Returns the boxed enum member whose StringValue matches exactly (case-sensitive), or null.
    /// </summary>
    public static object GetItemByValue(this Type enumeratorType, string value)
    {
      var fieldInfoCollection = enumeratorType.GetFields();

      return fieldInfoCollection.Select(f => new { fieldInfo = f, attr = AttributeHelper.GetAttribute<StringValueAttribute>(f) })
        .Where(t => t.attr != null && t.attr.Value == value)
        .Select(t => t.fieldInfo).Select(f => Enum.ToObject(f.FieldType, f.GetRawConstantValue()))
        .FirstOrDefault();
    }

    /// <summary>
    ///   Obtém a descrição associada ao tipo do enum.
    /// </summary>
    /// <param name="enumType"> Instância do tipo do enum. </param>
    /// <param name="enumItem"> Instância do enum. </param>
    /// <returns> Descrição associada ao enum. </returns>
    public static string GetItemDescription(this Type enumType, string enumItem)
    {
      // An unknown member name returns null from GetField, which is passed on to AttributeHelper.
      var attr = AttributeHelper.GetAttribute<StringValueAttribute>(enumType.GetField(enumItem));
      return attr != null ? attr.Description : null;
    }

    /// <summary>
    ///   Obtém o valor associado ao tipo da instância do enum.
    /// </summary>
    /// <param name="enumItem"> Instância do enum. </param>
    /// <returns> Valor associado ao tipo de enum informado. </returns>
    public static string GetItemValue(object enumItem)
    {
      var type = enumItem.GetType();
      var value = enumItem.ToString();

      var fieldInfoCollection = type.GetFields();

      // An enum always has at least "value__"; this check matters only for non-enum objects.
      if (!fieldInfoCollection.Any())
        return null;

      // "value__" is excluded because it holds the instance's underlying value and would match by
      // value rather than by name.
      return fieldInfoCollection.Where(f => f.Name != "value__")
        .Select(f => new { field = f, fieldValue = f.GetValue(enumItem) })
        .Where(t => t.fieldValue.ToString() == value)
        .Select(t => AttributeHelper.GetAttribute<StringValueAttribute>(t.field))
        .Select(attr => attr != null ? attr.Value : null).FirstOrDefault();
    }

    /// <summary>
    ///   Obtém a lista retornada pelo tipo do enum.
    /// </summary>
    /// <param name="enumType"> Instância do tipo do enum. </param>
    /// <returns> Lista de StringValueAttribute associada ao tipo do enum. </returns>
    public static IList GetList(this Type enumType, bool insertEmptyRow = false)
    {
      // Anonymous items with Description and Value properties, suited to binding a data source.
      var myEnumList = new List<dynamic>();
      FieldInfo[] fieldInfoArray = enumType.GetFields();

      // An optional blank first row, e.g. for a combo box with no selection.
      if (insertEmptyRow)
        myEnumList.Add(new { Description = string.Empty, Value = string.Empty });

      foreach (var attr in fieldInfoArray.Select(field => AttributeHelper.GetAttribute<StringValueAttribute>(field)).Where(attr => attr != null))
        myEnumList.Add(new { Description = attr.Description, Value = attr.Value });

      return myEnumList;
    }

    #endregion Static Methods
  }
}
