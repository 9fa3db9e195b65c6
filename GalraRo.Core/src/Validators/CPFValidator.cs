/*
 * Checks a CPF by removing ".", "-" and "_", requiring 11 digits and comparing the last two with
 * check digits computed from the first nine by weighted sums modulo 11.
 */
namespace GalraRo.Core.Validators
{
    using System;

    public static class CPFValidator
    {
        private static string CalculaDigitosCpf(string cpf)
        {
            // Two-digit weights 11 down to 2; the first pass starts at the second pair, weighting
            // nine digits 10 to 2, and the second weights those digits plus d 11 to 2.
            string multiplicadores = "11100908070605040302";
            string cpfCalculado = cpf.Substring(0, 9);
            int d, f, i;

            i = 0;

            for (int l = 0; l <= 8; l++)
                i += Convert.ToInt32(cpfCalculado.Substring(l, 1)) * Convert.ToInt32(multiplicadores.Substring((l + 1) * 2, 2));

            if (i % 11 == 0 | i % 11 == 1)
                d = 0;
            else
                d = 11 - (i % 11);

            cpfCalculado += d;
            i = 0;

            for (int l = 0; l <= 9; l++)
                i += Convert.ToInt32(cpfCalculado.Substring(l, 1)) * Convert.ToInt32(multiplicadores.Substring(l * 2, 2));

            if (i % 11 == 0 | i % 11 == 1)
                f = 0;
            else
                f = 11 - (i % 11);

            // Always two characters, e.g. d 0 and f 7 give "07".
            return Convert.ToInt32(d * 10 + f).ToString("00");
        }

        public static bool Validate(string cpf)
        {
            cpf = cpf.Replace(".", string.Empty).Replace("-", string.Empty).Replace("_", string.Empty);

            if (cpf.Length != 11)
                return false;

            foreach (char c in cpf)
                if (c < '0' || c > '9')
                    return false;

            string digitos = cpf.Substring(9, 2);
            string digitosCalculados = CalculaDigitosCpf(cpf);

            return (digitos == digitosCalculados);
        }
    }
}
