/*
 * Computes the Monday-to-Sunday week that contains a given date, and replaces an unset DateTime
 * with a fixed 1900-01-01 value before it is stored.
 */
using System;

namespace Garlavik.Common {
    public static class DateTimeHelper {
        public static readonly DateTime DefaultDateTime = new DateTime(1900, 1, 1);

        public static void GetWeekDateTime(DateTime date, out DateTime begin, out DateTime end) {
            int DayOfWeek = Convert.ToInt32(date.DayOfWeek.ToString("d"));
            // Sunday (0) is treated as day 7, so a Wednesday (3) steps back 2 days and a Sunday
            // steps back 6; formatting as "yyyy-MM-dd" and parsing again drops the time of day.
            begin = DateTime.Parse(date.AddDays(1 - (DayOfWeek == 0 ? 7 : DayOfWeek)).ToString("yyyy-MM-dd"));
            // The end is the following Sunday at 23:59:59.999.
            end = DateTime.Parse(begin.AddDays(6).ToString("yyyy-MM-dd 23:59:59.999"));
        }

        /// <summary>
        /// 确保将传入的时间符合数据库可存储的要求。对于无时间的情况，将返回一个默认值
        /// </summary>
        public static DateTime ToValidDbDateTime(this DateTime dateTime) {
            if (dateTime.Equals(default(DateTime))) return DefaultDateTime;
            return dateTime;
        }
    }
}
