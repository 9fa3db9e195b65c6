/*
 * Extension methods that format quantities and prices as strings, taking the number of decimal
 * places from system parameters and using the current culture's "N" number format.
 */
using System;
using GalraRo.Entidades.Comum;

namespace GalraRo.Utils
{
    public static class OrcamentoUtil
    {
        public static string FormatarQuantidade(this double quantidade)
        {
            string mascaraQuantidade = Parametro.Obter("ORCAMENTO_MASCARA_QUANTIDADE");
            // Decimal places are the characters after the first comma in the mask; for example,
            // the mask "0,000" gives 3. A mask without a comma gives 0, and an absent mask gives
            // 2.
            int casasDecimais = !string.IsNullOrEmpty(mascaraQuantidade)
                                    ? (mascaraQuantidade.IndexOf(",") != -1
                                           ? mascaraQuantidade.Length - (mascaraQuantidade.IndexOf(",") + 1)
                                           : 0)
                                    : 2;

            return quantidade.ToString("N" + casasDecimais);
        }

        public static string FormatarPrecoVenda(this double preco)
        {
            int casasDecimais = Parametro.Obter<int>("CASAS_DECIMAIS_PRECO_VENDA");
            // Uses at least two decimals: a parameter of 0 or 1 still formats with 2, while 4
            // gives 4.
            return preco.ToString("N" + Math.Max(casasDecimais, 2));
        }

        public static string FormatarPrecoCompra(this double preco)
        {
            int casasDecimais = Parametro.Obter<int>("NDECPRUNIE");
            return preco.ToString("N" + Math.Max(casasDecimais, 2));
        }
    }
}
