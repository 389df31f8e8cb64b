/*
 * Turns free-text resume fields into numeric category ids, cleaned strings, integers and dates.
 * Most lookups scan a cached category collection and return the Id of the first entry whose name
 * matches. Blank or unmatched input gives 0, and several lookups then fall back to
 * Util.MostLikelyElement with a per-field threshold. The other methods parse with the regexes and
 * tables that the static constructor builds once, before any member runs. No method changes those
 * fields. ParseSalary builds on ParseInt, and ParseArea chains exact and partial matches over
 * Chinese areas and then countries.
 */
using Garlavik.Category.Caching;
using Garlavik.Portal.Caching;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.TextDivide.Util
{
    using Garlavik.Resume.NewParser.Util;

    public static class NewNormalizer
    {
        private static readonly Regex chineseCompanyRegex;
        private static readonly HashSet<string> invalidNames;
        private static readonly Regex nameENRegex;
        private static readonly Regex nameCNRegex;
        private static readonly Regex whiteSpaceRegex;
        private static readonly Regex postalcodeRegex;
        /// <summary>
        /// Maps each unit pattern to its multiplier. ParseSalary tests every key against the raw
        /// input, so the keys act as independent tests rather than alternatives.
        /// </summary>
        private static readonly Dictionary<Regex, int> moneyEndRegexes;
        private static readonly Regex intRegex;
        private static readonly Dictionary<Char, Char> chineseNumbers;
        private static readonly Regex idCardRegex;
        private static readonly Dictionary<String, int> marriageDict;
        private static readonly Dictionary<String, int> genderDict;
        private static readonly String[] currentTimeStrs;
        private static readonly Dictionary<String, int> monthDict;
        private static readonly Dictionary<int, int> monthDaysDict;
        private static readonly Regex longYearRegex;
        private static readonly Regex shortYearRegex;
        private static readonly Regex intMonthRegex;
        private static readonly Regex strMonthRegex;
        private static readonly Regex dayRegex;
        private static readonly Dictionary<String, int> qualificationDict;
        /// <summary>
        /// Holds a deferred LINQ query, not a stored list. Each enumeration in ParseArea re-sorts
        /// Area.ChineseAreaDictionary and builds fresh Area objects that carry only Name, NameEn
        /// and Id.
        /// </summary>
        private static readonly IEnumerable<Garlavik.Category.Model.Area> sortedChineseAreas;

        public static int ParseCompanyType(String companyType)
        {
            // Blank input gives 0, which is also what FirstOrDefault yields for an int when
            // nothing matches, so callers cannot tell the two cases apart.
            if (String.IsNullOrWhiteSpace(companyType)) return 0;

            // The first entry whose Chinese or English name MutualContains the input wins, so the
            // order of CompanyType.CompanyTypeDictionary decides between several matches.
            return
                CompanyType.CompanyTypeDictionary.Where(ct => ct.Name.MutualContains(companyType, StringComparison.OrdinalIgnoreCase) || ct.NameEn.MutualContains(companyType, StringComparison.OrdinalIgnoreCase))
                    .Select(ct => ct.Id)
                    .FirstOrDefault();
        }

        public static String ParseCompanyName(String name)
        {
            if (name.HasChinese())
            {
                // The parenthesised part, parentheses included, is removed; a name without one is
                // returned unchanged.
                return chineseCompanyRegex.Replace(name, "");
            }
            return name;
        }

        public static int ParseIdType(string idType)
        {
            if (string.IsNullOrWhiteSpace(idType)) return 0;

            // Uses the same first-match lookup as ParseCompanyType, over
            // DocumentType.DocumentTypeDictionary.
            return DocumentType.DocumentTypeDictionary.Where(d => d.Name.MutualContains(idType, StringComparison.OrdinalIgnoreCase) || d.NameEn.MutualContains(idType, StringComparison.OrdinalIgnoreCase)).Select(d => d.Id)
                .FirstOrDefault();
        }

        public static String ParseName(String s)
        {
            if (String.IsNullOrWhiteSpace(s)) return null;
            // Counts only Chinese characters, and the name must have two or three of them. "张三"
            // and "欧阳明" pass, while one character or four fail.
            int count = s.Where(c => c.IsChinese()).Count();
            if (count < 2 || count > 3) return null;
            // Any character that is neither blank nor Chinese, such as a letter or digit, rejects
            // the whole input rather than being dropped.
            if (s.All(c => c.IsBlank() || c.IsChinese()))
            {
                String name = s.RemovePunctuation();
                // "先生" and "女士" pass the count and character checks, so they are rejected by value
                // here.
                if (invalidNames.Contains(name))
                {
                    return null;
                }
                return name;
            }
            return null;
        }

        public static int ParseCurrency(String currency)
        {
            if (String.IsNullOrWhiteSpace(currency)) return 0;

            // Currencies are matched on four fields: name, English name, code and sign. The first
            // matching entry's Id is returned.
            return Currency.CurrencyDictionary.Where(c => c.Name.MutualContains(currency, StringComparison.OrdinalIgnoreCase) || c.NameEn.MutualContains(currency, StringComparison.OrdinalIgnoreCase) || c.Code.MutualContains(currency, StringComparison.OrdinalIgnoreCase) || c.Sign.MutualContains(currency, StringComparison.OrdinalIgnoreCase))
                .Select(c => c.Id).FirstOrDefault();
        }

        public static String ParseNameEN(String s)
        {
            if (String.IsNullOrWhiteSpace(s)) return null;
            // nameENRegex is unanchored, so it only needs two or three whitespace-separated runs
            // of at least two ASCII letters somewhere in the input.
            if (nameENRegex.IsMatch(s))
            {
                // Counts whitespace runs in the whole string, not just in the match. "John Smith"
                // has 1 and is accepted, while surrounding text with more than 3 runs falls
                // through to the 先生/女士 check below.
                int count = whiteSpaceRegex.Matches(s).Count;
                if (count >= 1 && count <= 3)
                {
                    return s.TrimPunctuation();
                }
            }
            // One character followed by 先生 or 女士 is treated as a form of address. Every occurrence
            // of that text is removed, punctuation is trimmed, and the remainder is parsed again.
            // The call repeats only while such a match remains.
            Match match = nameCNRegex.Match(s);
            if (match.Success)
            {
                return ParseNameEN(s.Replace(match.Value, "").TrimAllPunctuation());
            }
            
            return null;
        }

        public static int ParsePostalcode(String s)
        {
            if (String.IsNullOrWhiteSpace(s)) return 0;
            // Takes the first six consecutive digits anywhere, so a longer digit run such as a
            // phone number yields its first six digits.
            var match = postalcodeRegex.Match(s);
            int postalCode;
            if (match.Success)
            {
                // The result is an int, so leading zeros are lost: "010000" becomes 10000.
                int.TryParse(match.Value, out postalCode);
            }
            else
            {
                postalCode = 0;
            }
            return postalCode;
        }

        public static int ParseSalary(String s)
        {
            if (String.IsNullOrWhiteSpace(s)) return 0;

            // ParseInt takes only the first digit run after the 千 swap, so "8k-10k" gives 8 before
            // scaling.
            int result = ParseInt(s.Replace("千", "k"));
            // Every unit pattern that matches is applied, so multipliers stack: "3万k" becomes 3 ×
            // 10000 × 1000. The 元/人民币/rmb entry multiplies by 1. A 千 reaches ParseInt as k, so
            // "三千" is not expanded to 3000 there and then multiplied again here.
            foreach (var moneyEndRegex in moneyEndRegexes.Keys)
            {
                // Patterns are tested on the original string, so a 千 there matches the k pattern.
                // k matches in either case, but w and rmb do not, so "8W" stays 8.
                if (moneyEndRegex.IsMatch(s))
                {
                    result = result*moneyEndRegexes[moneyEndRegex];
                }
            }
            // Integer division truncates to whole hundreds. "8k" gives 8000, "1234" gives 1200,
            // and anything under 100 becomes 0.
            return (result/100)*100;
        }

        public static int ParseInt(String s)
        {
            if (string.IsNullOrWhiteSpace(s)) return 0;

            int result;
            // A digit run in the input wins, and only the first run is used, so "3到5" gives 3.
            Match match = intRegex.Match(s);
            if (match.Success)
            {
                // int.TryParse leaves result at 0 when the digits exceed the range of int.
                int.TryParse(match.Value, out result);
                return result;
            }
            // Only 一 to 九 are mapped, while 十, 百 and 万 stay as they are. So "十" yields 0.
            string tempS = new String(s.Select(c => chineseNumbers.ContainsKey(c) ? chineseNumbers[c] : c).ToArray());
            // Once digits are mapped, 千 expands to three zeros: "三千" becomes "3000" and returns
            // 3000.
            tempS = tempS.Replace("千", "000");
            match = intRegex.Match(tempS);
            if (match.Success)
            {
                int.TryParse(match.Value, out result);
                return result;
            }
            return 0;
        }

        public static String ParseIdCard(String idCard)
        {
            if (String.IsNullOrWhiteSpace(idCard)) return null;

            // The 18-digit branch is tried first at each position. Because the regex is
            // unanchored, a longer digit run yields its first 18 digits, and a trailing x is
            // returned in the case it was written.
            Match match = idCardRegex.Match(idCard);
            if (match.Success)
            {
                return match.Value;
            }
            return null;
        }

        public static int ParseNationality(string country)
        {
            if (string.IsNullOrWhiteSpace(country)) return 0;

            // Only Level 1 entries count. The input is searched inside Name and NameEn joined
            // together, case-insensitively, so text spanning the join can also match.
            return
                Area.CountryDictionary.Where(c => c.Level == 1 && (c.Name + c.NameEn).Contains(country, StringComparison.OrdinalIgnoreCase))
                    .Select(c => c.Id)
                    .FirstOrDefault();
        }

        public static int ParseMarriage(string marriage)
        {
            if (string.IsNullOrWhiteSpace(marriage)) return 0;

            // Here the input must contain the key, the reverse direction of the MutualContains
            // lookups. "已婚已育" gives 2 and "未婚" gives 1.
            return
                marriageDict.Where(p => marriage.Contains(p.Key, StringComparison.OrdinalIgnoreCase))
                    .Select(p => p.Value)
                    .FirstOrDefault();
        }

        public static int ParseGender(string gender)
        {
            if (string.IsNullOrWhiteSpace(gender)) return 0;

            return
                genderDict.Where(g => g.Key.MutualContains(gender, StringComparison.OrdinalIgnoreCase)).Select(g => g.Value).FirstOrDefault();
        }

        /// <summary>
        /// Reads the year, then the month, then the day, removing each part once found so the next
        /// regex cannot see it again. A missing month or day defaults to 1. Blank input, or any
        /// exception raised on the way, gives default(DateTime).
        /// </summary>
        public static DateTime ParseDate(string time)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(time))
                {
                    // 分析年份
                    int year;
                    int month = 1;
                    int day = 1;
                    string tempTime = time;
                    // 今天
                    if (currentTimeStrs.Any(s => time.Contains(s, StringComparison.OrdinalIgnoreCase)))
                    {
                        return new DateTime(2049, 12, 31);
                    }
                    else
                    {
                        // 取日期
                        Match match = longYearRegex.Match(time);
                        if (match.Success)
                        {
                            tempTime = longYearRegex.Replace(time, "", 1);
                            int.TryParse(match.Value, out year);
                        }
                        else
                        {
                            // Without a four-digit year, the first one- or two-digit run is the
                            // year. 50–99 map to the 1900s and 0–49 to the 2000s, so "98.7" gives
                            // 1998.
                            match = shortYearRegex.Match(time);
                            if (match.Success)
                            {
                                int.TryParse(match.Value, out year);
                                year += year >= 50 ? 1900 : 2000;

                            }
                            else
                            {
                                year = 2000;
                            }
                            // Runs even when no short year matched, in which case the text is left
                            // unchanged.
                            tempTime = shortYearRegex.Replace(time, "", 1);
                        }

                        // 分析月份
                        String tempMonthStr = tempTime;
                        // A letter run wins over a number, and its first three letters,
                        // lowercased, must be a monthDict key: "Mar 2012" gives 3. A run shorter
                        // than three letters, or an unknown prefix, throws and ends in the catch.
                        match = strMonthRegex.Match(tempTime);
                        if (match.Success)
                        {
                            month = monthDict[match.Value.Substring(0, 3).ToLower()];
                            tempMonthStr = strMonthRegex.Replace(tempTime, "", 1);
                        }
                        else
                        {
                            // Otherwise the first one- or two-digit run is the month: "年3月8日"
                            // gives 3 and leaves "年月8日".
                            match = intMonthRegex.Match(tempTime);
                            if (match.Success)
                            {
                                int.TryParse(match.Value, out month);
                                tempMonthStr = intMonthRegex.Replace(tempTime, "", 1);
                            }
                        }

                        // 分析天
                        if (tempMonthStr != tempTime)
                        {
                            Match dayMatch = dayRegex.Match(tempMonthStr);
                            if (dayMatch.Success)
                            {
                                int.TryParse(dayMatch.Value, out day);
                            }
                        }
                        // Clamps the day to the table, so 31 April becomes 30 and 29 February
                        // always becomes 28. A month with no entry, such as 0 or the 15 read from
                        // "09/15", throws here.
                        if (day > monthDaysDict[month])
                        {
                            day = monthDaysDict[month];
                        }
                    }

                    // Tracing "2015年3月8日" gives year 2015, month 3, day 8. A day of 0 reaches this
                    // constructor, which throws.
                    return new DateTime(year, month, day);
                }

            }
            catch (Exception ex)
            {
                // Unwraps to the innermost exception before writing its message to the console.
                // The caller sees only default(DateTime), which is 0001-01-01.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Console.WriteLine(ex.Message);
                return default(DateTime);
            }

            return default(DateTime);
        }

        public static int ParseUniversity(string university)
        {
            if (string.IsNullOrWhiteSpace(university)) return 0;

            // Universities are matched on Name only, with no English-name check.
            return
                University.UniversityDictionary.Where(u => u.Name.MutualContains(university, StringComparison.OrdinalIgnoreCase)).Select(u => u.Id).FirstOrDefault();
        }

        public static int ParseJobType(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return 0;

            return JobType.JobTypeDictionary.Where(jt => jt.Name.MutualContains(s, StringComparison.OrdinalIgnoreCase)).Select(jt => jt.Id).FirstOrDefault();
        }

        public static int ParseMajor(String major)
        {
            if (String.IsNullOrWhiteSpace(major)) return 0;

            // The MutualContains lookup runs first, and the fuzzy search runs only when it yields
            // 0.
            int id = Major.MajorDictionary.Where(m => m.Name.MutualContains(major, StringComparison.OrdinalIgnoreCase)).Select(m => m.Id).FirstOrDefault();
            if (id == 0)
            {
                // Scores the input against Name and NameEn joined together, at 0.9. That is
                // stricter than the 0.6 used for language grade, skill, grade and industry.
                var m = Util.MostLikelyElement(Major.MajorDictionary, x => x.Name + x.NameEn, major, 0.9);
                if (m != null)
                {
                    id = m.Id;
                }
            }
            return id;
        }

        public static int ParseLanguage(String language)
        {
            if (String.IsNullOrWhiteSpace(language)) return 0;

            return Language.LanguageDictionary.Where(l => l.Name.MutualContains(language, StringComparison.OrdinalIgnoreCase) || l.NameEn.MutualContains(language, StringComparison.OrdinalIgnoreCase)).Select(l => l.Id).FirstOrDefault();
        }

        public static int ParseLanguageGrade(String grade)
        {
            if (String.IsNullOrWhiteSpace(grade)) return 0;

            int id = Garlavik.Category.Caching.LanguageGrade.LanguageGradeDictionary.Where(lg => lg.Name.MutualContains(grade, StringComparison.OrdinalIgnoreCase)).Select(lg => lg.Id).FirstOrDefault();
            if (id == 0)
            {
                // Same two-step lookup as ParseMajor, with a 0.6 threshold.
                var m = Util.MostLikelyElement(Garlavik.Category.Caching.LanguageGrade.LanguageGradeDictionary, x => x.Name + x.NameEn, grade, 0.6);
                if (m != null)
                {
                    id = m.Id;
                }
            }
            return id;
        }

        public static int ParseSkill(String skill)
        {
            if (String.IsNullOrWhiteSpace(skill)) return 0;

            int id = Garlavik.Portal.Caching.Skill.SkillDictionary.Where(s => s.Name.MutualContains(skill, StringComparison.OrdinalIgnoreCase)).Select(s => s.Id).FirstOrDefault();
            if (id == 0)
            {
                // Skills are scored on Name alone.
                var m = Util.MostLikelyElement(Garlavik.Portal.Caching.Skill.SkillDictionary, x => x.Name, skill, 0.6);
                if (m != null)
                {
                    id = m.Id;
                }
            }
            return id;
        }

        public static int ParseGrade(String grade)
        {
            if (String.IsNullOrWhiteSpace(grade)) return 0;

            int id = Grade.GradeDictionary.Where(g => g.Name.MutualContains(grade, StringComparison.OrdinalIgnoreCase)).Select(g => g.Id).FirstOrDefault();
            if (id == 0)
            {
                var m = Util.MostLikelyElement(Grade.GradeDictionary, x => x.Name + x.NameEn, grade, 0.6);
                if (m != null)
                {
                    id = m.Id;
                }
            }
            return id;
        }

        public static int ParseQualification(String qualification)
        {
            if (String.IsNullOrWhiteSpace(qualification)) return 0;

            // Several keys share a value, so the first matching key in the dictionary's
            // enumeration decides the result.
            int id = qualificationDict.Where(q => q.Key.MutualContains(qualification, StringComparison.OrdinalIgnoreCase)).Select(q => q.Value).FirstOrDefault();
            if (id == 0)
            {
                // The fuzzy search runs over the key strings, and the returned key is looked up
                // again to get its value.
                var m = Util.MostLikelyElement(qualificationDict.Keys, x => x, qualification, 0.7);
                if (m != null)
                {
                    id = qualificationDict[m];
                }
                else
                {
                    return 0;
                }
            }
            return id;
        }

        public static int ParseIndustry(String industry)
        {
            if (String.IsNullOrWhiteSpace(industry)) return 0;
            int id = Industry.IndustryDictionary.Where(i => i.Name.MutualContains(industry, StringComparison.OrdinalIgnoreCase)).Select(i => i.Id).FirstOrDefault();
            if (id == 0)
            {
                // Same fallback as ParseGrade: Name and NameEn joined, threshold 0.6.
                var m = Util.MostLikelyElement(Industry.IndustryDictionary, x => x.Name + x.NameEn, industry, 0.6);
                if (m != null)
                {
                    id = m.Id;
                }
            }
            return id;
        }

        public static int ParseCountry(string country)
        {
            if (string.IsNullOrWhiteSpace(country)) return 0;

            // Unlike ParseNationality, every entry is considered regardless of Level, and
            // MutualContains is called without a StringComparison.
            return
                Area.CountryDictionary.Where(c => c.Name.MutualContains(country) || c.NameEn.MutualContains(country))
                    .Select(c => c.Id)
                    .FirstOrDefault();
        }

        public static int ParseArea(String area)
        {
            if (String.IsNullOrWhiteSpace(area)) return 0;

            // The input is trimmed because the first two passes below use exact Equals.
            area = area.Trim();
            // "大连" gets a fixed id before any lookup runs.
            if (area.Equals("大连", StringComparison.OrdinalIgnoreCase))
            {
                return 4;
            }
            // Runs four passes from strict to loose: exact name on Chinese areas, exact name on
            // countries, partial on Chinese areas, then partial on countries. The first non-zero
            // id wins, so an exact country name beats a partial Chinese-area match.
            var city = sortedChineseAreas.Where(a => a.Name.Equals(area, StringComparison.OrdinalIgnoreCase) || a.NameEn.Equals(area, StringComparison.OrdinalIgnoreCase)).Select(a => a.Id).FirstOrDefault();
            if (city == 0)
            {
                city = Area.CountryDictionary.Where(c => c.Name.Equals(area, StringComparison.OrdinalIgnoreCase) || c.NameEn.Equals(area, StringComparison.OrdinalIgnoreCase)).Select(c => c.Id).FirstOrDefault();
            }
            if (city == 0)
            {
                city = sortedChineseAreas.Where(a => a.Name.MutualContains(area, StringComparison.OrdinalIgnoreCase) || a.NameEn.MutualContains(area, StringComparison.OrdinalIgnoreCase)).Select(a => a.Id).FirstOrDefault();
            }
            if (city == 0)
            {
                city = Area.CountryDictionary.Where(c => c.Name.MutualContains(area) || c.NameEn.MutualContains(area)).Select(c => c.Id).FirstOrDefault();
            }
            return city;
        }

        public static int ParseAreaByPostalcode(String postcalcode)
        {
            if (String.IsNullOrWhiteSpace(postcalcode)) return 0;

            // Matches the input against area codes with MutualContains and returns the first Id,
            // or 0.
            return Area.ChineseAreaDictionary.Where(a => a.Code.MutualContains(postcalcode)).Select(a => a.Id).FirstOrDefault();
        }

        public static Garlavik.Category.Model.Area ParseMAreaByPostalcode(String postcalcode)
        {
            if (String.IsNullOrWhiteSpace(postcalcode)) return null;

            // Same search as ParseAreaByPostalcode, but returns the Area entity itself, or null.
            return Area.ChineseAreaDictionary.Where(a => a.Code.MutualContains(postcalcode)).FirstOrDefault();
        }

        public static int ParseRole(String role)
        {
            if (string.IsNullOrWhiteSpace(role)) return 0;

            // The role text must contain a job function's Name or NameEn, so a longer title still
            // matches. The first hit in dictionary order wins.
            return JobFunction.JobFunctionDictionary.Where(r => role.Contains(r.Name, StringComparison.OrdinalIgnoreCase) || role.Contains(r.NameEn, StringComparison.OrdinalIgnoreCase)).Select(r => r.Id).FirstOrDefault();
        }

        /// <summary>
        /// Runs once, before the first use of any member, and sets every field the other methods
        /// read.
        /// </summary>
        static NewNormalizer()
        {
            // The pattern is greedy and matches only ASCII parentheses. It removes everything from
            // the first "(" to the last ")", so "A(B)C(D)" becomes "A", and full-width （） are left
            // alone.
            chineseCompanyRegex = new Regex(@"\((.*)\)", RegexOptions.Compiled);
            invalidNames = new HashSet<string> { "先生", "女士" };
            nameENRegex = new Regex(@"([a-zA-Z]{2,})\s+([a-zA-Z]{2,})(?:\s+([a-zA-Z]{2,}))?", RegexOptions.Compiled);
            // "." takes any one character except a newline, such as the surname in "王先生".
            nameCNRegex = new Regex(".(?:先生|女士)");
            whiteSpaceRegex = new Regex(@"\s+", RegexOptions.Compiled);
            postalcodeRegex = new Regex("[0-9]{6}");
            moneyEndRegexes = new Dictionary<Regex, int>
            {
                {new Regex(@"(k|千)", RegexOptions.IgnoreCase | RegexOptions.Compiled), 1000},
                {new Regex(@"(w|万)", RegexOptions.Compiled), 10000},
                {new Regex(@"(元|人民币|rmb)", RegexOptions.Compiled), 1}
            };
            intRegex = new Regex(@"[0-9]+", RegexOptions.Compiled);
            chineseNumbers = new Dictionary<char, char>
            {
                {'一', '1'},
                {'二', '2'},
                {'三', '3'},
                {'四', '4'},
                {'五', '5'},
                {'六', '6'},
                {'七', '7'},
                {'八', '8'},
                {'九', '9'}
            };
            // Matches 18 digits, or 17 digits followed by an x in either case.
            idCardRegex = new Regex(@"[0-9]{18}|[0-9]{17}x", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            marriageDict = new Dictionary<string, int>
            {
                {"未婚", 1},
                {"已婚", 2}
            };
            genderDict = new Dictionary<string, int>
            {
                {"男", 1},
                {"女", 2}
            };
            // Any of these words makes ParseDate return its fixed far-future date.
            currentTimeStrs = new[] { "至今", "现在", "今天", "现今", "目前", "此时" };
            monthDict = new Dictionary<string, int>
            {
                {"jan", 1},
                {"feb", 2},
                {"mar", 3},
                {"apr", 4},
                {"may", 5},
                {"jun", 6},
                {"jul", 7},
                {"aug", 8},
                {"sep", 9},
                {"oct", 10},
                {"nov", 11},
                {"dec", 12}
            };
            // February is always 28 days. ParseDate uses this table only to clamp the day.
            monthDaysDict = new Dictionary<int, int>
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
                {12, 31}
            };
            longYearRegex = new Regex(@"(?:20|19)[0-9]{2}", RegexOptions.Compiled);
            // Equivalent to one or two digits, with the two-digit branch tried first at each
            // position.
            shortYearRegex = new Regex(@"(?:[0-9]{2}|[0-9]{1})", RegexOptions.Compiled);
            intMonthRegex = new Regex(@"[0-9]{1,2}", RegexOptions.Compiled);
            // Matches any run of ASCII letters, not only month names, and ParseDate looks up its
            // first three letters.
            strMonthRegex = new Regex(@"[a-zA-Z]+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            dayRegex = new Regex(@"[0-9]{1,2}", RegexOptions.Compiled);

            // Maps degree names to the levels ParseQualification returns, and several names share
            // a level.
            qualificationDict = new Dictionary<String, int>
            {
                {"初中", 1},
                {"中专", 1},
                {"中技", 1},
                {"中职", 1},
                {"专科", 2},
                {"大专", 2},
                {"高职", 3},
                {"高专", 3},
                {"本科", 4},
                {"学士", 4},
                {"专升本", 4},
                {"双学士", 5},
                {"硕士", 3},
                {"双硕士", 3},
                {"超硕", 4},
                {"双本科", 4},
                {"MBA", 3},
                {"Master", 4},
                {"博士", 6}
            };

            // The Level-descending order decides which area ParseArea returns when several match.
            // 市辖区, 县辖区 and 区辖区 are stripped from names before comparison.
            sortedChineseAreas = Area.ChineseAreaDictionary.OrderByDescending(a => a.Level).Select(a => new Garlavik.Category.Model.Area
            {
                Name = a.Name.Replace("市辖区", "")
                    .Replace("县辖区", "")
                    .Replace("区辖区", ""),
                NameEn = a.NameEn,
                Id = a.Id
            });
        }

    }
}
