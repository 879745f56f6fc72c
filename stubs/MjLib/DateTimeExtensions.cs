// Stand-in for the vendor's DateTime extension methods in MjLib (see README).
using System;

namespace MjLib
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// 그 달의 1일 (0시)
        /// </summary>
        public static DateTime FirstDayOfMonth(this DateTime _date)
        {
            return new DateTime(_date.Year, _date.Month, 1);
        }

        /// <summary>
        /// 그 달의 마지막 날 (0시)
        /// </summary>
        public static DateTime LastDayOfMonth(this DateTime _date)
        {
            return new DateTime(_date.Year, _date.Month, DateTime.DaysInMonth(_date.Year, _date.Month));
        }
    }
}
