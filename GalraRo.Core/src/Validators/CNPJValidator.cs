/*
 * Checks a CNPJ by removing ".", "-", "_" and "/", requiring 14 digits and comparing the last two
 * with check digits computed from the first 12 by weighted sums modulo 11.
 */
namespace GalraRo.Core.Validators
{
    using System;

    public static class CNPJValidator
    {
        //Calcula o primeiro e segundo dígitos verificadores do cnpj informado
        private static string CalculaDigitosCnpj(string cnpj)
        {
            string c = cnpj.Substring(0, 12);
            int d, f;
            int i = 0;

            for (int l = 0; l <= 11; l++)
                i += Convert.ToInt32(c.Substring(l, 1)) * Convert.ToInt32("6543298765432".Substring(l + 1, 1));
            // A remainder of 0 or 1 gives 0, otherwise 11 minus it: sum 100 leaves 1 so d is 0,
            // sum 101 leaves 2 so d is 9.
            if (i % 11 == 0 | i % 11 == 1)
                d = 0;
            else
                d = 11 - (i % 11);

            i = 0;

            for (int l = 0; l <= 11; l++)
                i += Convert.ToInt32(c.Substring(l, 1)) * Convert.ToInt32("6543298765432".Substring(l, 1));

            i += d * 2;

            if (i % 11 == 0 | i % 11 == 1)
                f = 0;
            else
                f = 11 - (i % 11);

            return (d) + (f.ToString());
        }

        public static bool Validate(string cnpj)
        {
            // validação de entrada
            cnpj = cnpj.Replace(".", string.Empty)
                       .Replace("-", string.Empty)
                       .Replace("_", string.Empty)
                       .Replace("/", string.Empty);
            if (cnpj.Length != 14)
                return false;
            foreach (char ch in cnpj)
                if (ch < '0' || ch > '9')
                    return false;

            string digitos = cnpj.Substring(12, 2);
            string digitosCalculados = CalculaDigitosCnpj(cnpj);

            return (digitos == digitosCalculados);
        }
    }
}
