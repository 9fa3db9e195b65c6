/*
 * Spells a whole number out in Portuguese words, as for amounts of money, working through
 * billions, millions, thousands and units in that order. The number is scaled by 100 and padded to
 * 14 digits, so the last two digits are an always-zero cents part and the first twelve form four
 * three-digit groups. Each word is appended with a leading " e ", and the first one is stripped
 * and capitalised at the end; zero yields "Nada".
 */
using System;

namespace GalraRo.Core
{
    /// <summary>
    /// Classe para converter tipos
    /// </summary>
    public static class IntConverter
    {

        /// <summary>
        /// Converte um número em string para exibicao em moeda
        /// </summary>
        /// <param name="value">valor a ser convertido</param>
        public static String ToStringDescription(int value)
        {
            // Every entry starts with " e " so the pieces can be concatenated directly; index is
            // the digit in that position.
            String[] und = { "", " e um", " e dois", " e três", " e quatro", " e cinco", " e seis", " e sete", " e oito", " e nove" };
            String[] dez = { "", " e onze", " e doze", " e treze", " e quatorze", " e quinze", " e dezesseis", " e dezessete", " e dezoito", " e dezenove" };
            String[] dz = { "", " e dez", " e vinte", " e trinta", " e quarenta", " e cinquenta", " e sessenta", " e setenta", " e oitenta", " e noventa" };
            String[] cem = { "", " e cento", " e duzentos", " e trezentos", " e quatrocentos", " e quinhentos", " e seiscentos", " e setecentos", " e oitocentos", " e novecentos" };
            // Indexed by group position i: 0 billions, 1 millions, 2 thousands, 3 units, which has
            // no suffix.
            String[] plural = { " bilhões", " milhões", " mil", "" };
            String[] singular = { " bilhão", " milhão", " mil", "" };

            String number_value_aux;
            String number_content = "";

            // For example, 1500 becomes 150000 and then "00000000150000"; the trailing "00" is the
            // cents part and is never spelled out.
            String number_value = Convert.ToInt64(Decimal.Truncate((decimal)value * 100)).ToString().PadLeft(14, '0');
            // Only the twelve integer digits are checked, so a zero value skips the loop and ends
            // as "Nada".
            if (Int64.Parse(number_value.Substring(0, 12)) > 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    // For 1500 the groups are "000", "000", "001" and "500".
                    number_value_aux = number_value.Substring(i * 3, 3);
                    if (Int32.Parse(number_value_aux) != 0)
                    {
                        // Exactly 100 needs the word "cem" instead of "cento", which is used only
                        // when tens or units follow.
                        if (Int32.Parse(number_value_aux.Substring(0, 3)) == 100)
                        {
                            number_content += " e cem";
                        }
                        else
                        {
                            number_content += cem[Int32.Parse(number_value_aux.Substring(0, 1))];
                            // Values 11 to 19 have their own words, picked by the units digit (13
                            // gives " e treze"); 10 falls through to dz[1], " e dez".
                            if (Int32.Parse(number_value_aux.Substring(1, 2)) > 10 && Int32.Parse(number_value_aux.Substring(1, 2)) < 20)
                            {
                                number_content += dez[Int32.Parse(number_value_aux.Substring(2, 1))];
                            }
                            else
                            {
                                number_content += dz[Int32.Parse(number_value_aux.Substring(1, 1))];
                                number_content += und[Int32.Parse(number_value_aux.Substring(2, 1))];
                            }
                        }
                        // A group worth more than 1 takes the plural suffix, so "001" in the
                        // thousands slot gives " e um mil" and "500" gives " e quinhentos".
                        if (Int32.Parse(number_value_aux) > 1)
                        {
                            number_content += plural[i];
                        }
                        else
                        {
                            number_content += singular[i];
                        }
                    }
                }
            }
            if (number_content != "")
            {
                // Skips the three characters of the leading " e " and capitalises the next letter,
                // so " e um mil e quinhentos" becomes "Um mil e quinhentos".
                number_content = number_content.Substring(3, 1).ToUpper() + number_content.Substring(4);
            }
            else
            {
                number_content = "Nada";
            }

            return number_content;
        }


    }
}
