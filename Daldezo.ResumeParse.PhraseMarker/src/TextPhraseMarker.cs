/*
 * Tags resume phrases with categories by matching them against static regular expressions, and
 * offers helper checks for names, blacklisted text, numbers and known entities backed by
 * FieldUtils tables. MarkTextPhrases turns a Text into phrases and runs MarkPhrase on each one.
 * MarkPhrase tests TrimContent against every pattern independently, so one phrase can collect
 * several tags. The name markers work on raw Content and add name tags in place. The Is*, Contain*
 * and trim helpers take a single string and only return a value. The regexes are the only shared
 * state and are never reassigned.
 */
using Daldezo.ResumeParse.Common.ParseModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.PhraseMarker;

namespace Daldezo.ResumeParse.PhraseMarker
{
    public class TextPhraseMarker
    {
        /// <summary>
        /// Unanchored, so any one alternative found anywhere counts; IgnoreCase matters only for
        /// the Latin alternatives, and \W{3} means any run of three non-word characters also marks
        /// a company.
        /// </summary>
        private static Regex CompanyRegex = new Regex(@"[\(（\<\[【\{\|（<\-—＿-]+|公司|有限|所思|店|集团|call\s*center|项目|科技|股份|通信|电子|\W+\d{4}[年\.]|银行|储蓄|证券|import|about|and|bicycle$|\W{3}",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Alternatives ending in $ only match at the end of the phrase; the shared \W{3}
        /// alternative means a phrase with three consecutive punctuation marks is tagged both
        /// company and job title.
        /// </summary>
        private static Regex JobTitleRegex = new Regex(@"工程师|职员|员$|销售$|客服|经理$|技术|人事|好手|设计师|总监|文员|文秘|采购|统计|Engineer|PR|HR|商家|助理|秘书|师$|策划|专员|理赔|律师|研究|\W{3}",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Bracket characters, a four-digit number followed by the year character, or three
        /// non-word characters are enough to tag a school phrase.
        /// </summary>
        private static Regex SchoolRegex = new Regex(@"[\(（\<\[【\{\|（]+|学校|大学|学院|(高|初|中)中|附属|附[属设]?中|junior|性格|学$|东[^张]|\d{4}年|\W{3}\s*",
            RegexOptions.IgnoreCase);

        private static Regex DegreeRegex = new Regex(@"\S+学历|毕[业]|本科|大专|学士|硕士|博士", RegexOptions.IgnoreCase);

        /// <summary>
        /// Requires the digits to follow the work wording directly, so "工作5年" matches but "工作 5 年"
        /// does not.
        /// </summary>
        private static Regex Job51WorkExpDuration = new Regex(@"(从事相关工作(共)?|工作)\d+年", RegexOptions.IgnoreCase);

        /// <summary>
        /// With IsMatch the trailing .* adds nothing; any phrase containing the two characters
        /// matches.
        /// </summary>
        private static Regex CjolWorkExperienceDetail = new Regex(@"负责.*", RegexOptions.IgnoreCase);

        private static Regex Regex_KeyWorkExperience = new Regex(@"绩效考核|最满意的银行|导购|销售|管理|客户经理洽谈|岗位操作技能|收银机|繁忙工作|办理意外伤残索赔|礼品店|培训|零售|抵押|柜台|工作职责|负责|赔款|资料|收款", RegexOptions.IgnoreCase);

        /// <summary>
        /// Covers U+4E00 to U+9FA5 and is applied to one-character strings, so it tests whether a
        /// single character is in that range.
        /// </summary>
        private static Regex ChineseRegex = new Regex("[\u4e00-\u9fa5]", RegexOptions.Compiled);

        /// <summary>
        /// Only ever given a single character, so this is a whitespace test for that character.
        /// </summary>
        private static Regex BlankRegex = new Regex(@"^\s$", RegexOptions.Compiled);

        public static void MarkTextPhrases(Text text)
        {
            var phraseList = text.ToPhraseList();
            foreach (Phrase phrase in phraseList)
            {
                MarkPhrase(phrase);
            }
        }

        private static void MarkPhrase(Phrase phrase)
        {
            // The checks are separate ifs with no else, so tags accumulate in this order.
            if (Job51WorkExpDuration.IsMatch(phrase.TrimContent))
            {
                phrase.Tags.Add(Tag.WorkExperienceDuration);
            }

            if (SchoolRegex.IsMatch(phrase.TrimContent))
            {
                phrase.Tags.Add(Tag.SchoolPhrase);
            }

            // The 60-character limit keeps long passages that merely mention a degree word from
            // being tagged as a degree phrase.
            if (DegreeRegex.IsMatch(phrase.TrimContent) && phrase.TrimContent.Length < 60)
            {
                phrase.Tags.Add(Tag.DegreePhrase);
            }

            if (CompanyRegex.IsMatch(phrase.TrimContent))
            {
                phrase.Tags.Add(Tag.CompanyPhrase);
            }

            if (JobTitleRegex.IsMatch(phrase.TrimContent))
            {
                phrase.Tags.Add(Tag.JobTitle);
            }

            if (CjolWorkExperienceDetail.IsMatch(phrase.TrimContent))
            {
                phrase.Tags.Add(Tag.WorkExperiencePhrase);
            }

            if (Regex_KeyWorkExperience.IsMatch(phrase.TrimContent))
            {
                phrase.Tags.Add(Tag.WorkExperienceKeyPhrase);
            }
        }

        /// <summary>
        /// 寻找家常称呼的词条
        /// </summary>
        /// <param name="phraseList"></param>
        public static void MarkUsualNamePhrase(IList<Phrase> phraseList)
        {
            // A null list is ignored instead of throwing.
            if (phraseList == null)
                return;

            foreach (var pharse in phraseList)
            {
                // 不得超过50字
                if (pharse.Content.Length > 50)
                    continue;
                // Splits on the plain space only and does not lowercase, unlike
                // IsEnglishNameRelated, so tokens are looked up exactly as written.
                string[] arr = pharse.Content.Split(' ');
                foreach (var arry in arr)
                {
                    if (FieldUtils.EnglishNameHashTable.Contains(arry))
                    {
                        pharse.Tags.Add(Tag.EnglishName);
                        // Stops at the first hit, so the tag is added at most once per phrase.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 去掉前后空格
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string PhraseTrim(string text)
        {
            // Null, empty or all-whitespace input yields null, not an empty string.
            if (string.IsNullOrWhiteSpace(text))
                return null;

            int start = 0;
            int end = text.Length - 1;
            string trimText;

            // Example: "  ab " moves start to 2 and end to 3, giving Substring(2, 2) = "ab".
            while (start < text.Length && BlankRegex.IsMatch(text[start].ToString()))
            {
                start++;
            }

            while (end >= start && BlankRegex.IsMatch(text[end].ToString()))
            {
                end--;
            }

            if (end < start)
                trimText = null;
            else
                trimText = text.Substring(start, end - start + 1);
            return trimText;
        }

        /// <summary>
        /// 去掉数字的前缀和后缀
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string NumPhraseTrim(string text)
        {
            string trimText;
            // Keeps the span from the first to the last ASCII digit, including anything between
            // them; "第12-34号" gives "12-34", and text without a digit gives null.
            if (string.IsNullOrWhiteSpace(text))
                return null;

            Func<char, bool> isDigital = null;
            // Only ASCII 0 to 9 count, so full-width digits are trimmed away like any other
            // character.
            isDigital = c => c >= '0' && c <= '9';
            int start = 0;
            int end = text.Length - 1;

            while (start < text.Length && !isDigital(text[start]))
                start++;

            while (end >= start && !isDigital(text[end]))
                end--;

            if (end < start)
                trimText = null;
            else
                trimText = text.Substring(start, end - start + 1);
            return trimText;
        }

        /// <summary>
        /// 寻找中文常称姓氏的词条
        /// </summary>
        /// <param name="phraseList"></param>
        public static void MarkChineseFamilyNamePhrase(IList<Phrase> phraseList)
        {
            if (phraseList == null)
                return;

            foreach (var pharse in phraseList)
            {
                // Uses Content rather than TrimContent, so a leading space makes the first
                // character non-Chinese and sends the phrase to the romanized branch.
                var pharseContent = pharse.Content;
                // Only phrases of 2 to 25 characters are considered.
                if (string.IsNullOrWhiteSpace(pharseContent) || pharseContent.Length > 25 || pharseContent.Length < 2)
                    continue;

                var headChar = pharseContent[0].ToString();
                if (ChineseRegex.IsMatch(headChar))
                {
                    // A single-character surname match tags the phrase and skips the compound
                    // check.
                    if (FieldUtils.ChineseFamilyNameHashTable.Contains(headChar))
                    {
                        pharse.Tags.Add(Tag.ChineseName);
                        continue;
                    }

                    // 复姓
                    headChar = pharseContent.Replace(" ", "");
                    // Spaces are removed first so a compound surname split by a space still
                    // matches; the length test covers a Chinese first character followed only by
                    // spaces.
                    if (headChar.Length > 1 && FieldUtils.ChineseComplexFamilyNameHashTable.Contains(headChar.Substring(0, 2)))
                    {
                        pharse.Tags.Add(Tag.ChineseName);
                        continue;
                    }
                }
                else
                {
                    // For non-Chinese text, there must be at least two space-separated tokens and
                    // the first or last must match englishWordRegex before any lowercased token is
                    // looked up in the pinyin surname table.
                    var contentArr = pharseContent.ToLower().Split(' ');
                    if (contentArr.Count() > 1
                        && (FieldUtils.englishWordRegex.IsMatch(contentArr[0])
                        || FieldUtils.englishWordRegex.IsMatch(contentArr.Last())))
                    {
                        foreach (var content in contentArr)
                        {
                            if (FieldUtils.ChineseFamilyNamePinyinHashTable.Contains(content))
                            {
                                pharse.Tags.Add(Tag.ChineseName);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查单个字符串是否疑似英文名 
        /// </summary>
        /// <param name="trimedContent"></param>
        public static bool IsEnglishNameRelated(string trimedContent)
        {
            // Returns false for null, empty, over 50 characters, or text failing englishWordRegex;
            // otherwise true if any lowercased space-separated token is a known English name.
            if (string.IsNullOrEmpty(trimedContent))
                return false;

            bool result = false;

            if (trimedContent.Length > 50)
                return result;
            else
            {
                if (!FieldUtils.englishWordRegex.IsMatch(trimedContent))
                    return result;
                else
                {
                    string[] tempArr = trimedContent.ToLower().Split(' ');
                    foreach (var temp in tempArr)
                    {
                        if (FieldUtils.EnglishNameHashTable.Contains(temp))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 检查单个字符串是否疑似中文常见姓氏 
        /// </summary>
        /// <param name="trimedContent"></param>
        public static bool IsChineseFamilyNameRelated(string trimedContent)
        {
            // Same 2 to 25 length window as MarkChineseFamilyNamePhrase, but returns a result
            // instead of tagging.
            bool isRelated = false;
            if (string.IsNullOrWhiteSpace(trimedContent) || trimedContent.Length > 25 || trimedContent.Length < 2)
                return isRelated;

            string headChar = null;
            int index = 0;
            // Unlike the marker, scans forward to the first Chinese character anywhere, using
            // FieldUtils.chineseCharacterRegex, so "Mr 王" is checked from index 3.
            while (index < trimedContent.Length)
            {
                if (FieldUtils.chineseCharacterRegex.IsMatch(trimedContent[index].ToString()))
                {
                    headChar = trimedContent[index].ToString();
                    break;
                }
                index++;
            }

            if (headChar != null)
            {
                if (FieldUtils.ChineseFamilyNameHashTable.Contains(headChar))
                    return true;

                // The compound check needs at least one character after the first Chinese one.
                if (index + 1 < trimedContent.Length)
                {
                    // 复姓
                    headChar = trimedContent.Substring(index).Replace(" ", "");
                    if (headChar.Length > 1 && FieldUtils.ChineseComplexFamilyNameHashTable.Contains(headChar.Substring(0, 2)))
                        return true;
                }
            }

            // Also reached when a Chinese character was found but matched no surname, so mixed
            // text can still pass through the pinyin tokens.
            var str = trimedContent;
            var strArr = str.ToLower().Split(' ');
            if (strArr.Count() > 1
                && (FieldUtils.englishWordRegex.IsMatch(strArr[0])
                || FieldUtils.englishWordRegex.IsMatch(strArr.Last())))
            {
                foreach (var s in strArr)
                {
                    if (FieldUtils.ChineseFamilyNamePinyinHashTable.Contains(s))
                    {
                        return true;
                    }
                }
            }

            return isRelated;
        }

        /// <summary>
        /// Null or empty input counts as blacklisted; otherwise true when the text, with spaces
        /// removed, contains any entry as a substring.
        /// </summary>
        public static bool IsBlackName(string trimedContent)
        {
            if (string.IsNullOrEmpty(trimedContent))
                return true;

            trimedContent = trimedContent.Replace(" ", "");
            foreach (var name in FieldUtils.BlackNameHashTable)
            {
                if (trimedContent.Contains(name))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first character whose one-character string is in NumHashTable.
        /// </summary>
        public static bool ContainNum(string phraseContent)
        {
            int index = 0;
            var str = phraseContent;
            bool flag = false;
            while (index < str.Length)
            {
                if (FieldUtils.NumHashTable.Contains(str[index].ToString()))
                {
                    flag = true;
                    break;
                }
                index++;
            }
            return flag;
        }

        /// <summary>
        /// Returns the first DegreeList entry found as a substring, so list order decides which
        /// entry wins when several occur; null when none is present.
        /// </summary>
        public static string ContainDegree(string phraseContent)
        {
            string degreeEntities = null;
            foreach (var s in FieldUtils.DegreeList)
            {
                if (phraseContent.Contains(s))
                {
                    degreeEntities = s;
                    break;
                }
            }
            return degreeEntities;
        }

        /// <summary>
        /// Same first-match rule over SchoolList.
        /// </summary>
        public static string ContainSchool(string phraseContent)
        {
            string schoolEntities = null;
            foreach (var s in FieldUtils.SchoolList)
            {
                if (phraseContent.Contains(s))
                {
                    schoolEntities = s;
                    break;
                }
            }

            return schoolEntities;
        }

        /// <summary>
        /// Same first-match rule over CompanyList.
        /// </summary>
        public static string ContainCompany(string phraseContent)
        {
            string companyEntities = null;
            foreach (var s in FieldUtils.CompanyList)
            {
                if (phraseContent.Contains(s))
                {
                    companyEntities = s;
                    break;
                }
            }
            return companyEntities;
        }
    }
}
