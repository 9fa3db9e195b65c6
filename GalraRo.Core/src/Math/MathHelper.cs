/*
 * Rounds decimals upward to a chosen number of places, and sums one named field across the items
 * of any enumerable by reading it through reflection.
 */
using GalraRo.Core.Reflection;
using System.Collections;

namespace GalraRo.Core.Math
{
    public static class MathHelper
    {
        /// <summary>
        /// Rounds toward positive infinity, not to the nearest value: 1.231 with 2 places gives
        /// Ceiling(123.1)/100 = 1.24, and -1.239 gives Ceiling(-123.9)/100 = -1.23.
        /// </summary>
        public static decimal Arredondar(decimal valor, int decimais)
        {
            var res = (decimal)System.Math.Pow(10, decimais);
            return System.Math.Ceiling(valor * res) / res;
        }

        public static double SomarLista(this IEnumerable list, string campo)
        {
            if (list is null)
                return 0;

            var valor = 0.0;

            foreach (var item in list)
            {
                var valorCampo = PropertyHelper.GetPropertyValue(item, campo);
                // A null field value, or text that double.TryParse rejects, adds zero instead of
                // failing, and a null list returns 0.
                valor += valorCampo is null || !double.TryParse(valorCampo.ToString(), out var valorConvertido)
                       ? 0
                       : valorConvertido;
            }

            return valor;
        }
    }
}
