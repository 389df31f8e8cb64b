/*
 * Splits and examines résumé paragraph ranges using the date spans and repeated phrases found in
 * the shared phraseList. A date span is a pair of phrase indices: the start phrase's
 * TimeRangeMappedEnd points to the end phrase. GetTimeRanges collects these pairs, and the
 * inclusion tests parse their text through TryParseTime so that a matching range holding a span
 * outside its first span can be cut in two. GetRepeatPhraseStatistics counts repeated phrases,
 * GetRepeatPhraseKeyDic filters them, and GetRepeatPhrasePattern checks them for a strict
 * interleaved order. The pattern methods take a dictionary in that shape and read its first and
 * last entries as the start and end of each repeated block.
 */
namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    using Daldezo.ResumeParse.Common;
    using Daldezo.ResumeParse.Common.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Daldezo.ResumeParse.Common.ParseModel;
    using Daldezo.ResumeParse.NewResumeParser;

    partial class ResumeTreeMatch
    {
        /// <summary>
        /// Walks linkedRangeList and splits each range whose name matches the looked-up name and
        /// whose State is not Paragraph. The split happens at the first later date span that is not
        /// contained in the range's first span. After a split, the loop restarts from the list
        /// head, because AddRange has changed the list during iteration. The shortened node and the
        /// new range are then checked again. For example, suppose range 10..40 has spans (12,14)
        /// and (25,27), and these parse to Jan 2015–Mar 2018 and Apr 2018–Jan 2020. The second span
        /// is not inside the first, so the range becomes 10..24 and a new range 25..40 is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostProcessWorkRangesByTimeRange2()
        {
            LinkedListNode<ParagraphRange> currentNode = null;
            var isRestart = false;
            do
            {
                isRestart = false;
                for (currentNode = linkedRangeList.First; currentNode != null; currentNode = currentNode.Next)
                {
                    if (currentNode.Value.ParagraphName != ResourceStrings.StringLookup.Lookup(1750))
                    {
                        continue;
                    }
                    if (currentNode.Value.State == RangeState.Paragraph)
                    {
                        continue;
                    }
                    var timeRangesList = GetTimeRanges(currentNode.Value);
                    if (timeRangesList.Count > 1)
                    {
                        // Every later span is compared with the first span only, not with its
                        // neighbour.
                        KeyValuePair<int, int> firstTimeRange = timeRangesList.First();
                        KeyValuePair<string, string> firstTimeRangeStrings = new KeyValuePair<string, string>(phraseList[firstTimeRange.Key].Content, phraseList[firstTimeRange.Value].Content);

                        var isSplit = false;
                        int i = 1;
                        while (i < timeRangesList.Count)
                        {
                            KeyValuePair<int, int> currentTimeRange = timeRangesList[i];
                            KeyValuePair<string, string> nextTimeRangeStrings = new KeyValuePair<string, string>(phraseList[currentTimeRange.Key].Content, phraseList[currentTimeRange.Value].Content);
                            // This is true for partial overlap as well as for fully separate
                            // spans. It is false when any of the four strings fails to parse, so
                            // unparseable dates never cause a split.
                            if (IsTimeRangeTotallyUnIncluded(firstTimeRangeStrings, nextTimeRangeStrings))
                            {
                                ParagraphRange splitLastRange = new ParagraphRange();
                                // The new range starts at the later span's start phrase, inherits
                                // the old MaxIndex, and keeps the same name and paragraph key. The
                                // current range then ends one phrase before that span.
                                splitLastRange.MinIndex = currentTimeRange.Key;
                                splitLastRange.MaxIndex = currentNode.Value.MaxIndex;
                                splitLastRange.ParagraphName = currentNode.Value.ParagraphName;
                                splitLastRange.DoRelateToParagraphKey = currentNode.Value.DoRelateToParagraphKey;
                                currentNode.Value.MaxIndex = currentTimeRange.Key - 1;
                                AddRange(splitLastRange);
                                isSplit = true;
                                break;
                            }
                            i++;
                        }

                        if (isSplit)
                        {
                            isRestart = true;
                            break;
                        }
                    }
                }
            } while (isRestart);
        }

        /// <summary>
        /// Returns the contents of the first start phrase in [MinIndex, MaxIndex) and of its mapped
        /// end phrase, or a pair of empty strings if there is none. Unlike GetTimeRanges, it does
        /// not check that the end phrase lies inside the range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private KeyValuePair<string, string> GetFirstTimeRange(ParagraphRange range)
        {
            for (int start = range.MinIndex; start < range.MaxIndex; start++)
            {
                if (phraseList[start].TimeRangeMappedEnd > 0)
                {
                    return new KeyValuePair<string, string>(phraseList[start].Content, phraseList[phraseList[start].TimeRangeMappedEnd].Content);
                }
            }
            return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        /// <summary>
        /// Lists (start, end) phrase-index pairs in ascending start order. A phrase at MaxIndex is
        /// never taken as a start. A pair is kept only when its end lies in (MinIndex, MaxIndex],
        /// so spans that run past the range are dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<KeyValuePair<int, int>> GetTimeRanges(ParagraphRange range)
        {
            var timeRangesList = new List<KeyValuePair<int, int>>();
            for (int start = range.MinIndex; start < range.MaxIndex; start++)
            {
                if (phraseList[start].TimeRangeMappedEnd > 0)
                {
                    int tem = phraseList[start].TimeRangeMappedEnd;
                    if (tem > range.MinIndex && tem <= range.MaxIndex)
                    {
                        timeRangesList.Add(new KeyValuePair<int, int>(start, tem));
                    }
                }
            }
            return timeRangesList;
        }

        /// <summary>
        /// Returns true only when all four strings parse and span 2 lies within span 1, with shared
        /// endpoints allowed. Span 1 must start no later than span 2 and end no earlier than it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTimeRangeTotallyIncluded(KeyValuePair<string, string> range1, KeyValuePair<string, string> range2)
        {
            if (string.IsNullOrEmpty(range1.Key) || string.IsNullOrEmpty(range1.Value))
            {
                return false;
            }
            if (string.IsNullOrEmpty(range2.Key) || string.IsNullOrEmpty(range2.Value))
            {
                return false;
            }
            DateTime date1;
            if (!TryParseTime(range1.Key, out date1))
            {
                return false;
            }
            DateTime date2;
            if (!TryParseTime(range1.Value, out date2))
            {
                return false;
            }

            DateTime date3;
            if (!TryParseTime(range2.Key, out date3))
            {
                return false;
            }
            DateTime date4;
            if (!TryParseTime(range2.Value, out date4))
            {
                return false;
            }

            if (date1 <= date3 && date2 >= date4)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A string is first parsed with DateTime.TryParse. If that fails, the lowercased text is
        /// checked for any of three looked-up words, and a match yields the first day of the
        /// current month. Empty input yields 1/1/0001 and false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryParseTime(object timeString, out DateTime time)
        {
            // The argument is cast to string here, so the callers' string arguments are what this
            // relies on.
            if (string.IsNullOrEmpty((string)timeString))
            {
                time = new DateTime(1, 1, 1);
                return false;
            }
            if (DateTime.TryParse((string)timeString, out time))
            {
                return true;
            }
            string s = timeString.ToString().ToLower();
            if (s.Contains(ResourceStrings.StringLookup.Lookup(7272))
                || s.Contains(ResourceStrings.StringLookup.Lookup(7282))
                || s.Contains(ResourceStrings.StringLookup.Lookup(7300)))
            {
                time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTimeRangeTotallyUnIncluded(KeyValuePair<string, string> range1, KeyValuePair<string, string> range2)
        {
            if (string.IsNullOrEmpty(range1.Key) || string.IsNullOrEmpty(range1.Value))
            {
                return false;
            }
            if (string.IsNullOrEmpty(range2.Key) || string.IsNullOrEmpty(range2.Value))
            {
                return false;
            }
            DateTime date1;
            // This method uses TryParseTime, like IsTimeRangeTotallyIncluded, so a span ending in
            // an "until now" word is accepted here as well.
            if (!TryParseTime(range1.Key, out date1))
            {
                return false;
            }
            DateTime date2;
            if (!TryParseTime(range1.Value, out date2))
            {
                return false;
            }

            DateTime date3;
            if (!TryParseTime(range2.Key, out date3))
            {
                return false;
            }
            DateTime date4;
            if (!TryParseTime(range2.Value, out date4))
            {
                return false;
            }

            if (!(date1 <= date3 && date2 >= date4))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Block i is the pair (i-th index of the first phrase, i-th index of the last phrase). For
        /// each block, the method picks the last date span that starts after the previous block's
        /// end (or after range.MinIndex for block 0) and ends at or before the block's start. It
        /// returns one span per block, or null if any block has none. For example, with MinIndex 0,
        /// blocks (5,8) and (20,23), and spans (1,3) and (12,14), the result is [(1,3), (12,14)].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<KeyValuePair<int, int>> GetRepeatPhraseAndTimePattern(ParagraphRange range, 
            Dictionary<string, List<int>> repeatPhrasePatternDic, List<KeyValuePair<int, int>> patternTimeRange_RangeList)
        {
            if (patternTimeRange_RangeList == null 
                || patternTimeRange_RangeList.Count == 0)
            {
                return null;
            }

            var patternList = new List<KeyValuePair<int, int>>();
            // This assumes every entry has the same count, as GetRepeatPhrasePattern ensures, and
            // that the dictionary is not empty.
            for (int index = 0; index < repeatPhrasePatternDic.First().Value.Count; index++)
            {
                patternList.Add(new KeyValuePair<int, int>(repeatPhrasePatternDic.First().Value[index], repeatPhrasePatternDic.Last().Value[index]));
            }

            Dictionary<int, KeyValuePair<int, int>> tempDic = new Dictionary<int, KeyValuePair<int, int>>();
            for (int i = 0; i < patternList.Count; i++)
            {
                int start = i == 0 ? range.MinIndex : patternList[i - 1].Value;
                int end = patternList[i].Key;
                // The comparison `item.Key > start` is strict, so a span starting exactly at
                // MinIndex or at the previous block's end is not counted.
                var results = patternTimeRange_RangeList.Where(item => item.Key > start && item.Value <= end);
                if (results.Count() > 0)
                {
                    tempDic.Add(i, results.Last());
                }
            }

            // Keys are added in block order, so Values come back in block order.
            if (tempDic.Count == patternList.Count)
            {
                return tempDic.Values.ToList();
            }
            return null;
        }

        /// <summary>
        /// Builds the same block pairs as GetRepeatPhraseAndTimePattern and hands them to
        /// DoDivideByPatternRanges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DevideByRepeatPhrasePattern(ParagraphRange range, Dictionary<string, List<int>> repeatPhrasePatternDic)
        {
            var patternList = new List<KeyValuePair<int, int>>();
            for (int index = 0; index < repeatPhrasePatternDic.First().Value.Count; index++)
            {
                patternList.Add(new KeyValuePair<int, int>(repeatPhrasePatternDic.First().Value[index], repeatPhrasePatternDic.Last().Value[index]));
            }

            DoDivideByPatternRanges(range, patternList);
        }


        /// <summary>
        /// Keeps the phrases that occur exactly repeatCount times, judged by their first
        /// occurrence. That occurrence's FieldName must contain the looked-up text and its
        /// FieldProbability must be at least threshhold.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, List<int>> GetRepeatPhraseKeyDic(Dictionary<string, List<int>> repeatPhraseDic, int repeatCount, double threshhold)
        {
            var tempDic = new Dictionary<string, List<int>>();
            foreach (var item in repeatPhraseDic)
            {
                if (item.Value.Count == repeatCount)
                {
                    var firstPhraseIndex = item.Value.First();
                    if (phraseList[firstPhraseIndex].FieldName.Contains(ResourceStrings.StringLookup.Lookup(542))
                        && phraseList[firstPhraseIndex].FieldProbability >= threshhold)
                    {
                        tempDic.Add(item.Key, item.Value);
                    }
                }
            }
            return tempDic;
        }

        /// <summary>
        /// This method needs at least two phrases. If all phrases have equal counts, they must pass
        /// IsPhrasesInSpecificOrder and are returned ordered by first occurrence. If counts differ,
        /// at least three phrases are needed and exactly two distinct counts must exist, one of
        /// them held by a single phrase. The first phrase with the smaller count is removed before
        /// the order check. For example, counts A:3, B:3, C:2 give countDic {3:2, 2:1}, so C is
        /// dropped and A, B are checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, List<int>> GetRepeatPhrasePattern(Dictionary<string, List<int>> repeatStatisticsDic)
        {
            if (repeatStatisticsDic == null || repeatStatisticsDic.Count <= 1)
            {
                return null;
            }

            if (repeatStatisticsDic.Max(item => item.Value.Count) == repeatStatisticsDic.Min(item => item.Value.Count))
            {
                if (IsPhrasesInSpecificOrder(repeatStatisticsDic))
                {
                    Dictionary<string, List<int>> orderedDict = new Dictionary<string, List<int>>();
                    foreach (var item in repeatStatisticsDic.OrderBy(item => item.Value.Min()))
                    {
                        orderedDict.Add(item.Key, item.Value);
                    }
                    return orderedDict;
                }
                return null;
            }
            else
            {
                if (repeatStatisticsDic.Count < 3)
                {
                    return null;
                }

                var countDic = new Dictionary<int, int>();
                foreach (var item in repeatStatisticsDic)
                {
                    if (!countDic.ContainsKey(item.Value.Count))
                    {
                        countDic.Add(item.Value.Count, 0);
                    }
                    countDic[item.Value.Count]++;
                }

                // With counts A:3, B:2, C:2, D:2, the check passes because count 3 has one phrase.
                // The phrase removed is still the first one with count 2.
                if (countDic.Count != 2 || countDic.Values.Min() != 1)
                {
                    return null;
                }

                var removePhrase = repeatStatisticsDic.Where(item => item.Value.Count == countDic.Keys.Min()).First().Key;


                Dictionary<string, List<int>> orderedDict = new Dictionary<string, List<int>>();
                foreach (var item in repeatStatisticsDic.Where(item => item.Key != removePhrase).OrderBy(item => item.Value.Min()))
                {
                    orderedDict.Add(item.Key, item.Value);
                }
                if (IsPhrasesInSpecificOrder(orderedDict))
                {
                    return orderedDict;
                }
                return null;
            }

        }

        /// <summary>
        /// Phrases are sorted by first occurrence. Each phrase's i-th index must be strictly below
        /// the next phrase's i-th index for every i. For example, A [3,10,17] and B [5,12,19] pass,
        /// while B [5,9,19] fails at i = 1 because 10 &gt;= 9.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsPhrasesInSpecificOrder(Dictionary<string, List<int>> repeatStatisticsDic)
        {
            if (repeatStatisticsDic.Max(item => item.Value.Count) != repeatStatisticsDic.Min(item => item.Value.Count))
            {
                return false;
            }
            var orderedStatisticsDic = repeatStatisticsDic.OrderBy(item => item.Value.Min());
            for (int columnIndex = 0; columnIndex < repeatStatisticsDic.Count - 1; columnIndex++)
            {
                for (int i = 0; i < repeatStatisticsDic.First().Value.Count; i++)
                {
                    if (orderedStatisticsDic.ElementAt(columnIndex).Value[i] >= orderedStatisticsDic.ElementAt(columnIndex + 1).Value[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Groups phrases in [MinIndex, MaxIndex], inclusive, by trimmed content and keeps groups
        /// with more than one index. Index lists are in ascending order. Phrases are skipped if
        /// their field is ignored, if they are part of a date span (either mapped index not
        /// negative), or if they are blank after trimming.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, List<int>> GetRepeatPhraseStatistics(ParagraphRange range, HashSet<string> ignoreFields)
        {
            Dictionary<string, List<int>> statisticsResult = new Dictionary<string, List<int>>();
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                if (!ignoreFields.Contains(phraseList[i].FieldName)
                    && phraseList[i].TimeRangeMappedEnd < 0
                    && phraseList[i].TimeRangeMappedStart < 0)
                {
                    string phrase = phraseList[i].Content.Trim();
                    if (!string.IsNullOrEmpty(phrase))
                    {
                        if (!statisticsResult.ContainsKey(phrase))
                        {
                            statisticsResult.Add(phrase, new List<int>());
                        }
                        statisticsResult[phrase].Add(i);
                    }
                }
            }
            Dictionary<string, List<int>> result = new Dictionary<string, List<int>>();
            foreach (var item in statisticsResult.Where(item => item.Value.Count > 1))
            {
                result.Add(item.Key, item.Value);
            }
            return result;
        }
    }
}
