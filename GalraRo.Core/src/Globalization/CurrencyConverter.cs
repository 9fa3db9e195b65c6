/*
 * Spells out a monetary amount in words for a given culture. It looks up the ICurrencyConverter
 * type name registered under the culture's name in this assembly's Converters resource, then hands
 * the amount to an instance of that type.
 */
using System.Globalization;
using GalraRo.Core.Extensions;
using GalraRo.Core.IO;
using GalraRo.Core.Reflection;

namespace GalraRo.Core.Globalization
{
    public static class CurrencyConverter
    {
        public static string GetCurrencyInWords(this string value)
            => value.ToDecimal().GetCurrencyInWords(CultureInfo.CurrentCulture);

        public static string GetCurrencyInWords(this string value, CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
                return string.Empty;

            return value
                .ToDecimal()
                .GetCurrencyInWords(cultureInfo);
        }

        public static string GetCurrencyInWords(this decimal valor, CultureInfo cultureInfo)
        {
            string typeName = ResourceHelper.GetResourceValue("GalraRo.Core.Globalization.Converters", cultureInfo.Name);
            // A culture with no entry returns null, while a type that cannot be instantiated
            // returns an empty string.
            if (string.IsNullOrEmpty(typeName))
                return null;

            ICurrencyConverter currencyConverter = TypeHelper.GetInstanceFromTypeName<ICurrencyConverter>(typeName);

            if (currencyConverter == null)
                return string.Empty;

            return currencyConverter.GetCurrencyInWords(valor);
        }
    }
}
