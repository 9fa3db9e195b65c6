/*
 * Numeric helpers: one rounds decimals upward to a given number of places, the other sums a named
 * property across the items of any sequence.
 */
using GalraRo.Core.Reflection;
using System;
using System.Collections.Generic;

namespace GalraRo.Core.Math
{
    public static class MathHelper
    {
        /// <summary>
        /// Scales, takes the ceiling and scales back, so values round toward positive infinity:
        /// 1.231 with 2 decimals gives 123.1, then 124, then 1.24; -1.239 gives -123.9, then -123,
        /// then -1.23.
        /// </summary>
        public static decimal Arredondar(decimal valor, int decimais)
        {
            decimal mul = (decimal)System.Math.Pow(10, decimais);
            decimal parcial = valor * mul;
            decimal parcial2 = System.Math.Ceiling(parcial);
            return parcial2 / mul;
        }
        

        public static double SomarLista(this System.Collections.IEnumerable list, string campo)
        {
            // A null list gives 0; items whose property is null, or whose text does not parse as a
            // double, are skipped rather than failing.
            if (list == null) return 0;

            double total = 0;

            foreach (var obj in list)
            {
                var value = PropertyHelper.GetPropertyValue(obj, campo);

                if (value == null) continue;

                double dValue;
                if (!double.TryParse(value.ToString(), out dValue))
                {
                    continue;
                }

                total += dValue;
            }

            return total;
        }
    }
}
