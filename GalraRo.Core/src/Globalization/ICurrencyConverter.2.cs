/*
 * Spells out a currency amount, given as text or decimal, in words.
 */
namespace GalraRo.Core.Globalization
{
    interface ICurrencyConverter
    {
        string GetCurrencyInWords(string value);
        string GetCurrencyInWords(decimal valor);
    }
}
