using System;

namespace GalraRo.Core.Enums
{
  /// <summary>
  /// Placed on enum members; GetCharValue and EnumHelper read it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public sealed class StringValueAttribute : Attribute
  {
    public StringValueAttribute()
    {
    }

    public StringValueAttribute(string value)
    {
      this.Value = value;
    }

    public StringValueAttribute(string value, string description)
    {
      this.Value = value;
      this.Description = description;
    }

    public string Description { get; set; }

    public string Value { get; set; }

    #region Static Methods

    /// <summary>
    /// Obtém a descrição do enum StringValueAttribute
    /// </summary>
    /// <param name="enumType">Tipo do enum</param>
    /// <param name="item">Item do enum: Nome do atributo ou valor string</param>
    /// <returns>Descrição ou string vazia caso não tenha descrição para o item</returns>
    public static string GetDescription(Type enumType, object item)
    {
      // Returns empty when the member has no attribute; an attribute without a description returns
      // null.
      string result = string.Empty;

      /* Obtém os atributos */
      var attributeArray = (StringValueAttribute[])enumType.GetField(item.ToString()).GetCustomAttributes(typeof(StringValueAttribute), false);

      /* Caso tenha atributos */
      if (attributeArray.Length != 0)
      {
        var attribute = attributeArray[0];
        result = attribute.Description;
      }
      return result;
    }

    #endregion Static Methods
  }
}
