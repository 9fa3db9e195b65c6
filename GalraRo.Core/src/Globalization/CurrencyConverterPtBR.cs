/*
 * Brazilian Portuguese amount-to-words converter. The value is turned into whole cents and split
 * into three-digit groups for billions, millions, thousands and units, plus two cent digits; each
 * nonzero group is then spelled from word tables. Every word piece starts with a joining " e ";
 * the leading one is stripped at the end and the next letter is capitalised.
 */
using System;

namespace GalraRo.Core.Globalization
{
    public class CurrencyConverterPtBR : ICurrencyConverter
    {
        public string GetCurrencyInWords(string value)
        {
            return GetCurrencyInWords(Convert.ToDecimal(value));
        }

        public string GetCurrencyInWords(decimal valor)
        {
            String[] unidade = { "", " e um", " e dois", " e três", " e quatro", " e cinco", " e seis", " e sete", " e oito", " e nove" };
            String[] dezenaDe11a19 = {
        "", " e onze", " e doze", " e treze", " e quatorze",
        " e quinze", " e dezesseis", " e dezessete", " e dezoito", " e dezenove"
    };
            String[] dezena = {
        "", " e dez", " e vinte", " e trinta", " e quarenta", " e cinquenta",
        " e sessenta", " e setenta", " e oitenta", " e noventa"
    };
            String[] centena = {
        "", " e cento", " e duzentos", " e trezentos", " e quatrocentos",
        " e quinhentos", " e seiscentos", " e setecentos", " e oitocentos", " e novecentos"
    };
            String[] escala = { " bilhões", " milhões", " mil", "" };
            String[] escalaSingular = { " bilhão", " milhão", " mil", "" };
            String porExtenso = "";

            string valorEmCentavos;
            string numeroAssociado;
            // Truncates to cents rather than rounding, then pads to 14 digits, so only amounts
            // below one trillion fit the layout. For example, 1234.56 becomes 00000000123456,
            // giving groups 000, 000, 001 and 234 and cents 56.
            valorEmCentavos = Convert.ToInt64(Decimal.Truncate(valor * 100m)).ToString().PadLeft(14, '0');

            if (Int64.Parse(valorEmCentavos.Substring(0, 12)) > 0)
            {
                for (int i = 0; i < 4; i += 1)
                {
                    numeroAssociado = valorEmCentavos.Substring(i * 3, 3);
                    if (int.Parse(numeroAssociado) != 0)
                    {
                        // Exactly 100 gets its own word because the hundreds-table entry for 1 is
                        // the prefix form used before tens and units.
                        if (int.Parse(numeroAssociado.Substring(0, 3)) == 100)
                            porExtenso = porExtenso + " e cem";
                        else
                        {
                            porExtenso = porExtenso + centena[int.Parse(numeroAssociado.Substring(0, 1))];
                            // Tens strictly between 10 and 20 use the teens table; 10 itself, and
                            // values of 20 and above, use the tens table plus the units table.
                            if ((int.Parse(numeroAssociado.Substring(1, 2)) > 10) & (int.Parse(numeroAssociado.Substring(1, 2)) < 20))
                                porExtenso = porExtenso + dezenaDe11a19[int.Parse(numeroAssociado.Substring(2, 1))];
                            else
                            {
                                porExtenso = porExtenso + dezena[int.Parse(numeroAssociado.Substring(1, 1))];
                                porExtenso = porExtenso + unidade[int.Parse(numeroAssociado.Substring(2, 1))];
                            }
                        }
                        // A group equal to 1 takes the singular scale word, and the units group
                        // (234 in the example) takes the empty scale word.
                        if (int.Parse(numeroAssociado) > 1)
                            porExtenso = porExtenso + escala[i];
                        else
                            porExtenso = porExtenso + escalaSingular[i];
                    }
                }
                // The currency noun depends on the whole reais value, so 1234 takes the plural.
                if (Int64.Parse(valorEmCentavos.Substring(0, 12)) > 1)
                    porExtenso = porExtenso + " reais";
                else
                    porExtenso = porExtenso + " real";
            }

            numeroAssociado = valorEmCentavos.Substring(12, 2);
            if (int.Parse(numeroAssociado) > 0)
            {
                if (int.Parse(numeroAssociado.Substring(0, 2)) > 10 && int.Parse(numeroAssociado.Substring(0, 2)) < 20)
                    porExtenso = porExtenso + dezenaDe11a19[int.Parse(numeroAssociado.Substring(1, 1))];
                else
                {
                    porExtenso = porExtenso + dezena[int.Parse(numeroAssociado.Substring(0, 1))];
                    porExtenso = porExtenso + unidade[int.Parse(numeroAssociado.Substring(1, 1))];
                }

                if (int.Parse(numeroAssociado) > 1)
                    porExtenso = porExtenso + " centavos";
                else
                    porExtenso = porExtenso + " centavo";
            }

            // For 1234.56 the pieces join to " e um mil e duzentos e trinta e quatro reais e
            // cinquenta e seis centavos". Dropping the first three characters and uppercasing the
            // next one gives the result, and a zero amount gives Nada.
            if (porExtenso != "")
                porExtenso = porExtenso.Substring(3, 1).ToUpper() + porExtenso.Substring(4);
            else
                porExtenso = "Nada";

            return porExtenso;
        }
    }
}
