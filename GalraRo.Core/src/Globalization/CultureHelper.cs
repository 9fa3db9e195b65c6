/*
 * Builds a sorted list of region display names, with no duplicates, from the specific cultures
 * installed on the machine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GalraRo.Core.Globalization
{
    public static class CultureHelper
    {
        public static List<string> GetCountryList()
        {
            var listaRegioes = new List<string>();
            foreach (CultureInfo cultureInfo in CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures))
            {
                if (cultureInfo.IsNeutralCulture == false)
                {
                    try
                    {
                        // Cultures whose LCID cannot form a RegionInfo throw, and the empty catch
                        // skips them.
                        RegionInfo region = new RegionInfo(cultureInfo.LCID);
                        if (!listaRegioes.Contains(region.DisplayName))
                            listaRegioes.Add(region.DisplayName);
                    }
                    catch { }
                }
            }


            // Sorting uses the default string comparer for the current culture.
            return listaRegioes.OrderBy(c => c).ToList();
        }
    }
}
