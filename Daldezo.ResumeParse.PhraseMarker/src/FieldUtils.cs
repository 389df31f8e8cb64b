/*
 * Loads and caches the lookup data used to mark names, degrees, schools and companies in resume
 * text. Each public property builds its set or list on first access, stores it in a static field
 * and returns that same instance afterwards. Name sets come from text files under the application
 * base directory, with their locations read from appSettings. Digits, degrees, school words and
 * company suffixes are fixed in code. The pinyin surname set is built from the Chinese surname
 * set, so reading it first also loads the surname file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.PhraseMarker
{
    class FieldUtils
    {
        /// <summary>
        /// Matches runs of ASCII letters only, so apostrophes, accents and digits split a word:
        /// "O'Neil" yields "O" and "Neil".
        /// </summary>
        public static Regex englishWordRegex = new Regex("[A-Za-z]+", RegexOptions.Compiled);
        /// <summary>
        /// Covers the basic CJK Unified Ideographs block U+4E00 to U+9FA5; extension-block
        /// characters and full-width punctuation fall outside it and act as separators.
        /// </summary>
        public static Regex chineseCharacterRegex = new Regex("[\u4e00-\u9fa5]+", RegexOptions.Compiled);

        private static HashSet<string> englishNameHashTable;
        private static HashSet<string> chineseFamilyNamePinyinHashTable;
        private static HashSet<string> chineseFamilyNameHashTable;
        private static HashSet<string> chineseComplexFamilyNameHashTable;
        private static HashSet<string> blackNameHashTable;
        private static HashSet<string> numHashTable;
        private static List<string> degreeList;
        private static List<string> schoolList;
        private static List<string> companyList;

        public static HashSet<string> EnglishNameHashTable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (englishNameHashTable == null)
                {
                    // The path comes from the EnglishNameFile appSetting, resolved against the
                    // application base directory. A missing key makes Path.Combine throw
                    // ArgumentNullException, and a missing file makes the StreamReader constructor
                    // throw.
                    string filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["EnglishNameFile"]);
                    TextReader textReader = new StreamReader(filepath);

                    englishNameHashTable = new HashSet<string>();
                    String name = textReader.ReadLine();
                    while (name != null)
                    {
                        // Only the first match on each line is kept.
                        MatchCollection collection = ((Regex)englishWordRegex).Matches(name);
                        if (collection.Count > 0)
                        {
                            String word = collection[0].Groups[0].Value;
                            // Single-letter matches are dropped, so the line "J. Smith" adds
                            // nothing: its first match is "J", and "Smith" is never looked at.
                            if (word.Length > 1)
                            {
                                // The set uses the default ordinal comparer, so "Smith" and
                                // "smith" are separate entries and lookups are case-sensitive.
                                englishNameHashTable.Add(word);
                            }
                        }

                        name = textReader.ReadLine();
                    }
                    textReader.Close();
                }

                return englishNameHashTable;
            }
        }

        public static HashSet<string> ChineseFamilyNamePinyinHashTable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (chineseFamilyNamePinyinHashTable == null)
                {
                    chineseFamilyNamePinyinHashTable = new HashSet<string>();

                    // Iterating the property rather than the field loads the surname file on
                    // demand.
                    foreach (String name in ChineseFamilyNameHashTable)
                    {
                        String pinyin = PinyinUtil.ConvertFirstSpell(name);
                        // Empty or single-letter conversions are skipped; a surname gives its full
                        // spelling, such as "wang".
                        if (string.IsNullOrEmpty(pinyin) || pinyin.Length < 2) continue;

                        // Two surnames with the same spelling collapse into one entry.
                        chineseFamilyNamePinyinHashTable.Add(pinyin);
                    }
                }

                return chineseFamilyNamePinyinHashTable;
            }
        }

        public static HashSet<string> ChineseFamilyNameHashTable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (chineseFamilyNameHashTable == null)
                {
                    // The field is assigned only after the whole file has been read, so a failed
                    // read leaves it null and the next access tries again.
                    chineseFamilyNameHashTable = GetChineseFamilyNameHashTable();
                }

                return chineseFamilyNameHashTable;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static HashSet<String> GetChineseFamilyNameHashTable()
        {
            string materialPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["PhraseMarkerMaterial"]);
            // The file name is appended with a forward slash to the PhraseMarkerMaterial
            // directory. StreamReader detects a byte order mark and otherwise reads UTF-8, so the
            // file must be saved that way for the Chinese regex to match.
            string filepath = materialPath + "/ChineseFamilyNameEx.txt";
            TextReader textReader = new StreamReader(filepath);

            HashSet<string> tempHashTable = new HashSet<string>();
            String name = textReader.ReadLine();
            while (name != null)
            {
                // Every run of Chinese characters on a line is added as its own entry, so a line
                // may hold one surname or several separated by spaces.
                MatchCollection collection = ((Regex)chineseCharacterRegex).Matches(name);
                foreach (Match matcher in collection)
                {
                    String cc = matcher.Groups[0].Value;
                    // Repeated surnames across lines collapse into one entry.
                    tempHashTable.Add(cc);
                }

                name = textReader.ReadLine();
            }
            textReader.Close();

            return tempHashTable;
        }

        public static HashSet<string> ChineseComplexFamilyNameHashTable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (chineseComplexFamilyNameHashTable == null)
                {
                    chineseComplexFamilyNameHashTable = GetChineseComplexFamilyNameHashTable();
                }

                return chineseComplexFamilyNameHashTable;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static HashSet<String> GetChineseComplexFamilyNameHashTable()
        {
            string materialPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["PhraseMarkerMaterial"]);
            // Parsed exactly like the single-surname file, so characters written together stay one
            // entry: a line holding two adjacent characters yields a single two-character string.
            string filepath = materialPath + "/ChineseComplexFamilyNameEx.txt";
            TextReader textReader = new StreamReader(filepath);

            HashSet<string> tempHashTable = new HashSet<string>();
            String name = textReader.ReadLine();
            while (name != null)
            {
                MatchCollection collection = ((Regex)chineseCharacterRegex).Matches(name);
                foreach (Match matcher in collection)
                {
                    String cc = matcher.Groups[0].Value;
                    tempHashTable.Add(cc);
                }

                name = textReader.ReadLine();
            }
            textReader.Close();

            return tempHashTable;
        }

        public static HashSet<string> BlackNameHashTable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (blackNameHashTable == null)
                {
                    blackNameHashTable = GetBlackNameblackNameHashTable();
                }

                return blackNameHashTable;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static HashSet<String> GetBlackNameblackNameHashTable()
        {
            string materialPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["PhraseMarkerMaterial"]);
            string filepath = materialPath + "/BlackName.txt";
            TextReader textReader = new StreamReader(filepath);

            HashSet<string> tempHashTable = new HashSet<string>();
            String name = textReader.ReadLine();
            while (name != null)
            {
                // The "#" test runs on the untrimmed line, so a line with spaces before "#" is
                // kept as an entry, and a blank line adds an empty string.
                if (!name.StartsWith("#"))
                {
                    // Entries are trimmed and lowercased, so a candidate must be lowercased before
                    // Contains for a match to be found.
                    tempHashTable.Add(name.Trim().ToLower());
                }
                name = textReader.ReadLine();
            }
            textReader.Close();

            return tempHashTable;
        }

        public static HashSet<string> NumHashTable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (numHashTable == null)
                {
                    // Holds ten ASCII and ten full-width digits as one-character strings, so a
                    // digit test checks a single character turned into a string; multi-digit
                    // numbers are not members.
                    numHashTable = new HashSet<String>(new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9",
              "０","１","２","３","４","５","６","７","８","９"});
                }

                return numHashTable;
            }
        }

        public static List<string> DegreeList
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (degreeList == null)
                {
                    // In list order "专科" comes before "大学专科", so a caller that stops at the first
                    // entry found as a substring reports "专科" for a text containing "大学专科".
                    degreeList = new List<string>(new[] { "博士", "硕士", "研究生", "本科", "学士", "专科", "大专", "大学专科", "普通高校专科", "成人高校专科", "中专", "高中", "初中", "小学" });
                }

                return degreeList;
            }
        }

        public static List<string> SchoolList
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (schoolList == null)
                {
                    // Shares words such as "本科", "专科" and "中专" with DegreeList, so the same text
                    // can match both lists.
                    schoolList = new List<string>(new[] { "学校", "大学", "本科", "学院", "中学", "高中", "专业", "专科", "职业", "中专", "初中", "小学" });
                }

                return schoolList;
            }
        }

        public static List<string> CompanyList
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (companyList == null)
                {
                    // "有限公司" is listed before longer suffixes that end with it, such as "股份有限公司",
                    // so a first-match substring scan in list order stops on the short form.
                    companyList = new List<string>(new[] { "有限公司", "股份有限公司", "信息技术有限公司", "科技有限公司", "研究所", "公司", "贸易有限公司", "投资有限公司", "资产管理有限公司", "企业管理", "金融服务集团", "传媒有限公司" });
                }

                return companyList;
            }
        }
    }
}
