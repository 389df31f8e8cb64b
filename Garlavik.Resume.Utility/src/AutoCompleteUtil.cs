/*
 * Builds a table from Solr facet counts that maps each prefix to keyword frequencies, stores it as
 * XML in keywords.bin, and returns the most frequent keywords for a typed prefix. Generate fetches
 * the counts, expands each term into all of its leading prefixes and saves the table through
 * WriteKeywords. The static constructor loads the file once through ReadKeywords into
 * keywordsDict, which Get reads. Because the table is never reloaded, a file written by Generate
 * only takes effect in a process that first touches this class after the write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Garlavik.Resume.Utility
{
    public class AutoCompleteUtil
    {
        /// <summary>
        /// Keyed by prefix; each value maps a full keyword to its summed count, ordered by keyword
        /// text.
        /// </summary>
        private static readonly Dictionary<string, SortedDictionary<string, int>> keywordsDict;
        /// <summary>
        /// Runs once on first use; if keywords.bin is absent the table starts empty, and if it is
        /// malformed the type initializer throws and every later call to this class fails.
        /// </summary>
        static AutoCompleteUtil()
        {
            if (!File.Exists("keywords.bin"))
            {
                keywordsDict = new Dictionary<string, SortedDictionary<string, int>>();
                return;
            }
            Stream stream = new FileStream("keywords.bin",
                                      FileMode.Open,
                                      FileAccess.Read,
                                      FileShare.Read);

            keywordsDict = ReadKeywords(stream);
            stream.Close();
        }
        public static IEnumerable<KeyValuePair<string, int>> Get(string prefix)
        {
            Console.WriteLine(keywordsDict.Count);
            try
            {
                // OrderBy is stable, so Reverse gives count descending with ties in reverse
                // alphabetical order; for example {java:5, javascript:9, jax:5} yields javascript,
                // jax, java. The query is deferred until enumerated, and an unknown prefix returns
                // null.
                return keywordsDict[prefix].OrderBy(t => t.Value).Reverse().Take(10);
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }
        public static void Generate()
        {
            // get frequency table from solr
            string xml = ResumeUtil.WebGet("http://203.0.113.10:8080/solr_resume/select/",
                "qt=standard&q=*:*&facet=true&facet.field=current_location&facet.field=expected_location&facet.field=current_title_f&facet.field=expected_role_f&facet.field=university_f&facet.field=major_f&facet.field=current_industry_f&facet.field=recent_employer&facet.limit=600");
            XElement xmlRoot = XElement.Load(new StringReader(xml));

            // If no list named facet_fields exists, this is null and the next line throws.
            XElement facetIndexElement = xmlRoot.Descendants("lst").Where(item => item.Attribute("name").Value == "facet_fields").FirstOrDefault();
            IEnumerable<XElement> elements = from item in facetIndexElement.Descendants("int") select item;

            // insert into dictionary
            Dictionary<string, SortedDictionary<string, int>> result = new Dictionary<string, SortedDictionary<string, int>>();
            foreach (var item in elements)
            {
                string key = item.Attribute("name").Value;
                // The element's text node holds the count.
                int frequency = int.Parse(item.FirstNode.ToString());
                // Example: key "sql" with frequency 4 adds sql:4 under "s", "sq" and "sql".
                // Matching is case-sensitive, and an empty key adds nothing.
                for (int i = 0; i < key.Length; i++)
                {
                    string prefix = key.Substring(0, i + 1);
                    SortedDictionary<string, int> list = null;
                    try
                    {
                        list = result[prefix];
                    }
                    catch (KeyNotFoundException)
                    {
                        result[prefix] = new SortedDictionary<string, int>();
                        list = result[prefix];
                    }

                    try
                    {
                        // The read in += throws for a new keyword, so the catch stores the first
                        // count.
                        list[key] += frequency;
                    }
                    catch (KeyNotFoundException)
                    {
                        list[key] = frequency;
                    }

                }
            }
            // save into file system
            Stream stream = new FileStream("keywords.bin",
                                      FileMode.Create,
                                      FileAccess.Write, FileShare.None);
            // FileMode.Create replaces any earlier table; the relative path resolves against the
            // working directory, the same one the static constructor checks.
            WriteKeywords(stream, result);
            stream.Close();
        }

        private static Dictionary<string, SortedDictionary<string, int>> ReadKeywords(Stream stream)
        {
            Dictionary<string, SortedDictionary<string, int>> result = new Dictionary<string, SortedDictionary<string, int>>();
            XElement root = XElement.Load(stream);
            foreach (XElement prefixElement in root.Elements("prefix"))
            {
                SortedDictionary<string, int> list = new SortedDictionary<string, int>();
                foreach (XElement keywordElement in prefixElement.Elements("keyword"))
                {
                    // The explicit int conversion parses the count attribute and throws if it is
                    // missing or not a number.
                    list[keywordElement.Attribute("name").Value] = (int)keywordElement.Attribute("count");
                }
                result[prefixElement.Attribute("name").Value] = list;
            }
            return result;
        }

        private static void WriteKeywords(Stream stream, Dictionary<string, SortedDictionary<string, int>> keywords)
        {
            // Writes keywords/prefix/keyword elements with name and count attributes, the layout
            // ReadKeywords expects.
            XElement root = new XElement("keywords",
                keywords.Select(prefix => new XElement("prefix",
                    new XAttribute("name", prefix.Key),
                    prefix.Value.Select(keyword => new XElement("keyword",
                        new XAttribute("name", keyword.Key),
                        new XAttribute("count", keyword.Value))))));
            root.Save(stream);
        }
    }
}
