/*
 * Checks strings against phone, email, ID card number and postal code patterns read from
 * application settings when the type is first used. Each checker passes its pattern to RegexCheck,
 * which builds and compiles a new Regex on every call and reports whether a match occurs anywhere
 * in the input.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Configuration;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    class RegexHelper
    {
        /// <summary>
        /// 匹配电话号码
        /// </summary>
        static string PhoneRegex = ConfigurationManager.AppSettings["PhoneRegex"];
        /// <summary>
        /// Second phone pattern, tried only when the first does not match.
        /// </summary>
        static string PhoneRegex2 = ConfigurationManager.AppSettings["PhoneRegex2"];

        /// <summary>
        /// 匹配Email
        /// </summary>
        static string EmailRegex = ConfigurationManager.AppSettings["EmailRegex"];

        /// <summary>
        /// 匹配**身份证号码(+e.g:111111111111111)
        /// </summary>
        static string IDCardNumberRegex = ConfigurationManager.AppSettings["IDCardNumberRegex"];

        /// <summary>
        /// 匹配邮政编码(e.g:123343)
        /// </summary>
        static string PostalcodeRegex = ConfigurationManager.AppSettings["PostalcodeRegex"];
        public static bool ISPhone(string str)
        {
            // Only spaces are stripped, so "12 34" is tested as "1234"; tabs remain.
            string[] arr = str.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            str = String.Join("",arr );
            return RegexCheck(str,PhoneRegex) || RegexCheck(str,PhoneRegex2);
        }
        public static bool ISEmail(string str)
        {
            return RegexCheck(str,EmailRegex);
        }
        public static bool ISIDCardNumber(string str)
        {
            return RegexCheck(str, IDCardNumberRegex);
        }
        public static bool ISPostalcode(string str)
        {
            return RegexCheck(str, PostalcodeRegex);
        }
        public static bool RegexCheck(string str, string regexStr)
        {
            // A setting missing from the configuration yields a null pattern, which makes the
            // Regex constructor throw.
            Regex r = new Regex(regexStr, RegexOptions.Compiled);
            return r.IsMatch(str);
        }
    }
}
