/*
 * Loads, once per application domain, the regular expressions and word lists that resume text
 * splitting relies on, and keeps them in two shared dictionaries. The static constructor reads the
 * data folder and optional corpus limits from app settings, then calls LoadRegexes and LoadCorpus.
 * Regex files from the Regexes folder are stored under their file name without extension, and each
 * pattern is compiled according to that name. Corpus XML files from the SolrData folder become
 * lists of name regexes, ordered longest name first. Both public loaders clear their dictionary
 * and rebuild it, so they can be called again to reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Text.RegularExpressions;
using Garlavik.Resume.NewParser.Util;
using Util = Garlavik.Resume.NewParser.Util;
using System.IO;
using System.Xml.Linq;

namespace Daldezo.ResumeParse.TextDivide
{
    public static class MetaData
    {
        //加载配置项
        private static readonly string configDataDir ;
        private static readonly string solrUrl ;
        //大分类corpus的上限
        private static readonly int companyCorpusLimit = 3000;
        /// <summary>
        /// Each limit is the largest number of entries read from a category's XML. It stays 3000
        /// unless the matching app setting parses.
        /// </summary>
        private static readonly int titleCorpusLimit = 3000;
        private static readonly int majorCorpusLimit = 3000;
        //百家姓corpus的上限
        private static readonly int familinameCorpusLimit = 3000;

        static MetaData()
        {
            try
            {
                // A missing ConfigDataDir setting makes Path.Combine throw. Any such failure is
                // replaced by one generic exception, which makes the type unusable.
                configDataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ConfigDataDir"]);
                solrUrl = ConfigurationManager.AppSettings["SolrUrl"];
            }
            catch (Exception)
            {
                throw new Exception("Config setting error.");
            }

            //获取corpus时，corpus-limit的配置项
            try
            {
                // The four settings parse in order, and the first failure ends the block. For
                // example, if TitleCorpusLimit is missing, the company limit is already set, while
                // the title, major and surname limits keep 3000.
                companyCorpusLimit = int.Parse(ConfigurationManager.AppSettings["CompanyCorpusLimit"]);
                titleCorpusLimit = int.Parse(ConfigurationManager.AppSettings["TitleCorpusLimit"]);
                majorCorpusLimit = int.Parse(ConfigurationManager.AppSettings["MajorCorpusLimit"]);
                familinameCorpusLimit = int.Parse(ConfigurationManager.AppSettings["FamilinameCorpusLimit"]);
            }
            catch (Exception)
            {
                //未读取到的上限保持默认值
            }
            LoadRegexes();  //加载正则表达式
            LoadCorpus();   //加载语料库
        }
        //加载语料库
        public static void LoadCorpus()
        {
            corpusDict.Clear();
            // A company name must be followed by one of these organisation suffixes at the end of
            // the text. For "华为", the pattern becomes "华为(有限公司|…|集团公司)$". Title and Major only
            // require the name to end the text.
            LoadSolrCorpus("CompanyName.xml", "COMPANY_NAME_S", companyCorpusLimit, "Company", @"(有限公司|(股份)?有限公司|公司|集团公司|银行|大学|学院|研究所|工作室|集团|研究院|集团公司)$");
            LoadSolrCorpus("Title.xml", "WORK_TITLE_S", titleCorpusLimit, "Title", "$");
            LoadSolrCorpus("Major.xml", "MAJOR_S", majorCorpusLimit, "Major", "$");
            // Familiname is the only category that uses the six-argument overload: a surname
            // matches only at the start, as "^(王)".
            LoadSolrCorpus("Familiname.xml", "FIRST_NAME_S", familinameCorpusLimit, "Familiname", "^(", ")");
        }
        //从xml文件中获取所需要的corpus
        private static void LoadSolrCorpus(object fileName, object facetName, int corpusLimit, object corpusName, object regexstring)
        {
            var data = new { list = new List<ResumeCorpus>() };
            // The file must contain exactly one doc element whose name attribute equals the facet;
            // otherwise Single throws. Only the first corpusLimit str children are kept, in
            // document order. Each one's text must parse as an int for Count.
            XElement x = XElement.Load(Path.Combine(configDataDir, "SolrData", (string)fileName));
            Util.Util.ForEach(x.Descendants("doc")
                .Where(e => e.Attribute("name").Value == (string)facetName)
                .Single()
                .Descendants("str")
                .Take(corpusLimit),
                delegate(XElement e)
                    {
                        data.list.Add(new ResumeCorpus
                            {
                                Name = e.Attribute("name").Value, Count = int.Parse(e.Value), Regex = new Regex(string.Concat(Regex.Escape(e.Attribute("name").Value), (string)regexstring), RegexOptions.IgnoreCase | RegexOptions.Compiled)
                            });
                    });

            // Longest names come first, so a scan in list order tries "北京大学" before a shorter name
            // it contains. Assigning through the indexer replaces any earlier list for the
            // category.
            corpusDict[(string)corpusName] = data.list.OrderByDescending(rc => rc.Name.Length).ToList();
        }

        /// <summary>
        /// Same as the five-argument overload, except that regexprestring goes before the escaped
        /// name. Familiname relies on this to anchor the name at the start.
        /// </summary>
        private static void LoadSolrCorpus(object fileName, object facetName, int corpusLimit, object corpusName, object regexprestring, object regexstring)
        {
            var data = new { list = new List<ResumeCorpus>() };
            XElement x = XElement.Load(Path.Combine(configDataDir, "SolrData", (string)fileName));
            Util.Util.ForEach(x.Descendants("doc")
                .Where(e => e.Attribute("name").Value == (string)facetName)
                .Single()
                .Descendants("str")
                .Take(corpusLimit),
                delegate(XElement e)
                    {
                        data.list.Add(new ResumeCorpus
                            {
                                Name = e.Attribute("name").Value,
                                Count = int.Parse(e.Value),
                                Regex = new Regex(
                                    string.Concat((string)regexprestring, Regex.Escape(e.Attribute("name").Value), (string)regexstring),
                                    RegexOptions.IgnoreCase | RegexOptions.Compiled)
                            });
                    });
            corpusDict[(string)corpusName] = data.list.OrderByDescending(rc => rc.Name.Length).ToList();
        }

        //加载正则表达式
        public static void LoadRegexes()
        {
            // Clearing first keeps a reload from appending duplicates to the lists kept from the
            // previous load.
            regexDict.Clear();
            LoadRegexes("Header.txt");
            LoadRegexes("Footer.txt");
            LoadRegexes("Content.要点（系统导出）.txt");
            LoadRegexes("Content.要点.txt");
            LoadRegexes("Content.txt");
            LoadRegexes("Content.HR版本-内容匹配.txt");
            LoadRegexes("Content.HR版本-多层次.txt");
        }
        //按照分类加载resumeRegex正则表达式
        private static void LoadRegexes(object fileName)
        {
            IEnumerable<ResumeRegex> regexes;
            // Any name not ending in ".txt" is read as XML.
            if (((string)fileName).EndsWith(".txt"))
            {
                regexes = ReadRegexText(Path.Combine(configDataDir, "Regexes", (string)fileName));
            }
            else
            {
                regexes = ReadRegexXML(Path.Combine(configDataDir, "Regexes", (string)fileName));
            }
            // Drops the last four characters, which are taken to be the extension:
            // "Content.要点.txt" becomes the key "Content.要点".
            fileName = ((string)fileName).Substring(0, ((string)fileName).Length - 4);
            if (!regexDict.ContainsKey((string)fileName))
            {
                regexDict[(string)fileName] = new List<ResumeRegex>();
            }
            foreach (ResumeRegex regex in regexes)
            {
                // The key alone decides how a pattern is compiled: Header patterns match a whole
                // line, Footer patterns match a keyword anywhere, and all others are used as
                // written.
                if ((string)fileName == "Header")
                {
                    GenerateParagraphRegex(regex);
                }
                else if ((string)fileName == "Footer")
                {
                    GenerateKeywordRegex(regex);
                }
                else
                {
                    GenerateCommonRegex(regex);
                }
                regexDict[(string)fileName].Add(regex);
            }
        }
        //从txt文件中读取所需要的正则表达式（此处有一层转化）（直接用空格切分）
        private static IEnumerable<ResumeRegex> ReadRegexText(object file)
        {
            using (StreamReader sr = new StreamReader((string)file))
            {
                // ReadToEnd runs while the query is built, so the text is read before the reader
                // is disposed. Lines that are blank or start with sixteen '#' characters are
                // skipped. Each remaining line splits on spaces: the first token is the name and
                // the second is the pattern, and later tokens are ignored. A line with only one
                // token throws when the query is enumerated.
                return from r in sr.ReadToEnd().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                       where r.Trim() != string.Empty && !r.StartsWith("################")
                       select new { t = r.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries) }
                           into c
                           select new ResumeRegex { Name = c.t[0], RegxStr = c.t[1].Trim() };
            }

        }
        //从xml文件中读取正则表达式
        private static IEnumerable<ResumeRegex> ReadRegexXML(object file)
        {
            // Each Item element must have name and Regx children, or Value is read from null.
            return from r in XElement.Load((string)file).Elements("Item")
                   select new ResumeRegex
                   {
                       Name = r.Element("name").Value, 
                       RegxStr = r.Element("Regx").Value
                   };
        }

        //根据正则表达式将关键词都转成一段换行（换段模式下的正则表达式）
        private static void GenerateParagraphRegex(object resumeRegex)
        {
            string str = string.Join("|", (from r in ((string)((ResumeRegex)resumeRegex).RegxStr).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                                           select MetaData.FormatChineseKeyword(r)).ToArray());
            ((ResumeRegex)resumeRegex).Regx = new Regex(string.Format(@"^\s*({0})\s*$", str), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        private static void GenerateKeywordRegex(object resumeRegex)
        {
            // Same alternative handling as the Header case, but without anchors, so the keyword
            // may appear anywhere in the text.
            string str = string.Join("|", (from r in ((ResumeRegex)resumeRegex).RegxStr.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries) select MetaData.FormatChineseKeyword(r)).ToArray());
            ((ResumeRegex)resumeRegex).Regx = new Regex(string.Format(@"({0})", str), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        /// <summary>
        /// With IgnorePatternWhitespace, unescaped spaces in these patterns are ignored and an
        /// unescaped '#' starts a comment.
        /// </summary>
        private static void GenerateCommonRegex(object resumeRegex)
        {
            ((ResumeRegex)resumeRegex).Regx = new Regex(string.Format(
                @"{0}"
                , ((ResumeRegex)resumeRegex).RegxStr)
                , RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
        }
        //格式化中文
        private static string FormatChineseKeyword(object keyword)
        {
            keyword = string.Join("", (from c in (string)keyword
                                       select Util.Util.IsChinese(c) ? c.ToString() + @"[\s　*]*" : c.ToString()).ToArray());
            if (((string)keyword).EndsWith(@"[\s　*]*"))
            {
                keyword = ((string)keyword).Substring(0, ((string)keyword).Length - @"[\s　*]*".Length);
            }
            return (string)keyword;
        }
        //行标记属性（比如键值对、小竖线、）
        public enum lineTag
        {
            empty,
            indented,
            short_line,
            long_line,
            other
        }
        #region 全局变量
        /// <summary>
        /// Static field initializers run before the static constructor body, even though they
        /// appear later in the text, so both dictionaries exist when the loaders fill them.
        /// </summary>
        public static readonly Dictionary<string, List<ResumeRegex>> regexDict = new Dictionary<string, List<ResumeRegex>>();
        public static readonly Dictionary<string, List<ResumeCorpus>> corpusDict = new Dictionary<string, List<ResumeCorpus>>();
        /// <summary>
        /// Matches any run of one or more whitespace characters.
        /// </summary>
        public static readonly Regex blankRegex = new Regex(@"\s+");
        #endregion
    }
}
