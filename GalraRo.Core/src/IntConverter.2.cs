/*
 * Spells out the integer part of a number in Portuguese words, three digits at a time. The value
 * is scaled by 100 and padded to 14 digits. The first twelve digits form the billions, millions,
 * thousands and units groups; the last two are never read. int.MaxValue times 100 has 12 digits,
 * so the padding always fits.
 */
using System;

namespace GalraRo.Core
{
    public static class IntConverter
    {
        public static string ToStringDescription(int value)
        {
            var digito = new string[10] { "", " e um", " e dois", " e três", " e quatro", " e cinco", " e seis", " e sete", " e oito", " e nove" };
            var digito11 = new string[10] { "", " e onze", " e doze", " e treze", " e quatorze", " e quinze", " e dezesseis", " e dezessete", " e dezoito", " e dezenove" };
            var dezena = new string[10] { "", " e dez", " e vinte", " e trinta", " e quarenta", " e cinquenta", " e sessenta", " e setenta", " e oitenta", " e noventa" };
            var centena = new string[10] { "", " e cento", " e duzentos", " e trezentos", " e quatrocentos", " e quinhentos", " e seiscentos", " e setecentos", " e oitocentos", " e novecentos" };
            var grupoPlural = new string[4] { " bilhões", " milhões", " mil", "" };
            var grupoSingular = new string[4] { " bilhão", " milhão", " mil", "" };

            var resultado = "";
            // Example: 1234 becomes 00000000123400, which gives the groups 000, 000, 001 and 234.
            var grupo = Convert.ToInt64(decimal.Truncate((decimal)value * 100)).ToString().PadLeft(14, '0').ToString();
            if (long.Parse(grupo.Substring(0, 12)) > 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    var valormil = grupo.Substring(i * 3, 3);
                    // Each nonzero group adds words prefixed with " e ". Exactly 100 is cem, 11 to
                    // 19 use the teen table, and any other value is hundreds plus tens plus units.
                    // So 001 becomes " e um mil" and 234 becomes " e duzentos e trinta e quatro".
                    if (int.Parse(valormil) != 0)
                    {
                        if (int.Parse(valormil.Substring(0, 3)) == 100)
                            resultado += " e cem";
                        else
                        {
                            resultado += centena[int.Parse(valormil.Substring(0, 1))];
                            if (int.Parse(valormil.Substring(1, 2)) > 10 && int.Parse(valormil.Substring(1, 2)) < 20)
                                resultado += digito11[int.Parse(valormil.Substring(2, 1))];
                            else
                            {
                                resultado += dezena[int.Parse(valormil.Substring(1, 1))];
                                resultado += digito[int.Parse(valormil.Substring(2, 1))];
                            }
                        }

                        // A group value of 1 takes the singular suffix, as in um milhão; any
                        // larger value takes the plural.
                        if (int.Parse(valormil) > 1)
                            resultado += grupoPlural[i];
                        else
                            resultado += grupoSingular[i];
                    }
                }
            }

            if (resultado != "")
                resultado = resultado.Substring(3, 1).ToUpper() + resultado.Substring(4);
            else
                resultado = "Nada";

            return resultado;
        }
    }
}
