/*
 * Turns resume text about years of work experience into an integer. ParseYearsOfWorkExperience
 * tries three things in order: a plain integer, then the first regex, whose matches are read as
 * integers, and only if that finds nothing the second regex. A match of the second regex goes to
 * ConvertChinese2Number, which reads Chinese numerals right to left using digit values from Number
 * and multipliers from Unit.
 */
using Daldezo.ResumeParse.Common;
using System;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.Service.Common
{
    public class FieldConverter
    {
        private static Regex workYearRegex = new Regex("WORK_YEAR_PATTERN");

        private static Regex workYearRegex2 = new Regex("CHINESE_WORK_YEAR_PATTERN");
        /// <summary>
        /// 简历解析工作年限
        /// </summary>
        public static bool ParseYearsOfWorkExperience(string str, out int yearsOfWorkExperience)
        {
            // Empty input leaves 0 here, but a failed match loop can leave the last parsed value
            // in the out parameter.
            yearsOfWorkExperience = 0;
            if (string.IsNullOrWhiteSpace(str))
            {
                return false;
            }

            int intTemp;
            // A whole-number string returns at once, so it never reaches the range check at the
            // end.
            if (int.TryParse(str, out intTemp))
            {
                yearsOfWorkExperience = intTemp;
                return true;
            }
            else
            {
                var match = workYearRegex.Match(str);
                if (match.Success)
                {
                    // The first match in [0, 60) wins; for example, matches 99 then 8 give 8. If
                    // no match fits, the method fails without trying the second pattern.
                    while (match.Success)
                    {
                        yearsOfWorkExperience = int.Parse(match.Value);
                        if (yearsOfWorkExperience >= 0 && yearsOfWorkExperience < 60)
                        {
                            return true;
                        }

                        match = match.NextMatch();
                    }

                    return false;
                }
                else
                {
                    var match2 = workYearRegex2.Match(str);
                    if (match2.Success)
                    {
                        // A failed conversion gives -1, which the range check below rejects.
                        yearsOfWorkExperience = (int)ConvertChinese2Number(match2.Value);
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // This range is 0 to 60 inclusive, one wider than the loop's check above.
            if (yearsOfWorkExperience < 0 || yearsOfWorkExperience > 60)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 中文数字换阿拉伯数字
        /// </summary>
        public static long ConvertChinese2Number(string chineseStr)
        {
            try
            {
                // 先去掉某些中文的噪音
                chineseStr = Regex.Replace(chineseStr.Replace('两', '二'), @"[零|个]+", "");

                // Example 一千二百万, read from the end: 万 sets sectionUnit 10000, 百 sets subUnit 100,
                // 二 adds 10000*100*2, 千 raises subUnit to 1000, and 一 adds 10000000, for a total
                // of 12000000.
                long total = 0L;
                long sectionUnit = 1L;
                long subUnit = 1L;
                long unit = 1L;
                for (int i = chineseStr.Length - 1; i > -1; i--)
                {
                    unit = new Unit()[chineseStr[i]];
                    // A unit larger than any seen so far starts a new section and resets the inner
                    // multiplier.
                    if (unit > sectionUnit)
                    {
                        sectionUnit = unit;
                        subUnit = 1L;
                    }
                    else if (unit > subUnit)
                    {
                        subUnit = unit;
                    }
                    else
                    {
                        total += sectionUnit * subUnit * new Number()[chineseStr[i]];
                    }
                }

                // A leading unit has an implied one, so 十五 gives 5 plus 10*1 = 15.
                if (unit > 1L)
                {
                    total += sectionUnit * subUnit;
                }
                return total;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// 中文数字
    /// </summary>
    struct Number
    {
        /// <summary>
        /// Any character that is not a digit gives -1, so it subtracts from the total.
        /// </summary>
        public int this[char c]
        {
            get
            {
                switch (c)
                {
                    case '一': return 1;
                    case '二': return 2;
                    case '三': return 3;
                    case '四': return 4;
                    case '五': return 5;
                    case '六': return 6;
                    case '七': return 7;
                    case '八': return 8;
                    case '九': return 9;
                    case '零': return 0;
                }
                return -1;
            }
        }
    }
    /// <summary>
    /// 转化单位
    /// </summary>
    struct Unit
    {
        /// <summary>
        /// Every character that is not a unit, digits included, counts as unit 1, which sends it to
        /// the digit branch.
        /// </summary>
        public int this[char c]
        {
            get
            {
                switch (c)
                {
                    case '十': return 10;
                    case '百': return 100;
                    case '千': return 1000;
                    case '万': return 10000;
                    case '亿': return 100000000;
                }
                return 1;
            }
        }
    }
}
