/*
 * Spells a decimal amount as Brazilian Portuguese words for reais and centavos. It also chooses a
 * converter for a culture through a resource lookup. The static extensions read a type name from
 * the Converters resource via ResourceHelper, create an ICurrencyConverter with TypeHelper and
 * call it. CurrencyConverterPtBR does the spelling.
 */
using System.Globalization;

using GalraRo.Core.IO;
using GalraRo.Core.Reflection;

namespace GalraRo.Core.Globalization
{
  public class CurrencyConverterPtBR : ICurrencyConverter
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public string GetCurrencyInWords(string value)
    {
      // Convert.ToDecimal parses the string with the current culture.
      return GetCurrencyInWords(System.Convert.ToDecimal(value));
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="valor"></param>
    /// <returns></returns>
    public string GetCurrencyInWords(decimal valor)
    {
      string[] num1 = { "", " e um", " e dois", " e trez", " e quatro", " e cinco", " e seis", " e sete", " e oito", " e nove" };
      string[] num2 = { "", " e onze", " e doze", " e treze", " e quatorze", " e quinze", " e dezesseis", " e dezessete", " e dezoito", " e dezenove" };
      string[] num3 = { "", " e dez", " e vinte", " e trinta", " e quarenta", " e cinquenta", " e sessenta", " e setenta", " e oitenta", " e noventa" };
      string[] num4 = { "", " e cento", " e duzentos", " e trezentos", " e quatrocentos", " e quinhentos", " e seiscentos", " e setecentos", " e oitocentos", " e novecentos" };
      string[] extension = { " bilhões", " milhões", " mil", "" };
      string[] extensionSinguler = { " bilhão", " milhão", " mil", "" };
      string num = "";

      // The amount becomes whole centavos, truncated rather than rounded, and is padded to 14
      // digits. The first 12 digits are reais in four groups of three (billions, millions,
      // thousands, units), and the last 2 are centavos. Example: 1234.56 becomes 123456, then
      // "00000000123456".
      var aux = string.Format("{0}", System.Convert.ToInt64(System.Math.Truncate(valor * 100))).PadLeft(14, '0');
      string val;

      if (long.Parse(aux.Substring(0, 12)) > 0)
      {
        for (int i = 0; i < 4; i++)
        {
          val = aux.Substring(i * 3, 3);
          if (int.Parse(val) != 0)
          {
            // A group of exactly 100 reads "cem" instead of "cento".
            if (int.Parse(val.Substring(0, 3)) == 100) num += " e cem";
            else
            {
              num += num4[int.Parse(val.Substring(0, 1))];
              // Values from 11 to 19 use num2, indexed by the units digit. An exact 10 falls to
              // the else branch and reads "dez" from num3.
              if (int.Parse(val.Substring(1, 2)) > 10 && int.Parse(val.Substring(1, 2)) < 20) num += num2[int.Parse(val.Substring(2, 1))];
              else
              {
                num += num3[int.Parse(val.Substring(1, 1))];
                num += num1[int.Parse(val.Substring(2, 1))];
              }
            }
            // Example 1234.56: group "001" adds " e um mil" and group "234" adds " e duzentos e
            // trinta e quatro".
            if (int.Parse(val) > 1) num += extension[i]; else num += extensionSinguler[i];
          }
        }
        // The singular "real" is used only when the whole part is exactly 1.
        if (long.Parse(aux.Substring(0, 12)) > 1) num += " reais"; else num += " real";
      }

      // The cents of 1234.56 are "56": " e cinquenta e seis centavos".
      val = aux.Substring(12, 2);
      if (int.Parse(val) > 0)
      {
        if (int.Parse(val.Substring(0, 2)) > 10 && int.Parse(val.Substring(0, 2)) < 20) num += num2[int.Parse(val.Substring(1, 1))];
        else
        {
          num += num3[int.Parse(val.Substring(0, 1))];
          num += num1[int.Parse(val.Substring(1, 1))];
        }
        if (int.Parse(val) > 1) num += " centavos";
        else num += " centavo";
      }

      // Every fragment starts with " e ", so dropping three characters removes the leading
      // conjunction before the first letter is capitalized. This gives "Um mil e duzentos e trinta
      // e quatro reais e cinquenta e seis centavos"; zero gives "Nada".
      if (num != "") num = num.Substring(3, 1).ToUpper() + num.Substring(4);
      else num = "Nada";

      return num;
    }
  }

  public static class CurrencyConverter
  {
    public static string GetCurrencyInWords(this string value) 
    {
      // Chooses the converter from CultureInfo.CurrentCulture.
      return GetCurrencyInWords(value.ToDecimal(), CultureInfo.CurrentCulture);
    }

    public static string GetCurrencyInWords(this string value, CultureInfo cultureInfo)
    {
      if (cultureInfo == null)
        return string.Empty;

      return GetCurrencyInWords(value.ToDecimal(), cultureInfo);
    }

    public static string GetCurrencyInWords(this decimal valor, CultureInfo cultureInfo)
    {
      // The key is the culture name. A missing entry returns null here, while a failed instance
      // creation returns an empty string.
      string resourceValue = ResourceHelper.GetResourceValue("GalraRo.Core.Globalization.Converters", cultureInfo.Name);

      if (string.IsNullOrEmpty(resourceValue))
        return null;

      ICurrencyConverter instance = TypeHelper.GetInstanceFromTypeName<ICurrencyConverter>(resourceValue);

      if (instance == null)
        return string.Empty;

      return instance.GetCurrencyInWords(valor);
    }
  }
}
