/*
 * Cleans company names for comparison by removing bracketed text and one configured trailing
 * ending, then lowercasing the result. The ending pattern is built once from app settings when the
 * class is first used.
 */
using System;
using System.Text.RegularExpressions;
using System.Configuration;

namespace Garlavik.Resume.Utility
{
    public static class CompanyNameNormalizer
    {
        private static Regex companyEndingsPattern;
        /// <summary>
        /// Non-greedy, and ASCII and full-width brackets can mix, so "A(x)B（y）" becomes "AB" rather
        /// than losing the "B" between the two groups.
        /// </summary>
        public static Regex enclosedPattern = new Regex(@"[\(（].*?[\)）]");

        static CompanyNameNormalizer()
        {
            string companyEndingsConfig = null;
            try
            {
                companyEndingsConfig = ConfigurationManager.AppSettings["company_name_endings"];
            }
            catch
            {
                throw new Exception(string.Format("配置文件项 {0} 不正确", "company_name_endings"));
            }
            // The setting goes into the pattern as raw regex text, so "|" separates alternative
            // endings, and only a match at the very end is removed.
            companyEndingsPattern = new Regex(string.Format(@"({0})$", companyEndingsConfig),
                RegexOptions.IgnoreCase);
        }

        public static string Normalize(string companyName)
        {
            if (string.IsNullOrEmpty(companyName))
            {
                return string.Empty;
            }
            companyName = companyName.Trim();
            companyName = enclosedPattern.Replace(companyName, "").Trim();
            companyName = companyEndingsPattern.Replace(companyName, "").Trim();
            // A name left with fewer than two characters after stripping is returned as empty.
            if (companyName.Length < 2)
            {
                return string.Empty;
            }
            return companyName.ToLower();
        }
    }
}
