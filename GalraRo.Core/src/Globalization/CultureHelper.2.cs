/*
 * Builds an alphabetically sorted list of country display names with no duplicates, taken from the
 * specific and installed cultures. Any culture whose RegionInfo cannot be built from its LCID is
 * skipped by the empty catch.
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
      List<string> sCountryList = new List<string>();

      CultureInfo[] objCultureInfoCollectionArray = CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures);

      foreach (CultureInfo objCultureInfo in objCultureInfoCollectionArray)
      {
        // The union with InstalledWin32Cultures can bring in neutral cultures, which have no
        // region.
        if (objCultureInfo.IsNeutralCulture)
          continue;

        try
        {
          RegionInfo objGeoInfo = new RegionInfo(objCultureInfo.LCID);

          if (!sCountryList.Contains(objGeoInfo.DisplayName))
            sCountryList.Add(objGeoInfo.DisplayName);
        }
        catch
        {
        }
      }

      // OrderBy on strings uses the current culture's comparison.
      return sCountryList.OrderBy(c => c).ToList();
    }
  }
}
