/*
 * Accepts dates from 1 January 1753 to 31 December 9999, parsing strings with the current culture.
 */
namespace GalraRo.Core.Validators
{
    using System;

    public static class DateValidator
    {
        public static DateTime initialValidDate = new DateTime(1753, 01, 01);
        /// <summary>
        /// This bound is midnight, so a time later on 31 December 9999 fails.
        /// </summary>
        public static DateTime finalValidDate = new DateTime(9999, 12, 31);

        public static bool Validate(string date)
        {
            DateTime d;
            return DateTime.TryParse(date, out d) && Validate(d);
        }

        public static bool Validate(DateTime date)
        {
            return date >= initialValidDate && date <= finalValidDate;
        }
    }
}
