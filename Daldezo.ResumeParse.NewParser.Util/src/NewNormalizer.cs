/*
 * Turns free-text fields pulled from a resume into Ids, strings or dates. Catalog fields such as
 * company type, currency, major, skill, industry, area or job function become the Id of the first
 * entry in a Garlavik.Category.Caching dictionary whose names match. Other fields are read with
 * the static regexes and lookup tables declared at the top. The methods share only these read-only
 * statics, so calls need no order and keep no state between them. Most methods treat null or
 * whitespace input as absent and return 0, null or default(DateTime), and a failed lookup gives
 * the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Garlavik.Category.Model;

namespace Garlavik.Resume.NewParser.Util
{
    // ConvertUtil (016) calls these Parse* methods as string extensions under this namespace.
    using Daldezo.ResumeParse.NewParser.Util;

    public static class NewNormalizer
    {
        /// <summary>
        /// Matches two or more Chinese characters followed by a company-like ending (有限公司, 集团, 事务所,
        /// 店, 中心 and so on), so the whole company name is captured together with its ending.
        /// </summary>
        private static readonly Regex chineseCompanyRegex = new Regex("([\\u4e00-\\u9fcc’]{2,}((有限)?公司|(集团|事务所|所)(有限)?|店|商行|工作室|批发部|门诊部|中心))", RegexOptions.Compiled);
        private static readonly HashSet<string> invalidNames = new HashSet<string> { "手机" };
        /// <summary>
        /// Accepts only ASCII letters and spaces, 1 to 50 characters in all; digits or punctuation
        /// anywhere make it fail.
        /// </summary>
        private static readonly Regex nameENRegex = new Regex(@"(^[a-zA-Z\s]{1,50}$)", RegexOptions.Compiled);
        /// <summary>
        /// Counts runs of plain spaces only. A tab or full-width space does not count as a word
        /// separator here.
        /// </summary>
        private static readonly Regex whiteSpaceRegex = new Regex("[ ]+", RegexOptions.Compiled);
        /// <summary>
        /// A leading 2 to 8 character Chinese name, with an optional short note in ASCII or
        /// full-width brackets, such as "张三(Tom)".
        /// </summary>
        private static readonly Regex nameCNRegex = new Regex(@"^([\u4e00-\u9fa5]{2,8})([\((][\u4e00-\u9fa5a-zA-Z]{1,6}[\))])?");
        private static readonly Regex postalcodeRegex = new Regex(@"\d{6}");
        /// <summary>
        /// Unit suffixes at the end of a salary text, each with its multiplier. "8k" and "8K/月"
        /// match the first entry, and "2万" matches the second.
        /// </summary>
        private static readonly Dictionary<Regex, int> moneyEndRegexes = new Dictionary<Regex, int>()
        {
            {new Regex(@"[KkＫｋ](/?月)?$",RegexOptions.IgnoreCase|RegexOptions.Compiled),1000},
            {new Regex(@"万(/?月)?$",RegexOptions.Compiled),10000},
            {new Regex(@"月$",RegexOptions.Compiled),1},
        };
        private static readonly Regex intRegex = new Regex(@"\d+", RegexOptions.Compiled);
        /// <summary>
        /// Maps only the single digits 一 to 九. 十, 零 and larger units are not mapped, so "二十"
        /// becomes "2十" and reads as 2.
        /// </summary>
        private static readonly Dictionary<char, char> chineseNumbers = new Dictionary<char, char>
        {
            {'一', '1'},
            {'二', '2'},
            {'三', '3'},
            {'四', '4'},
            {'五', '5'},
            {'六', '6'},
            {'七', '7'},
            {'八', '8'},
            {'九', '9'},
        };
        /// <summary>
        /// 17 digits followed by a digit or X. In a longer run of digits, the first 18 are taken.
        /// </summary>
        private static readonly Regex idCardRegex = new Regex(@"(\d{17}[\dxX])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Dictionary<string, int> marriageDict = new Dictionary<string, int>
        {
            {"未婚", 1},
            {"已婚", 2},
            {"保密", 1},
            {"离", 2},
            {"丧偶", 1},
        };
        private static readonly Dictionary<string, int> genderDict = new Dictionary<string, int>
        {
            {"男",1},
            {"Male", 1},
            {"女", 2},
            {"Female", 2},
        };
        /// <summary>
        /// Any of these found anywhere in the text marks an open-ended date. A lone "今" inside any
        /// text is enough.
        /// </summary>
        private static readonly string[] currentTimeStrs = new[] { "至今", "今", "Current", "Present", "Now", "Today" };
        private static readonly Dictionary<string, int> monthDict = new Dictionary<string, int>
        {
            {"一月", 1},
            {"二月", 2},
            {"三月", 3},
            {"四月", 4},
            {"五月", 5},
            {"六月", 6},
            {"七月", 7},
            {"八月", 8},
            {"九月", 9},
            {"十月", 10},
            {"十一月", 11},
            {"十二月", 12},
        };
        /// <summary>
        /// February is fixed at 28 days, so "2016.02.29" is clamped to the 28th.
        /// </summary>
        private static readonly Dictionary<int, int> monthDaysDict = new Dictionary<int, int>
        {
            {1, 31},
            {2, 28},
            {3, 31},
            {4, 30},
            {5, 31},
            {6, 30},
            {7, 31},
            {8, 31},
            {9, 30},
            {10, 31},
            {11, 30},
            {12, 31},
        };
        private static readonly Regex longYearRegex = new Regex(@"\d{4}", RegexOptions.Compiled);
        /// <summary>
        /// Used only when no 4-digit run exists. For "15.3" it reads 15.
        /// </summary>
        private static readonly Regex shortYearRegex = new Regex(@"\d{2}", RegexOptions.Compiled);
        private static readonly Regex intMonthRegex = new Regex(@"\d{1,2}", RegexOptions.Compiled);
        /// <summary>
        /// Either a Chinese month word or any run of two or more letters. With IgnoreCase, "March",
        /// "mar" and "Sept" all match. A letter word that is not a month makes ParseExact throw in
        /// ParseDate.
        /// </summary>
        private static readonly Regex strMonthRegex = new Regex(@"((十[一二]|[一二三四五六七八九十])月|[A-Z]+[a-z]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The alternatives are tried left to right at each position. In "..08", "0[1-9]" matches
        /// "08", giving day 8.
        /// </summary>
        private static readonly Regex dayRegex = new Regex(@"[1|2][0-9]|3[0-1]|[1-9]|0[1-9]", RegexOptions.Compiled);
        /// <summary>
        /// Keys map to level codes. Several spellings share a code, and some keys contain others,
        /// such as "中高级" and "高级", which ParseQualification resolves by length.
        /// </summary>
        private static readonly Dictionary<string, int> qualificationDict = new Dictionary<string, int>
        {
            {"初级", 1},
            {"初階", 1},
            {"初等", 1},
            {"初阶", 1},
            {"Entry", 2},
            {"入門", 2},
            {"中级", 3},
            {"中層", 3},
            {"Medium", 4},
            {"高级", 6},
            {"中高層", 4},
            {"資深", 5},
            {"高年", 3},
            {"中級以下", 3},
            {"中高级", 4},
            {"中高水平", 4},
            {"国家3级技术等级", 3},
            {"中高等", 4},
            {"中级以了", 6},
        };
        #region 通用属性
        /// <summary>
        /// NoInlining keeps each of these methods as its own frame, so none is merged into its
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseCompanyType(this String companyType)
        {
            if (string.IsNullOrWhiteSpace(companyType))
            {
                return 0;
            }
            // Takes the Id of the first company type whose Chinese or English name passes
            // MutualContains against the input, or 0 when none does.
            return Garlavik.Category.Caching.CompanyType.CompanyTypeDictionary
                .Where(ct => ct.Name.MutualContains(companyType, StringComparison.OrdinalIgnoreCase)
                             || ct.NameEn.MutualContains(companyType, StringComparison.OrdinalIgnoreCase)).Select(ct => ct.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ParseCompanyName(String name)
        {
            // For text with Chinese, it returns the first company-like span. If the regex finds
            // none, Groups[0].Value is the empty string, not null. So "北京星河科技有限公司招聘" gives
            // "北京星河科技有限公司". Text without Chinese is returned unchanged.
            if (name.HasChinese())
                return chineseCompanyRegex.Match(name).Groups[0].Value;
            return name;
        }
        #region 通用

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseIdType(this String idType)
        {
            if (string.IsNullOrWhiteSpace(idType))
            {
                return 0;
            }
            // Same lookup as ParseCompanyType, against the document type catalog.
            return Garlavik.Category.Caching.DocumentType.DocumentTypeDictionary
                .Where(d => d.Name.MutualContains(idType, StringComparison.OrdinalIgnoreCase)
                            || d.NameEn.MutualContains(idType, StringComparison.OrdinalIgnoreCase)).Select(d => d.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ParseName(String s)
        {
            if (String.IsNullOrWhiteSpace(s))
                return null;
            // Only 2 or 3 Chinese characters are accepted. Every other character must be blank, so
            // "张三" passes, while "张三A" and "欧阳小明明" fail.
            var chineseCount = s.Where(c => c.IsChinese()).Count();
            if (chineseCount < 2)
                return null;
            if (chineseCount > 3)
                return null;
            if (!s.All(c => c.IsBlank() || c.IsChinese()))
                return null;
            // RemovePunctuation's output is what gets checked and returned, so "手机" is rejected
            // even when the input has extra characters around it.
            var name = s.RemovePunctuation();
            if (invalidNames.Contains(name))
                return null;
            return name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseCurrency(this string currency)
        {
            if (string.IsNullOrWhiteSpace(currency))
            {
                return 0;
            }
            // Besides the names, the currency's code and sign are also tried, so "USD" or "¥" can
            // match. The first entry wins.
            return Garlavik.Category.Caching.Currency.CurrencyDictionary
                .Where(c => c.Name.MutualContains(currency, StringComparison.OrdinalIgnoreCase)
                            || c.NameEn.MutualContains(currency, StringComparison.OrdinalIgnoreCase)
                            || c.Code.MutualContains(currency, StringComparison.OrdinalIgnoreCase)
                            || c.Sign.MutualContains(currency, StringComparison.OrdinalIgnoreCase)).Select(c => c.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ParseNameEN(String s)
        {
            if (String.IsNullOrWhiteSpace(s))
                return null;
            // The text must hold two to four space-separated words. A single word like "John" has
            // no space, fails here, and ends as null unless a Chinese name precedes it.
            if (nameENRegex.IsMatch(s))
            {
                var count = whiteSpaceRegex.Matches(s).Count;
                if (count >= 1 && count <= 3)
                    return s.TrimPunctuation();
            }
            // For mixed input such as "张三 John Smith", the leading Chinese name (with an optional
            // bracketed note) is removed, the ends trimmed, and the rest is parsed again. Each round
            // removes at least two characters, so the recursion ends.
            var match = nameCNRegex.Match(s);
            if (match.Success)
                return ParseNameEN(s.Replace(match.Value, "").TrimPunctuation());
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParsePostalcode(String s)
        {
            if (String.IsNullOrWhiteSpace(s))
                return 0;
            var match = postalcodeRegex.Match(s);
            if (match.Success)
            {
                Int32 postcode;
                // The match is six digits, so TryParse cannot overflow here. A leading zero is
                // lost, so "010010" gives 10010.
                Int32.TryParse(match.Value, out postcode);
                return postcode;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseSalary(String s)
        {
            if (String.IsNullOrWhiteSpace(s))
                return 0;
            // Only the first digit run counts, so "8.5k" reads 8 and gives 8000, and "10-15k"
            // gives 10000.
            var val = ParseInt(s);
            // Each unit suffix that matches multiplies the value by its factor. A per-month 月 may
            // end the text, after a unit too, so "8k/月" also gives 8000.
            foreach (var regex in moneyEndRegexes.Keys)
            {
                if (!regex.IsMatch(s))
                    continue;
                val = val * moneyEndRegexes[regex];
            }
            // Integer division rounds down to a whole hundred: "6250" gives 6200 and "50" gives 0.
            return val / 100 * 100;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseInt(this String s)
        {
            if (String.IsNullOrWhiteSpace(s))
                return 0;
            var intMatch = intRegex.Match(s);
            if (intMatch.Success)
            {
                Int32 val;
                // TryParse leaves 0 when the digit run overflows Int32, for instance an 11-digit
                // phone number.
                Int32.TryParse(intMatch.Value, out val);
                return val;
            }
            // Reached only when the text has no ASCII digits. Chinese digits are swapped for ASCII
            // ones and the first run is read, so "三年" gives 3.
            var newS = new String(s.Select(c => chineseNumbers.ContainsKey(c) ? chineseNumbers[c] : c).ToArray());
            newS = newS.Replace("UNREADABLE_1", "UNREADABLE_2");
            intMatch = intRegex.Match(newS);
            if (!intMatch.Success)
                return 0;
            Int32 number;
            Int32.TryParse(intMatch.Value, out number);
            return number;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ParseIdCard(String idCard)
        {
            if (String.IsNullOrWhiteSpace(idCard))
                return null;
            var match = idCardRegex.Match(idCard);
            // Returns the first 18-character match as found, keeping a lower-case x as written.
            return match.Success ? match.Value : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseNationality(this String country)
        {
            if (String.IsNullOrWhiteSpace(country))
            {
                return 0;
            }
            // Only level-1 country entries are searched. The input must appear inside the joined
            // Chinese and English names, so a short input like "中" can match the first country
            // containing it.
            return Garlavik.Category.Caching.Area.CountryDictionary
                .Where(a => a.Level == 1
                            && (a.Name + a.NameEn).Contains(country, StringComparison.OrdinalIgnoreCase)).Select(a => a.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseMarriage(this String marriage)
        {
            if (String.IsNullOrWhiteSpace(marriage))
            {
                return 0;
            }
            // Returns the code of the first key found inside the text, so "离异" matches "离" and
            // gives 2. Text containing no key gives 0.
            return marriageDict
                .Where(p => marriage.Contains(p.Key, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseGender(this String gender)
        {
            if (String.IsNullOrWhiteSpace(gender))
            {
                return 0;
            }
            // The match works in either direction, so an input that is only part of a key can
            // still match. A key equal to the input is tried first, as "Female" contains "Male".
            return genderDict.OrderByDescending(g => g.Key.Equals(gender, StringComparison.OrdinalIgnoreCase))
                .Where(g => g.Key.MutualContains(gender, StringComparison.OrdinalIgnoreCase)).Select(g => g.Value).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ParseDate(this String time)
        {
            // Every failure path, thrown or not, ends as default(DateTime), so callers can test
            // for that value.
            var date = default(DateTime);
            try
            {
                var year = 0;
                var month = 1;
                var day = 1;
                var otherDate = "";
                if (String.IsNullOrWhiteSpace(time))
                    return date;
                if (currentTimeStrs.Any(s => time.Contains(s, StringComparison.OrdinalIgnoreCase)))
                    return new DateTime(2049, 12, 31);
                // The first run of 4 digits is taken as the year. For "2015.03.08" the year is 2015
                // and the rest is ".03.08".
                var match = longYearRegex.Match(time);
                if (match.Success)
                {
                    Int32.TryParse(longYearRegex.Match(time).Value, out year);
                    otherDate = longYearRegex.Replace(time, "", 1);
                }
                else
                {
                    match = shortYearRegex.Match(time);
                    if (match.Success)
                    {
                        // A 2-digit year at 50 or above is taken as 19xx, and below 50 as 20xx:
                        // "98" gives 1998 and "05" gives 2005.
                        Int32.TryParse(shortYearRegex.Match(time).Value, out year);
                        year += year >= 50 ? 1900 : 2000;
                        otherDate = shortYearRegex.Replace(time, "", 1);
                    }
                    else
                    {
                        // With no digits at all, the year defaults to 2000 and the whole text is
                        // searched for a month.
                        year = 2000;
                        otherDate = time;
                    }
                }
                var restDate = otherDate;
                var monthMatch = strMonthRegex.Match(otherDate);
                if (monthMatch.Success)
                {
                    // A Chinese month word is looked up in the table, an English name read by its
                    // first three letters, so "十一月" gives 11 and "March" gives 3.
                    month = monthMatch.Value.EndsWith("月") ? monthDict[monthMatch.Value] : DateTime.ParseExact(monthMatch.Value.Substring(0, 3), "MMM", CultureInfo.InvariantCulture).Month;
                    restDate = strMonthRegex.Replace(restDate, "", 1);
                }
                else
                {
                    // With no month word, the first 1 or 2 digit run after the year is the month.
                    // "2015年3月" gives 3. A value like 13 fails the monthDaysDict lookup below and
                    // ends in the catch.
                    var m = intMonthRegex.Match(otherDate);
                    if (m.Success)
                    {
                        Int32.TryParse(m.Value, out month);
                        restDate = intMonthRegex.Replace(restDate, "", 1);
                    }
                }
                // A day is looked for only when a month was found and removed. "2015" alone thus
                // gives 2015-01-01.
                if (restDate != otherDate)
                {
                    var d = dayRegex.Match(restDate);
                    if (d.Success)
                    {
                        Int32.TryParse(d.Value, out day);
                    }
                }
                // Clamps the day to the month's length, so "2015.04.31" gives April 30.
                if (day > monthDaysDict[month])
                {
                    day = monthDaysDict[month];
                }
                date = new DateTime(year, month, day);
            }
            catch (Exception e)
            {
                // Only the innermost exception's message is written to the console, and parsing
                // goes on with a default date.
                while (e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine(e.Message);
                date = default(DateTime);
            }
            return date;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseUniversity(String university)
        {
            if (String.IsNullOrWhiteSpace(university))
            {
                return 0;
            }
            // Returns the first university whose name passes MutualContains, with no fuzzy
            // fallback, unlike ParseMajor.
            return Garlavik.Category.Caching.University.UniversityDictionary
                .Where(u => u.Name.MutualContains(university, StringComparison.OrdinalIgnoreCase)).Select(u => u.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseJobType(this String s)
        {
            if (String.IsNullOrWhiteSpace(s))
            {
                return 0;
            }
            return Garlavik.Category.Caching.JobType.JobTypeDictionary
                .Where(jt => jt.Name.MutualContains(s, StringComparison.OrdinalIgnoreCase)).Select(jt => jt.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseMajor(String major)
        {
            if (String.IsNullOrWhiteSpace(major))
            {
                return 0;
            }
            int result = Garlavik.Category.Caching.Major.MajorDictionary
                .Where(m => m.Name.MutualContains(major, StringComparison.OrdinalIgnoreCase)).Select(m => m.Id).FirstOrDefault();
            // A direct name match wins. Only when none is found does the similarity search over
            // the joined names run.
            if (result != 0)
            {
                return result;
            }
            // The 0.9 threshold is stricter than the 0.6 used for grades, skills and industries,
            // so only near-identical majors are accepted.
            var mostLikeElement = Util.MostLikelyElement(Garlavik.Category.Caching.Major.MajorDictionary, m => m.Name + m.NameEn, major, 0.9);
            return mostLikeElement == null ? 0 : mostLikeElement.Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseLanguage(this String language)
        {
            if (String.IsNullOrWhiteSpace(language))
            {
                return 0;
            }
            // Same two-name lookup as ParseCompanyType, against the language catalog.
            return Garlavik.Category.Caching.Language.LanguageDictionary
                .Where(l => l.Name.MutualContains(language, StringComparison.OrdinalIgnoreCase)
                            || l.NameEn.MutualContains(language, StringComparison.OrdinalIgnoreCase)).Select(l => l.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseLanguageGrade(this String grade)
        {
            if (String.IsNullOrWhiteSpace(grade))
            {
                return 0;
            }
            int result = Garlavik.Category.Caching.LanguageGrade.LanguageGradeDictionary
                .Where(lg => lg.Name.MutualContains(grade, StringComparison.OrdinalIgnoreCase)).Select(lg => lg.Id).FirstOrDefault();
            if (result != 0)
            {
                return result;
            }
            // Falls back to similarity on the joined Chinese and English names at 0.6. A null
            // result gives 0.
            var mostLikeElement = Util.MostLikelyElement(Garlavik.Category.Caching.LanguageGrade.LanguageGradeDictionary, lg => lg.Name + lg.NameEn, grade, 0.6);
            return mostLikeElement == null ? 0 : mostLikeElement.Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseSkill(this String skill)
        {
            if (String.IsNullOrWhiteSpace(skill))
            {
                return 0;
            }
            int result = Garlavik.Category.Caching.Skill.SkillDictionary
                .Where(s => s.Name.MutualContains(skill, StringComparison.OrdinalIgnoreCase)).Select(s => s.Id).FirstOrDefault();
            if (result != 0)
            {
                return result;
            }
            // Skills are compared by Chinese name alone, both in the direct match and in this
            // similarity search.
            var mostLikeElement = Util.MostLikelyElement(Garlavik.Category.Caching.Skill.SkillDictionary, s => s.Name, skill, 0.6);
            return mostLikeElement == null ? 0 : mostLikeElement.Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseGrade(this String grade)
        {
            if (String.IsNullOrWhiteSpace(grade))
            {
                return 0;
            }
            int result = Garlavik.Category.Caching.Grade.GradeDictionary
                .Where(g => g.Name.MutualContains(grade, StringComparison.OrdinalIgnoreCase)).Select(g => g.Id).FirstOrDefault();
            if (result != 0)
            {
                return result;
            }
            // Same two-step lookup as ParseLanguageGrade: a name match first, then similarity at
            // 0.6 on the joined names.
            var mostLikeElement = Util.MostLikelyElement(Garlavik.Category.Caching.Grade.GradeDictionary, g => g.Name + g.NameEn, grade, 0.6);
            return mostLikeElement == null ? 0 : mostLikeElement.Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseQualification(this String qualification)
        {
            if (String.IsNullOrWhiteSpace(qualification))
            {
                return 0;
            }
            // 优先从字典直接匹配
            // The longest key found in the text is tried first, as "中高级" also contains "高级".
            var result = qualificationDict.OrderByDescending(q => qualification.IndexOf(q.Key, StringComparison.OrdinalIgnoreCase) >= 0 ? q.Key.Length : 0)
                .Where(q => q.Key.MutualContains(qualification, StringComparison.OrdinalIgnoreCase)).Select(q => q.Value).FirstOrDefault();
            if (result != 0)
                return result;
            // 如果没能直接匹配,则使用相似度匹配
            var key = Util.MostLikelyElement(qualificationDict.Keys, s => s, qualification, 0.7);
            if (key != null)
                result = qualificationDict[key];
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseIndustry(this String industry)
        {
            if (String.IsNullOrWhiteSpace(industry))
            {
                return 0;
            }
            // A direct name match is returned first. Only a 0 here reaches the similarity search
            // on the joined names.
            int result = Garlavik.Category.Caching.Industry.IndustryDictionary
                .Where(i => i.Name.MutualContains(industry, StringComparison.OrdinalIgnoreCase)).Select(i => i.Id).FirstOrDefault();
            if (result != 0)
            {
                return result;
            }
            var mostLikeElement = Util.MostLikelyElement(Garlavik.Category.Caching.Industry.IndustryDictionary, s => s.Name + s.NameEn, industry, 0.6);
            return mostLikeElement == null ? 0 : mostLikeElement.Id;
        }
        #endregion
        #region Place

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseCountry(String country)
        {
            if (String.IsNullOrWhiteSpace(country))
            {
                return 0;
            }
            // Unlike ParseNationality, any country entry is searched regardless of level, and
            // MutualContains is called without a comparison argument.
            return Garlavik.Category.Caching.Area.CountryDictionary
                .Where(a => a.Name.MutualContains(country) || a.NameEn.MutualContains(country)).Select(a => a.Id).FirstOrDefault();
        }

        /// <summary>
        /// A deferred LINQ query, so each enumeration rebuilds fresh Area copies from the current
        /// dictionary. Entries with a higher Level come first. The names lose 市, 区 and 州, so "深圳市"
        /// is compared as "深圳" and "广州市" as "广".
        /// </summary>
        private static readonly IEnumerable<Area> sortedChineseAreas = Garlavik.Category.Caching.Area.ChineseAreaDictionary
                .OrderByDescending(a => a.Level)
                .Select(a => new Area
                {
                    Name = a.Name.Replace("市", "").Replace("区", "").Replace("州", ""),
                    NameEn = a.NameEn,
                    Id = a.Id
                });

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseArea(this String area)
        {
            if (String.IsNullOrWhiteSpace(area))
            {
                return 0;
            }
            area = area.Trim();
            // Stripping 州 means no stored name can equal "广州", so that input is answered by this
            // fixed check.
            if (area.Equals("广州", StringComparison.OrdinalIgnoreCase))
            {
                return 4;
            }
            if (area.Equals("UNREADABLE_3", StringComparison.OrdinalIgnoreCase))
            {
                return 4;
            }
            // The first pass needs an exact match on the stripped Chinese name or the English
            // name. Entries with a higher Level are tried first.
            Int32 result = sortedChineseAreas
                .Where(a => a.Name.Equals(area, StringComparison.OrdinalIgnoreCase) || a.NameEn.Equals(area, StringComparison.OrdinalIgnoreCase)).Select(a => a.Id).FirstOrDefault();
            if (result != 0)
            {
                return result;
            }

            // Exact country names are checked before any partial area match, so a full country
            // name is not taken for a Chinese area that merely contains it.
            result = Garlavik.Category.Caching.Area.CountryDictionary
                .Where(c => c.Name.Equals(area, StringComparison.OrdinalIgnoreCase) || c.NameEn.Equals(area, StringComparison.OrdinalIgnoreCase)).Select(c => c.Id).FirstOrDefault();
            if (result != 0)
            {
                return result;
            }

            // The partial matches come last: first against Chinese areas, then against countries
            // in the final statement.
            result = sortedChineseAreas
                .Where(a => a.Name.MutualContains(area, StringComparison.OrdinalIgnoreCase) || a.NameEn.MutualContains(area, StringComparison.OrdinalIgnoreCase)).Select(a => a.Id).FirstOrDefault();
            if (result != 0)
            {
                return result;
            }
            return Garlavik.Category.Caching.Area.CountryDictionary
                .Where(c => c.Name.MutualContains(area) || c.NameEn.MutualContains(area)).Select(c => c.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseAreaByPostalcode(String postcalcode)
        {
            if (String.IsNullOrWhiteSpace(postcalcode))
            {
                return 0;
            }
            // Returns the Id of the first Chinese area whose code passes MutualContains against
            // the postal code, or 0.
            return Garlavik.Category.Caching.Area.ChineseAreaDictionary
                .Where(a => a.Code.MutualContains(postcalcode)).Select(a => a.Id).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Area ParseMAreaByPostalcode(String postcalcode)
        {
            if (String.IsNullOrWhiteSpace(postcalcode))
            {
                return null;
            }
            // Same search as ParseAreaByPostalcode, but it returns the area entry itself, or null
            // when none matches.
            return Garlavik.Category.Caching.Area.ChineseAreaDictionary
                .Where(a => a.Code.MutualContains(postcalcode)).FirstOrDefault();
        }
        #endregion
        #region Role
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ParseRole(this String role)
        {
            if (String.IsNullOrWhiteSpace(role))
            {
                return 0;
            }
            // The direction is the reverse of the other lookups: the input must contain a job
            // function's name. The first such function in catalog order wins, so a long title can
            // match a short, general name.
            return Garlavik.Category.Caching.JobFunction.JobFunctionDictionary.Where(r => role.Contains(r.Name, StringComparison.OrdinalIgnoreCase)
                                                                                      || role.Contains(r.NameEn, StringComparison.OrdinalIgnoreCase))
                .Select(r => r.Id).FirstOrDefault();
        }
        #endregion
        #endregion
    }
}
