/*
 * Shared precompiled, case-insensitive patterns for finding email addresses, phone numbers and
 * identity-card numbers in free text. Each wraps its match in one capture group. The
 * whitespace-ignoring option lets each pattern span lines with # notes that are not matched.
 */
using System;
using System.Text.RegularExpressions;

namespace Garlavik.Resume.Utility
{
    [Obsolete("这个类已过期. 推荐使用BazaFramework.dll中的Baza.Common.RegexHelper")]
    public static class RegexUtil
    {
        public static readonly Regex emailRegex = new Regex(@"([a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)* #邮件前缀
  @
(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+ #域名前缀
(?:com|org|net|gov|mil|biz|tel|info|mobi|name|aero|jobs|asia|museum|[a-z]{2})) #域名后缀", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Needs a leading 1 and a closing digit, e.g. 13812345678 or 138-1234-5678; the
        /// lookarounds reject a match inside a longer digit run.
        /// </summary>
        public static readonly Regex phoneRegex = new Regex(@"((?<!\d) # not starts with
  (?:[0+]?86[\s－-]*)? # country code 86
  1(?:\d{9}|[\d\s－-]{10,12})\d # mobile number
(?!\d)) # not ends with", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Requires a 3–4 digit area code plus separator before 7–8 digits, so a plain 11-digit
        /// number starting with 1 does not match here.
        /// </summary>
        public static readonly Regex mobileRegex = new Regex(@"((?<!\d) # not start with
  (?:[0+]?86[\s－-]*)? # country code 86
  (?:\d{3,4}[\s－-]) # district code
  \d{7,8} # phone number
  (?:[\s-]\d{1,4})? #internal number
(?!\d)) # not end with", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex idCardRegex = new Regex(@"(?<!\d)((?:\d{17}[\dXx]) #18位
  |
(?:\d{15}))(?!\d) #15位", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
    }
}
