/*
 * Matches resume phrases to field names and paragraph names using each phrase's per-field
 * probabilities. The first two methods rank each phrase's probabilities over a given field list
 * and group phrases by their top-ranked field. One then keeps only the strongest phrase per field
 * with a summed score; the other keeps every phrase with an averaged score. The paragraph methods
 * score each sub-paragraph in ParagraphFieldHelper.SubParagraphFieldListDic by summing, over
 * non-date phrases, each phrase's best probability among that paragraph's fields. They return the
 * highest-scoring name and prefer the caller's current name on ties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.ResumeParser.DataStructure;
using Daldezo.ResumeParse.Common.ParseModel;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    internal sealed class MatchHelper
    {
        /// <summary>
        /// For each field that is the top-ranked field of at least one phrase, only the phrase with
        /// the highest probability for it is kept, keyed by baseIndex plus the phrase's position.
        /// matchMeasure is the sum of the kept probabilities. Example: with baseIndex 10 and top
        /// fields Name 0.9, Name 0.7, Phone 0.8, the result is {10: Name 0.9, 12: Phone 0.8} and
        /// matchMeasure is 1.7.
        /// </summary>
        public static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup(int baseIndex, List<Phrase> phraseList, List<string> fieldList, out double matchMeasure)
        {
            Dictionary<int, List<KeyValuePair<string, double>>> map = new Dictionary<int, List<KeyValuePair<string, double>>>();
            
            int j = 0;
            foreach (var phrase in phraseList)
            {
                List<KeyValuePair<string, double>> pl = new List<KeyValuePair<string, double>>();
                foreach (var field in fieldList)
                {
                    // Every field in fieldList must be a key of each phrase's FieldProbabilityDic,
                    // or this indexer throws KeyNotFoundException.
                    pl.Add(new KeyValuePair<string, double>(field, phrase.FieldProbabilityDic[field]));
                }
                var l = new List<KeyValuePair<string, double>>(pl.OrderByDescending(t => t.Value));
                map.Add(baseIndex + j++, l);
            }

            Dictionary<string, List<KeyValuePair<int, double>>> dupMap = new Dictionary<string, List<KeyValuePair<int, double>>>();
            foreach (var index in map.Keys)
            {
                // First() gives the top-ranked field because the list was sorted descending; an
                // empty fieldList makes it throw for any phrase.
                KeyValuePair<string, double> info = map[index].First();
                string s = info.Key;
                
                if (!dupMap.ContainsKey(s))
                {
                    dupMap.Add(s, new List<KeyValuePair<int, double>>());
                }
                dupMap[s].Add(new KeyValuePair<int, double>(index, info.Value));
            }

            Dictionary<int, KeyValuePair<string, double>> uniqueMap = new Dictionary<int, KeyValuePair<string, double>>();
            foreach (var t in dupMap.Keys)
            {
                // OrderByDescending is stable, so among phrases tied on probability the one with
                // the lowest index is kept.
                KeyValuePair<int, double> p = dupMap[t].OrderByDescending(h => h.Value).First();
                uniqueMap.Add(p.Key, new KeyValuePair<string, double>(t, p.Value));
            }

            //匹配度的计算
            matchMeasure = 0;
            // With no phrases this loop does not run and matchMeasure stays 0.
            foreach (var z in uniqueMap.Keys)
            {
                if (uniqueMap[z].Key.Contains("Key"))
                {
                    matchMeasure += uniqueMap[z].Value;
                }
                else
                {
                    matchMeasure += uniqueMap[z].Value;
                }
            }

            return uniqueMap;

        }

        /// <summary>
        /// 获取字段完全匹配时最大字段概率到最小字段概率的映射
        /// </summary>
        public static Dictionary<string, List<KeyValuePair<int, double>>> GetMaxMatchMap(int baseIndex, List<Phrase> phraseList, List<string> fieldList, out double duplicateMeasure)
        {
            // Builds the same per-phrase ranking and top-field grouping as GetMaxMatchGroup, with
            // the same requirement that every field in fieldList exists in each phrase's
            // FieldProbabilityDic.
            Dictionary<int, List<KeyValuePair<string, double>>> map = new Dictionary<int, List<KeyValuePair<string, double>>>();

            int j = 0;
            foreach (var phrase in phraseList)
            {
                List<KeyValuePair<string, double>> pl = new List<KeyValuePair<string, double>>();
                foreach (var field in fieldList)
                {
                    pl.Add(new KeyValuePair<string, double>(field, phrase.FieldProbabilityDic[field]));
                }
                var l = new List<KeyValuePair<string, double>>(pl.OrderByDescending(t => t.Value));
                map.Add(baseIndex + j++, l);
            }

            Dictionary<string, List<KeyValuePair<int, double>>> dupMap = new Dictionary<string, List<KeyValuePair<int, double>>>();
            foreach (var index in map.Keys)
            {
                KeyValuePair<string, double> info = map[index].First();
                string s = info.Key;

                if (!dupMap.ContainsKey(s))
                {
                    dupMap.Add(s, new List<KeyValuePair<int, double>>());
                }
                dupMap[s].Add(new KeyValuePair<int, double>(index, info.Value));
            }

            // Every phrase is kept per field, sorted by probability descending, so the caller sees
            // all phrases competing for the same field rather than only the winner.
            Dictionary<string, List<KeyValuePair<int, double>>> uniqueMap = new Dictionary<string, List<KeyValuePair<int, double>>>();

            foreach (var j2 in dupMap.Keys)
            {
                uniqueMap[j2] = new List<KeyValuePair<int, double>>(dupMap[j2].OrderByDescending(h => h.Value));
            }

            //匹配度的计算
            duplicateMeasure = 0;
            // Each field's summed probability is divided by the number of times that field occurs
            // in fieldList, and the total is then averaged over the distinct top fields. Example:
            // fieldList [Name, Phone, Phone] with top fields Name 0.9, Name 0.7, Phone 0.8 gives
            // Name 1.6/1 and Phone 0.8/2 = 0.4, so the total 2.0 divided by 2 fields is 1.0.
            foreach (var field in dupMap.Keys)
            {
                // count is at least 1, because every key of dupMap was taken from fieldList.
                int count = (from item in fieldList
                             where item == field
                             select item).Count();
                double measure = dupMap[field].Select(t => t.Value).Sum();

                //找到字段的出现的次数，算出平均的measure
                duplicateMeasure += (measure / count);
            }

            // With an empty phraseList, dupMap is empty and this becomes 0.0/0, which yields NaN.
            duplicateMeasure = duplicateMeasure / dupMap.Count();


            return uniqueMap;

        }

        #region 段落与短句的匹配

        /// <summary>
        /// 根据优先算法获取最优的匹配段落名字
        /// </summary>
        public static string GetPhraseParagraphName(List<Phrase> phraseList, string paragraghName)
        {
            // Null or empty input yields null, unlike the empty string returned when no paragraph
            // scores above zero.
            if (phraseList == null || phraseList.Count <= 0)
            {
                return null;
            }

            // Maps each sub-paragraph name to the field names that belong to it.
            Dictionary<string, List<string>> map = ParagraphFieldHelper.SubParagraphFieldListDic;
            // Date phrases (FieldName "Date" ignoring case, or any tag containing "date") are
            // skipped in scoring, so an all-date list would leave every score at zero. Returning
            // the caller's name here avoids that. Each phrase's Tags must be non-null for Exists.
            if (phraseList.Count(item => (item.FieldName.Equals("Date", StringComparison.OrdinalIgnoreCase)
                            || item.Tags.Exists(t => t.ToLower().Contains("date")))) == phraseList.Count)
            {
                return paragraghName;
            }

            Dictionary<string, double> pList = new Dictionary<string, double>();
            foreach (var p in map)
            {
                double m = 0;
                foreach (var phrase in phraseList)
                {
                    if (!phrase.FieldName.Equals("Date", StringComparison.OrdinalIgnoreCase)
                        && !phrase.Tags.Exists(t => t.ToLower().Contains("date")))
                    {
                        // Adds the phrase's highest probability among this paragraph's fields;
                        // First() throws if the phrase has no probability for any of them.
                        m += (from item in phrase.FieldProbabilityDic
                              where p.Value.Contains(item.Key)
                              orderby item.Value descending
                              select item).First().Value;
                    }
                }

                // Paragraphs with a zero total are left out, so they can never be chosen.
                if (m > 0)
                {
                    pList.Add(p.Key, m);
                }
            }

            if (pList != null && pList.Count > 0)
            {
                // Tie example: Edu {School, Degree} scoring 0.6 + 0.3 and Work {Company} scoring
                // 0.2 + 0.7 both total 0.9. If paragraghName is "work", the passed string "work"
                // is returned as given; otherwise the first tied entry in enumeration order is
                // returned.
                double maxP = (from item in pList
                               orderby item.Value descending
                               select item).First().Value;
                List<KeyValuePair<string, double>> l = (from item in pList
                                                        where item.Value == maxP
                                                        select item).ToList();
                if (l != null && l.Count > 0)
                {
                    if (l.Exists(item => item.Key.Equals(paragraghName, StringComparison.OrdinalIgnoreCase)))
                    {
                        return paragraghName;
                    }
                    else
                    {
                        return l[0].Key;
                    }
                }
                return (from item in pList
                        orderby item.Value descending
                        select item).First().Key;
            }

            // Reached when no paragraph scored above zero.
            return "";
        }

        /// <summary>
        /// 根据优先算法获取最优的匹配段落名字
        /// </summary>
        public static string GetPhraseNonDescriptionParagraphName(List<Phrase> phraseList, string paragraghName)
        {
            if (phraseList == null || phraseList.Count <= 0)
            {
                return null;
            }

            Dictionary<string, List<string>> map = ParagraphFieldHelper.SubParagraphFieldListDic;
            if (phraseList.Count(item => (item.FieldName.Equals("Date", StringComparison.OrdinalIgnoreCase)
                            || item.Tags.Exists(t => t.ToLower().Contains("date")))) == phraseList.Count)
            {
                return paragraghName;
            }

            Dictionary<string, double> pList = new Dictionary<string, double>();
            foreach (var p in map)
            {
                double m = 0;
                foreach (var phrase in phraseList)
                {
                    if (!phrase.FieldName.Equals("Date", StringComparison.OrdinalIgnoreCase)
                        && !phrase.Tags.Exists(t => t.ToLower().Contains("date")))
                    {
                        m += (from item in phrase.FieldProbabilityDic
                              where p.Value.Contains(item.Key)
                              orderby item.Value descending
                              select item).First().Value;
                    }
                }

                if (m > 0)
                {
                    pList.Add(p.Key, m);
                }
            }

            // Scoring is the same as in GetPhraseParagraphName, but selection considers only names
            // that do not contain "Description" (case-sensitive). If every scored paragraph has
            // such a name, or none scored, "" is returned.
            if (pList != null && pList.Any(t => !t.Key.Contains("Description")))
            {
                // Filtering happens after scoring; the check above ensures at least one scored
                // paragraph is not a description section, so this sequence is not empty.
                var descOnly = from t in pList
                               where !t.Key.Contains("Description")
                               select t;

                double maxP = (from item in descOnly
                               orderby item.Value descending
                               select item).First().Value;
                List<KeyValuePair<string, double>> l = (from item in descOnly
                                                        where item.Value == maxP
                                                        select item).ToList();
                if (l != null && l.Count > 0)
                {
                    // The caller's name is preferred only when it is itself a non-Description
                    // paragraph tied at the maximum.
                    if (l.Exists(item => item.Key.Equals(paragraghName, StringComparison.OrdinalIgnoreCase)))
                    {
                        return paragraghName;
                    }
                    else
                    {
                        return l[0].Key;
                    }
                }
                return (from item in descOnly
                        orderby item.Value descending
                        select item).First().Key;
            }

            return "";
        }

        #endregion

    }
}
