/*
 * Validates resume text fields by matching them against regular expressions that the static
 * constructor compiles once and every static check shares. Two patterns come straight from
 * resource strings. The rest are read from application settings whose keys come from those
 * resource strings. Every check casts its argument to string, and most strip tab characters before
 * matching; the phone check tries the mobile pattern and then the landline pattern, and the
 * trimming helper uses the two character-level patterns to find where the text starts.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.NewResumeParser.Helper
{
    class RegexHelper
    {
        /// <summary>
        /// These two patterns are only ever matched against single-character strings, in
        /// TrimHeadToChar.
        /// </summary>
        static Regex ChineseRegex;
        static Regex EnglishRegex;

        static Regex CurrencyRegex;
        static Regex SubordinateRegex;
        static Regex CompanyRegex;
        static Regex SchoolRegex;
        static Regex PostalcodeRegex;
        static Regex IDCardNumberRegex;
        static Regex EmailRegex;
        static Regex MobilePhoneRegex;
        static Regex FamilyPhoneRegex;
        static Regex TrainInstiRegex;

        /// <summary>
        /// This runs once, before any member is first used. If an application setting is missing,
        /// null reaches the Regex constructor, which throws, and the error surfaces as a
        /// TypeInitializationException on first use of the class.
        /// </summary>
        static RegexHelper()
        {
            ChineseRegex = new Regex(LookupString(5924), RegexOptions.Compiled);
            EnglishRegex = new Regex(LookupString(5940), RegexOptions.Compiled);
            CurrencyRegex = new Regex(ConfigurationManager.AppSettings[LookupString(5962)], RegexOptions.Compiled);
            SubordinateRegex = new Regex(ConfigurationManager.AppSettings[LookupString(5992)], RegexOptions.Compiled);
            CompanyRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6028)], RegexOptions.Compiled);
            SchoolRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6056)], RegexOptions.Compiled);
            PostalcodeRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6082)], RegexOptions.Compiled);
            IDCardNumberRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6116)], RegexOptions.Compiled);
            EmailRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6154)], RegexOptions.Compiled);
            MobilePhoneRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6178)], RegexOptions.Compiled);
            FamilyPhoneRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6214)], RegexOptions.Compiled);
            TrainInstiRegex = new Regex(ConfigurationManager.AppSettings[LookupString(6250)], RegexOptions.Compiled);
        }

        /// <summary>
        /// 判断是否为合法电话号码
        /// </summary>
        public static bool ISPhone(object str)
        {
            // Splitting on tab with empty entries removed and joining with no separator deletes
            // every tab, so "138\t0013\t8000" becomes "13800138000". An argument that is not a
            // string fails the cast.
            var nums = ((string)str).Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            str = string.Join("", nums);
            // The mobile pattern is tried first, and the landline pattern only if it fails. Both
            // callees strip tabs again, which changes nothing because none remain.
            if (ISMobilePhone(str))
            {
                return true;
            }
            else
            {
                return ISFamilyPhone(str);
            }
        }

        /// <summary>
        /// 判断是否为合法手机号
        /// </summary>
        public static bool ISMobilePhone(object str)
        {
            var nums = ((string)str).Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            str = string.Join("", nums);

            return MobilePhoneRegex.IsMatch((string)str);
        }

        /// <summary>
        /// 判断是否为合法家庭电话
        /// </summary>
        public static bool ISFamilyPhone(object str)
        {
            var nums = ((string)str).Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            str = string.Join("", nums);

            return FamilyPhoneRegex.IsMatch((string)str);
        }
        /// <summary>
        /// 判断是否为合法Email
        /// </summary>
        public static bool ISEmail(object str)
        {
            // Unlike most checks, the email and currency checks match the raw text, so tabs reach
            // the pattern unchanged. A null string makes IsMatch throw ArgumentNullException.
            return EmailRegex.IsMatch((string)str);
        }

        /// <summary>
        /// 判断是为合法身份证
        /// </summary>
        public static bool ISIDCardNumber(object str)
        {
            // Replace removes all tabs, the same result as the split-and-join used by the phone
            // checks.
            return IDCardNumberRegex.IsMatch(((string)str).Replace("\t", ""));
        }

        /// <summary>
        /// 检验字符串是否为邮政编码
        /// </summary>
        public static bool ISPostalcode(object str)
        {
            return PostalcodeRegex.IsMatch(((string)str).Replace("\t", ""));
        }

        /// <summary>
        /// 检验字符串是否为学校
        /// </summary>
        public static bool ISSchool(object str)
        {
            return SchoolRegex.IsMatch(((string)str).Replace("\t", ""));
        }

        /// <summary>
        /// 检验字符串是否为公司
        /// </summary>
        public static bool ISCompany(object str)
        {
            return CompanyRegex.IsMatch(((string)str).Replace("\t", ""));
        }

        /// <summary>
        /// 检验字符串是否包含下属
        /// </summary>
        public static bool ISSubordinate(object str)
        {
            return SubordinateRegex.IsMatch(((string)str).Replace("\t", ""));
        }

        /// <summary>
        /// 检验字符串是否为币种
        /// </summary>
        public static bool ISCurrency(object str)
        {
            return CurrencyRegex.IsMatch((string)str);
        }

        /// <summary>
        /// 检验字符串是否为培训机构
        /// </summary>
        public static bool ISTrainingInstitution(object str)
        {
            return TrainInstiRegex.IsMatch(((string)str).Replace("\t", ""));
        }

        /// <summary>
        /// 截取字符串开头
        /// </summary>
        public static string TrimHeadToChar(object content)
        {
            // Null, empty or whitespace-only content yields null rather than an empty string.
            if (string.IsNullOrWhiteSpace((string)content))
            {
                return null;
            }

            string onechar = null;
            for (int i = 0; i < ((string)content).Length; i++)
            {
                // Each UTF-16 code unit is tested as its own one-character string, so a surrogate
                // pair is seen as two separate halves.
                onechar = ((string)content)[i].ToString();

                if (ChineseRegex.IsMatch(onechar) || EnglishRegex.IsMatch(onechar))
                {
                    if (i < ((string)content).Length)
                    {
                        // This returns the text from the first accepted character onward. If that
                        // character is at index 3, the three leading characters are dropped.
                        return ((string)content).Substring(i);
                    }
                }

            }

            // The result is null when no character satisfies either pattern.
            return null;
        }

        /// <summary>
        /// 正则验证
        /// </summary>
        public static bool RegexCheck(object str, object regexStr)
        {
            // The pattern is built from regexStr on every call, and an invalid pattern throws
            // ArgumentException.
            return new Regex((string)regexStr, RegexOptions.Compiled).IsMatch((string)str);
        }

        static string LookupString(int id)
        {
            // The looked-up value is cast to string, so a non-string entry throws
            // InvalidCastException.
            return (string)ResourceStrings.StringLookup.Lookup(id);
        }
    }
}
