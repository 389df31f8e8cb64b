/*
 * Turns free-form date text into DateTime values through two independent paths that share only the
 * static regexes, lookup tables and DefaultDateTime. ParseDate works by pattern: it takes a year
 * with a regex and cuts it out of the text, then finds a month by English name or by number in
 * what is left, then finds a day. It clamps the day to a per-month table and returns
 * DateTime.MinValue on blank input or any exception. TryParseDateTime first tries the framework
 * parser, then year heuristics, then keyword and configured "now" lists. Every fallback it takes
 * passes through GetValidDateTime, which raises results to DefaultDateTime.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.Common.Util
{

    public class DateTimeConverter
    {
        //被识别为当前的字符串集合
        static readonly string[] currentTimeStrs = { "现在", "至今", "今年", "今月", "今日", "Now", "Today" };
        /// <summary>
        /// 月份和英文单词的匹配
        /// </summary>
        static readonly Dictionary<string, int> monthDict = new Dictionary<string, int>() {
                {"jan",1},{"feb",2},{"mar",3},
                {"apr",4},{"may",5},{"jun",6},
                {"jul",7},{"aug",8},{"sep",9},
                {"oct",10},{"nov",11},{"dec",12}
            };
        /// <summary>
        /// Day ceilings used to clamp parsed days; February is always 28, so "2020年2月29日" comes out
        /// as 2020-02-28.
        /// </summary>
        static readonly Dictionary<int, int> monthDaysDict = new Dictionary<int, int>(){
                {1,31},{2,28},{3,31},
                {4,30},{5,31},{6,30},
                {7,31},{8,31},{9,30},
                {10,31},{11,30},{12,31}
            };
        /// <summary>
        /// 长日期匹配
        /// </summary>
        static readonly Regex longYearRegex = new Regex(@"[12][0-9]{3}", RegexOptions.Compiled);
        /// <summary>
        /// 短日期匹配
        /// </summary>
        static readonly Regex shortYearRegex = new Regex(@"(?<=^|[^0-9])[4-9][0-9](?=年|[0-9]|获|$)", RegexOptions.Compiled);
        /// <summary>
        /// 整数月份匹配
        /// </summary>
        static readonly Regex intMonthRegex = new Regex(@"(?<=^|[^0-9])(0?[1-9]|10|11|12)(?=月|$|[^0-9])", RegexOptions.Compiled);
        /// <summary>
        /// 字符月份匹配
        /// </summary>
        static readonly Regex strMonthRegex = new Regex(@"(january|jan|feburary|feb|march|mar|april|apr|may|june|june|july|jul|august|aug|september|sep|october|oct|november|nov|december|dec)\s*.?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// 日期匹配
        /// </summary>
        static readonly Regex dayRegex = new Regex(@"(?<=^|[^0-9])(3[0-1]|2[0-9]|0?[1-9])(?=日|号|$|[^0-9])", RegexOptions.Compiled);

        /// <summary>
        /// 年份匹配
        /// </summary>
        static Regex YearRegex = new Regex(@"((^|[^0-9])四五|六)");

        /// <summary>
        /// Serves as both the fallback and the lower bound in GetValidDateTime; it is a writable
        /// public static, so assigning it changes what TryParseDateTime returns for every caller.
        /// </summary>
        public static DateTime DefaultDateTime = new DateTime(1900, 1, 1);

        /// <summary>
        /// 解析时间字符串
        /// </summary>
        /// <param name="time">待解析的时间字符串</param>
        /// <returns>解析出的时间</returns>
        public static DateTime ParseDate(string time)
        {
            // Starts as default(DateTime), 0001-01-01, which is what blank input and any caught
            // exception return.
            DateTime result = new DateTime();
            try
            {
                #region 判断存在性
                //是否存在时间
                if (string.IsNullOrWhiteSpace(time))
                {
                    return result;
                }
                //时间是否和当前的时间是等值的
                if (currentTimeStrs.Any(r => time.IndexOf(r, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    // Any keyword found as a substring, ignoring case, yields the fixed value
                    // 2049-12-31 rather than the clock time.
                    result = new DateTime(2049, 12, 31);
                    return result;
                }
                #endregion
                #region 数据解析
                int y = 2000;
                string newTimeStr = time;
                // A four-digit year wins, and its first occurrence is removed so its digits cannot
                // be read again as month or day; "2015.03" gives y=2015 and leaves ".03".
                if (longYearRegex.IsMatch(time))
                {
                    int.TryParse(longYearRegex.Match(time).Value, out y);
                    newTimeStr = longYearRegex.Replace(time, "", 1);
                }
                else
                {
                    // With no short-year match, TryParse on the empty string sets y to 0, giving
                    // 2000. Matches 50–99 map to 19xx and 40–49 to 20xx, so "98年5月" gives 1998 and
                    // leaves "年5月".
                    int.TryParse(shortYearRegex.Match(time).Value, out y);
                    y += y >= 50 ? 1900 : 2000;
                    newTimeStr = shortYearRegex.Replace(time, "", 1);
                }
                //开始初始化
                int day = 1;
                int month = 1;
                string monthStr = newTimeStr;
                Match m = strMonthRegex.Match(newTimeStr);
                if (m.Success)
                {
                    // The first three letters, lowercased, index monthDict: "March" becomes "mar",
                    // which gives 3.
                    month = monthDict[m.Value.Substring(0, 3).ToLower()];
                    //替换掉月份前缀字符
                    monthStr = strMonthRegex.Replace(monthStr, "", 1);
                }
                else
                {
                    //识别为数值月份
                    m = intMonthRegex.Match(newTimeStr);
                    // Accepts 1–12, optionally zero-padded, only where no other digit touches it;
                    // the first match is removed so the day search cannot reuse it.
                    if (m.Success)
                    {
                        int.TryParse(m.Value, out month);
                        monthStr = intMonthRegex.Replace(monthStr, "", 1);
                    }
                }
                //识别日
                if (monthStr != newTimeStr)
                {
                    // Reached only when a month token was removed; otherwise month and day stay 1,
                    // so "2015" alone gives 2015-01-01.
                    var dayMatch = dayRegex.Match(monthStr);
                    if (dayMatch.Success)
                    {
                        int.TryParse(dayMatch.Value, out day);
                    }
                }
                // "2015年4月31日" parses day 31, which exceeds April's 30, so the result is
                // 2015-04-30.
                if (day > monthDaysDict[month])
                {
                    day = monthDaysDict[month];
                }
                result = new DateTime(y, month, day);
                #endregion
            }
            catch (Exception e)
            {
                // Logs the innermost exception's message and returns 0001-01-01, the same value
                // blank input produces.
                while (e.InnerException != null) { e = e.InnerException; }
                Console.WriteLine(e.Message);
                result = new DateTime();
            }
            return result;
        }

        public static DateTime TryParseDateTime(string timeString)
        {
            DateTime dateTime;
            if (string.IsNullOrEmpty(timeString))
            {
                // Null or empty text returns DefaultDateTime (1900-01-01), unlike ParseDate's
                // 0001-01-01.
                return GetValidDateTime(null);
            }
            // Parses with the current culture; a parsed date earlier than 1900-01-01 is raised to
            // DefaultDateTime.
            if (DateTime.TryParse(timeString, out dateTime))
            {
                return GetValidDateTime(dateTime);
            }

            #region 1.trim
            var result = timeString.Trim();
            #endregion

            #region 2.extract year
            if (YearRegex.IsMatch(timeString))
            {
                // The match test runs on the raw string but the match itself is taken from the
                // trimmed copy. A two-character match is prefixed in the full string before
                // parsing again, and a four-character match is read directly as a year.
                var matchStr = YearRegex.Match(result).Groups[0].Value;
                if (matchStr.Length == 2)
                {
                    var fullTimeString = timeString;
                    if (matchStr.StartsWith("STR_0") || matchStr.StartsWith("STR_6"))
                    {
                        fullTimeString = fullTimeString.Replace(matchStr, "STR_12" + matchStr);
                    }
                    else
                    {
                        fullTimeString = fullTimeString.Replace(matchStr, "STR_20" + matchStr);
                    }
                    if (DateTime.TryParse(fullTimeString, out dateTime))
                    {
                        return GetValidDateTime(dateTime);
                    }
                }
                else if (matchStr.Length == 4)
                {
                    int year;
                    // Bounds are exclusive, so only 1901–2049 are accepted.
                    if (int.TryParse(matchStr, out year) && year > 1900 && year < 2050)
                    {
                        return new DateTime(year, 1, 1);
                    }
                }
            }
            if (YearRegex.IsMatch(result))
            {
                int year;
                // Succeeds only when the entire trimmed string is an integer within 1901–2049.
                if (int.TryParse(result, out year) && year > 1900 && year < 2050)
                {
                    return new DateTime(year, 1, 1);
                }
            }
            #endregion

            #region 3.current time
            if (timeString.Contains("至今") || timeString.Contains("STR_34") || timeString.Contains("STR_42"))
            {
                // Unlike ParseDate's fixed 2049-12-31, these keywords return the current clock
                // time.
                return DateTime.Now;
            }
            var lowerTimeString = timeString.ToLower();
            if (lowerTimeString.Contains("今日") || lowerTimeString.Contains("今月") || lowerTimeString.Contains("STR_76"))
            {
                return DateTime.Now;
            }
            // Optional comma-separated list from app settings. Each non-empty entry must equal the
            // whole untrimmed input, ignoring case; a missing or blank setting skips this check.
            var configTimeStrs = ConfigurationManager.AppSettings["STR_86"];
            if (!string.IsNullOrWhiteSpace(configTimeStrs))
            {
                foreach (var str in configTimeStrs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (timeString.Equals(str, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return DateTime.Now;
                    }
                }
            }
            #endregion

            return GetValidDateTime(null);
        }

        /// <summary>
        /// Null becomes DefaultDateTime, and any date before it is raised to it; 1899-12-31 gives
        /// 1900-01-01, while later dates pass through unchanged.
        /// </summary>
        private static DateTime GetValidDateTime(DateTime? datetime)
        {
            if (null == datetime)
                return DefaultDateTime;
            if (datetime < DefaultDateTime)
            {
                return DefaultDateTime;
            }

            return datetime.Value;
        }
    }

}
