/*
 * Normalizes resume age and date-of-birth text: an age string becomes an int or a January 1 birth
 * date, and a birth-date string becomes a DateTime or an age. Both paths share regexNumber and the
 * 16 to 70 bounds in minAge and maxAge, so any value outside that span counts as a parse failure.
 * TryParseDateTime supplies the DateTime that TryParseToDateOfBirth range-checks, and
 * GetAgeByDateOfBirth relies on that check.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Common.ParseModel;
using Garlavik.Logging;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public class PersonalInfomationFieldHelper
    {
        /// <summary>
        /// Built once with RegexOptions.Compiled and shared by the age and date methods; its
        /// pattern comes from the string lookup.
        /// </summary>
        private static Regex regexNumber = new Regex(ResourceStrings.StringLookup.Lookup(5136), RegexOptions.Compiled);

        //简历标准年龄上限
        private static int maxAge = 70;
        //简历标准年龄下限
        private static int minAge = 16;

        public string GetName() { return ""; }



        #region 处理年龄

        /// <summary>
        /// 简历的年龄处理为int类型
        /// </summary>
        public static bool TryParseToAge(string strAge, out int age)
        {
            age = 0;

            //如果字符串为类似25的数字
            Match match = regexNumber.Match(strAge);
            // Only the first match is used, and a failed int.TryParse leaves age at 0. A value
            // that parses but is out of range stays in age while false is returned: a match of 80
            // gives age 80 and false.
            if (match.Success && int.TryParse(match.Value, out age))
            {
                if (age >= minAge && age <= maxAge)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 通过年龄获取出生日期的默认值格式为(yyyy/1/1)
        /// </summary>
        public static string GetDateOfBirthByAge(string strAge)
        {
            int age = 0;

            //如果年龄解析失败，则返回空
            if (!TryParseToAge(strAge, out age))
                return "";

            DateTime now = DateTime.Now;
            // Only the year is derived: age 25 in year Y gives January 1 of year Y-25, with month
            // and day fixed.
            now = new DateTime(now.Year - age, 1, 1);

            // The "/" in the format is the current culture's date separator, and M and d have no
            // leading zeros.
            return now.ToString("yyyy/M/d");
        }

        #endregion



        #region 处理出生日期

        /// <summary>
        /// 将出生日期处理为标准的DateTime
        /// </summary>
        public static bool TryParseToDateOfBirth(string strDateOfBirth, out DateTime dateOfBirth)
        {
            // A failed parse returns default(DateTime), which is year 1, so the age is far above
            // maxAge and false is returned. The age counts whole years only and ignores month and
            // day.
            dateOfBirth = TryParseDateTime(strDateOfBirth);

            int age = DateTime.Now.Year - dateOfBirth.Year;
            if (age >= minAge && age <= maxAge)
                return true;

            return false;
        }

        /// <summary>
        /// 将出生日期从DateTime格式转换成年龄
        /// </summary>
        public static string GetAgeByDateOfBirth(string strDateOfBirth)
        {
            //如果出生日期解析失败，则返回空
            DateTime dateOfBirth;
            if (!TryParseToDateOfBirth(strDateOfBirth, out dateOfBirth))
                return "";

            DateTime now = DateTime.Now;
            int age = now.Year - dateOfBirth.Year;

            return age.ToString();
        }

        /// <summary>
        /// 解析简历中的出生日期
        /// </summary>
        public static DateTime TryParseDateTime(string strDateOfBirth)
        {
            DateTime dateOfBirth;
            if (DateTime.TryParse(strDateOfBirth, out dateOfBirth))
                return dateOfBirth;

            //直接解析失败时，提取其中的数字并以"/"拼接后再解析
            MatchCollection matches = regexNumber.Matches(strDateOfBirth);
            if (matches != null && matches.Count > 0)
            {
                StringBuilder dateOfBirthTmp = new StringBuilder(matches.Count + matches.Count - 1);
                foreach (Match matche in matches)
                {
                    if (dateOfBirthTmp.Length > 0)
                        dateOfBirthTmp.Append("/");

                    dateOfBirthTmp.Append(matche.Value);
                }

                if (DateTime.TryParse(dateOfBirthTmp.ToString(), out dateOfBirth))
                    return dateOfBirth;
            }

            return default(DateTime);
        }

        #endregion
    }
}
