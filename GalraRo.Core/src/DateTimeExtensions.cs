/*
 * Returns midnight of the given day, or that day's last millisecond: the next midnight minus 1 ms,
 * 23:59:59.999. Both results have DateTimeKind.Unspecified.
 */
using System;

namespace GalraRo.Core
{
    public static class DateTimeExtensions
    {
        public static DateTime GetWithoutTime(this DateTime dateTime) =>
            new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);

        public static DateTime ToLastDayTime(this DateTime dateTime)
        {
            var lastDate = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
            return lastDate.AddDays(1).AddMilliseconds(-1);
        }
    }
}
