/*
 * Moves the borders of paragraph ranges in linkedRangeList so that a time range in phraseList
 * stays inside one paragraph. It also relabels paragraphs that a run of adjoining dates links to a
 * paragraph named LookupText(1750). A paragraph is a span of phrase indexes read with GetMinIndex
 * and GetMaxIndex. A phrase's TimeRangeMappedStart or TimeRangeMappedEnd gives the index of the
 * other end of its time range, and negative values are skipped. AdjustWorkExperience gets its
 * chain of dates from FindContinuousTimeRanges, which parses each range's end phrases to DateTime.
 * Borders change in place through SetMinIndex, SetMaxIndex and TieParagraph, and new ranges are
 * inserted with AddRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.PhraseMarker;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common;


namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    /// <summary>
    /// 解析前准备。调整,索引时间关系,并将这将同一时间,作为的一个段落存储
    /// 这部分负责将 短语列表中的工作经验等信息打包成段落。
    /// </summary>
    partial class ResumeTreeMatch
    {
        /// <summary>
        /// 整理每个段落中,时间的关系.
        /// </summary>
        private void AdjustParagraph()
        {
            // Each pass works on the shared linkedRangeList, so it sees the borders and names left
            // by the passes before it.
            AdjustWorkExperience();
            AdjustCjolWorkDetail();
            AdjustCareerObjective();
            AdjustTrainingInfomation();
            AdjustEducation();
        }

        /// <summary>
        /// 根据时间，调整指定段落的首尾。
        /// </summary>
        private void AdjustByTimePair(string pragraghName)
        {
            // previousptr is always the node just before ptr, whatever its name, so a matching
            // paragraph is compared with its real neighbours.
            LinkedListNode<ParagraphRange> ptr = linkedRangeList.First;
            LinkedListNode<ParagraphRange> previousptr = null;   // 记录上一个段落

            while (ptr != null)
            {
                if (GetParagraphName(ptr.Value) == pragraghName)
                {
                    int ptrwordPosition = -1;        // 段落开头的时间，在原文章中的词索引。
                    int ptrendwordPosition = -1;     // 段落结尾的时间，在原文章中的词索引。

                    int paragraphStart = GetMinIndex(ptr.Value);
                    int paragraphEnd = GetMaxIndex(ptr.Value);

                    // A paragraph with no phrase index is left alone, but it still becomes
                    // previousptr for the next paragraph.
                    if (paragraphStart < 0)
                    {
                        previousptr = ptr;
                        ptr = ptr.Next;
                        continue;
                    }

                    // Looks for a time range that started before this paragraph and whose later
                    // phrase is the paragraph's first or second phrase. The first-phrase check
                    // runs second, so it wins when both match. The length test keeps
                    // paragraphStart + 1 inside the paragraph.
                    if (paragraphEnd - paragraphStart > 0
                        && phraseList[paragraphStart + 1].TimeRangeMappedStart > -1
                        && phraseList[paragraphStart + 1].TimeRangeMappedStart < paragraphStart)
                    {
                        ptrwordPosition = phraseList[paragraphStart + 1].TimeRangeMappedStart;
                    }

                    if (phraseList[paragraphStart].TimeRangeMappedStart > -1
                        && phraseList[paragraphStart].TimeRangeMappedStart < paragraphStart)
                    {
                        ptrwordPosition = phraseList[paragraphStart].TimeRangeMappedStart;
                    }

                    // Looks the other way, for a range starting at the last or second-last phrase
                    // that runs past paragraphEnd. The second-last check runs later and wins. The
                    // border is the phrase where that range starts.
                    if (phraseList[paragraphEnd].TimeRangeMappedEnd > paragraphEnd)
                    {
                        ptrendwordPosition = paragraphEnd;
                    }

                    if (paragraphEnd - paragraphStart > 0
                        && phraseList[paragraphEnd - 1].TimeRangeMappedEnd > paragraphEnd)
                    {
                        ptrendwordPosition = paragraphEnd - 1;
                    }

                    // 段落开头的时间落在上一个段落里。
                    if (previousptr != null && ptrwordPosition > -1)
                    {
                        // Example: previous is 10..20, current is 21..30, and phrase 21 maps its
                        // start to 18. Previous becomes 10..17 and current becomes 18..30. If the
                        // mapped start were 10, previous would be left empty, so it is tied to the
                        // current paragraph's name instead.
                        if (ptrwordPosition - 1 >= GetMinIndex(previousptr.Value))
                        {
                            SetMaxIndex(previousptr.Value, ptrwordPosition - 1);
                            SetMinIndex(ptr.Value, ptrwordPosition);
                        }
                        else
                        {
                            TieParagraph(previousptr.Value, GetParagraphName(ptr.Value));
                        }
                    }

                    // 段落结尾的时间属于下一个段落。
                    if (ptr.Next != null && ptrendwordPosition > -1)
                    {
                        // The same rule works forward. With current 21..30 and phrase 29 whose
                        // range ends past 30, current becomes 21..28 and the next paragraph starts
                        // at 29. If current would be left empty, it is tied to the next
                        // paragraph's name.
                        if (ptrendwordPosition - 1 >= GetMinIndex(ptr.Value))
                        {
                            SetMinIndex(ptr.Next.Value, ptrendwordPosition);
                            SetMaxIndex(ptr.Value, ptrendwordPosition - 1);
                        }
                        else
                        {
                            TieParagraph(ptr.Value, GetParagraphName(ptr.Next.Value));
                        }
                    }
                }

                previousptr = ptr;
                ptr = ptr.Next;
            }
        }

        /// <summary>
        /// 根据时间，调整所有段落的首尾。
        /// </summary>
        private void AdjustByTimePair()
        {
            // This is the same border pass as the named overload, but it covers every non-null
            // paragraph with min at least 0 and max not below min. At the end it also checks the
            // third-last phrase. For the second- and third-last phrases it accepts a range ending
            // exactly at paragraphEnd, not only past it.
            LinkedListNode<ParagraphRange> ptr = linkedRangeList.First;
            LinkedListNode<ParagraphRange> previousptr = null;   // 记录上一个段落

            while (ptr != null)
            {
                if (ptr.Value != null)
                {
                    int paragraphStart = GetMinIndex(ptr.Value);
                    int paragraphEnd = GetMaxIndex(ptr.Value);

                    if (paragraphStart > -1 && paragraphEnd >= paragraphStart)
                    {
                        int ptrwordPosition = -1;        // 段落开头的时间，在原文章中的词索引。
                        int ptrendwordPosition = -1;     // 段落结尾的时间，在原文章中的词索引。

                        if (paragraphEnd - paragraphStart > 0
                            && phraseList[paragraphStart + 1].TimeRangeMappedStart > -1
                            && phraseList[paragraphStart + 1].TimeRangeMappedStart < paragraphStart)
                        {
                            ptrwordPosition = phraseList[paragraphStart + 1].TimeRangeMappedStart;
                        }

                        if (phraseList[paragraphStart].TimeRangeMappedStart > -1
                            && phraseList[paragraphStart].TimeRangeMappedStart < paragraphStart)
                        {
                            ptrwordPosition = phraseList[paragraphStart].TimeRangeMappedStart;
                        }

                        if (phraseList[paragraphEnd].TimeRangeMappedEnd > paragraphEnd)
                        {
                            ptrendwordPosition = paragraphEnd;
                        }

                        if (paragraphEnd - paragraphStart > 0
                            && phraseList[paragraphEnd - 1].TimeRangeMappedEnd >= paragraphEnd)
                        {
                            ptrendwordPosition = paragraphEnd - 1;
                        }

                        // This check runs last, so the third-last phrase wins over later ones. The
                        // length test keeps paragraphEnd - 2 at or after paragraphStart.
                        if (paragraphEnd - paragraphStart > 1
                            && phraseList[paragraphEnd - 2].TimeRangeMappedEnd >= paragraphEnd)
                        {
                            ptrendwordPosition = paragraphEnd - 2;
                        }

                        // 段落开头的时间落在上一个段落里。
                        if (previousptr != null && ptrwordPosition > -1)
                        {
                            if (ptrwordPosition - 1 >= GetMinIndex(previousptr.Value))
                            {
                                SetMaxIndex(previousptr.Value, ptrwordPosition - 1);
                                SetMinIndex(ptr.Value, ptrwordPosition);
                            }
                            else
                            {
                                TieParagraph(previousptr.Value, GetParagraphName(ptr.Value));
                            }
                        }

                        // 段落结尾的时间属于下一个段落。
                        if (ptr.Next != null && ptrendwordPosition > -1)
                        {
                            if (ptrendwordPosition - 1 >= GetMinIndex(ptr.Value))
                            {
                                SetMinIndex(ptr.Next.Value, ptrendwordPosition);
                                SetMaxIndex(ptr.Value, ptrendwordPosition - 1);
                            }
                            else
                            {
                                TieParagraph(ptr.Value, GetParagraphName(ptr.Next.Value));
                            }
                        }
                    }
                }

                previousptr = ptr;
                ptr = ptr.Next;
            }
        }

        /// <summary>
        /// 用一组连续的时间，调整工作经历段落。
        /// </summary>
        private void AdjustWorkExperience()
        {
            // Finds the first paragraph named LookupText(1750) for which GetDoRelateToParagraphKey
            // is true. The date chain is searched from its first phrase.
            LinkedListNode<ParagraphRange> ptr = linkedRangeList.First;

            while (ptr != null)
            {
                if (GetParagraphName(ptr.Value) == LookupText(1750) && GetDoRelateToParagraphKey(ptr.Value))
                {
                    break;
                }
                ptr = ptr.Next;
            }

            if (ptr == null)
                return;

            List<KeyValuePair<int, int>> continuousTimeRanges = FindContinuousTimeRanges(GetMinIndex(ptr.Value));

            // Fewer than two chained ranges give nothing to relabel.
            if (continuousTimeRanges.Count < 2)
                return;

            for (int i = 0; i < continuousTimeRanges.Count; i++)
            {
                KeyValuePair<int, int> timeRange = continuousTimeRanges[i];

                // Skip paragraphs that end before this time range starts. If the list runs out,
                // the pass stops.
                while (ptr != null && timeRange.Key > GetMaxIndex(ptr.Value))
                {
                    ptr = ptr.Next;
                }

                if (ptr == null)
                    return;

                // A range wholly inside a paragraph pulls that paragraph into the chain. A
                // paragraph already named LookupText(1750) is kept, one with
                // GetDoRelateToParagraphKey true ends the pass, and any other is tied to
                // LookupText(1750). ptr only moves forward, so several ranges in one paragraph
                // just revisit it.
                if (timeRange.Key >= GetMinIndex(ptr.Value) && timeRange.Value <= GetMaxIndex(ptr.Value))
                {
                    if (string.Equals(GetParagraphName(ptr.Value), LookupText(1750), StringComparison.Ordinal))
                        continue;

                    if (GetDoRelateToParagraphKey(ptr.Value))
                        return;

                    TieParagraph(ptr.Value, LookupText(1750));
                }

                // A range that starts inside this paragraph but ends past it crosses a border, so
                // the pass stops. Example: paragraph 40..60 with range 55..63 returns here.
                if (timeRange.Key >= GetMinIndex(ptr.Value)
                    && timeRange.Key <= GetMaxIndex(ptr.Value)
                    && timeRange.Value > GetMaxIndex(ptr.Value))
                {
                    return;
                }
            }
        }


        /// <summary>
        /// 找出一段连续的，隔得很近的一组时间
        /// </summary>
        /// <param name="startIndex">哪个时间开始</param>
        /// <returns></returns>
        private List<KeyValuePair<int, int>> FindContinuousTimeRanges(int startIndex)
        {
            // Returns (start phrase, end phrase) index pairs for the time ranges from startIndex
            // on whose dates join into one chain. It returns an empty list when fewer than two
            // usable ranges exist.
            List<KeyValuePair<int, int>> result = new List<KeyValuePair<int, int>>();   // 連續時間pair 在源文章中的索引
            List<KeyValuePair<int, int>> timePairList = new List<KeyValuePair<int, int>>(); // 時間pair 在源文章中的索引
            List<KeyValuePair<DateTime, DateTime>> dateTimePairList = new List<KeyValuePair<DateTime, DateTime>>();

            for (int i = startIndex; i < phraseList.Count; i++)
            {

                // Records each range by its start phrase, then jumps to its end phrase so that
                // phrases inside the range are not read again. Example: phrase 12 mapping its end
                // to 14 gives pair (12, 14), and after i++ the scan goes on at 15.
                if (phraseList[i].TimeRangeMappedEnd > 0)
                {
                    timePairList.Add(new KeyValuePair<int, int>(i, phraseList[i].TimeRangeMappedEnd));
                    i = phraseList[i].TimeRangeMappedEnd;
                }
            }

            if (timePairList.Count < 2)
                return result;         //如果compare对数少于2 直接返回。

            dateTimePairList = GetDateTimePairList(timePairList);

            if (dateTimePairList.Count != timePairList.Count)
            {
                return result;
            }

            // Drops ranges whose start date is not before their end date, removing the same
            // positions from both lists. timePairList must be filtered first, because its lambda
            // indexes the still-unfiltered dateTimePairList.
            timePairList = timePairList.Where((item, index) => dateTimePairList[index].Key < dateTimePairList[index].Value).ToList();
            dateTimePairList = dateTimePairList.Where(_ => _.Key < _.Value).ToList();

            if (dateTimePairList.Count < 2)
                return result;         //如果compare对数少于2 直接返回。

            // The first valid range always starts the chain. This pass reads the ranges newest
            // first: a range joins when its end date equals the chain's current start or is one
            // month before it. Example: after 2015-03..2018-06, the range 2012-07..2015-02 joins,
            // and the start becomes 2012-07. A range that does not meet is skipped, and the scan
            // goes on.
            result.Add(timePairList[0]);
            DateTime lastTmpStart = dateTimePairList[0].Key;
            for (int i = 1; i < dateTimePairList.Count; i++)
            {
                DateTime thisTmpEnd = dateTimePairList[i].Value;
                if (lastTmpStart == thisTmpEnd || lastTmpStart == thisTmpEnd.AddMonths(1))
                {
                    result.Add(timePairList[i]);
                    lastTmpStart = dateTimePairList[i].Key;
                }
            }

            // If nothing joined, the ranges are tried oldest first. A range joins when its start
            // equals the chain's current end or is one month after it, as with 2012-07..2015-02
            // followed by 2015-03..2018-06.
            if (result.Count == 1)
            {
                DateTime lastTmpEnd = dateTimePairList[0].Value;
                for (int i = 1; i < dateTimePairList.Count; i++)
                {
                    DateTime thisTmpStart = dateTimePairList[i].Key;
                    if (lastTmpEnd == thisTmpStart || thisTmpStart == lastTmpEnd.AddMonths(1))
                    {
                        result.Add(timePairList[i]);
                        lastTmpEnd = dateTimePairList[i].Value;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Parses the Content of each pair's start and end phrase with
        /// DateTimeConverter.TryParseDateTime. It adds one DateTime pair per input pair, in input
        /// order, which FindContinuousTimeRanges relies on to match the two lists by index.
        /// </summary>
        private List<KeyValuePair<DateTime, DateTime>> GetDateTimePairList(List<KeyValuePair<int, int>> timeRangeList)
        {
            List<KeyValuePair<DateTime, DateTime>> result = new List<KeyValuePair<DateTime, DateTime>>();

            foreach (var timeRange in timeRangeList)
            {
                DateTime start = DateTimeConverter.TryParseDateTime(phraseList[timeRange.Key].Content);
                DateTime end = DateTimeConverter.TryParseDateTime(phraseList[timeRange.Value].Content);
                result.Add(new KeyValuePair<DateTime, DateTime>(start, end));
            }

            return result;
        }

        /// <summary>
        /// Runs only when there is no Education paragraph and at least one TrainingInformation
        /// paragraph. It asks each training paragraph to split itself by
        /// DivideEducationByEducationPattern. A null result, or the range itself, means nothing was
        /// split off.
        /// </summary>
        private void AdjustTrainingInfomation()
        {
            if (linkedRangeList.Where(_ => _.ParagraphName == ENameOfParagraph.Education).Count() == 0)
            {
                if (linkedRangeList.Where(_ => _.ParagraphName == ENameOfParagraph.TrainingInformation).Count() == 0)
                    return;

                bool somethingAdded = false;
                do
                {
                    somethingAdded = false;

                    foreach (var ptrRange in linkedRangeList.Where(_ => _.ParagraphName == ENameOfParagraph.TrainingInformation))
                    {
                        var additionalRange = ptrRange.DivideEducationByEducationPattern(phraseList);


                        if (additionalRange != null && additionalRange != ptrRange)
                        {
                            // After an insertion the foreach stops, so the query is not enumerated
                            // further. The do-while then starts a new scan, and it repeats until a
                            // full pass adds nothing.
                            AddRange(additionalRange);
                            somethingAdded = true;
                            break;
                        }
                    }
                }
                while (somethingAdded == true);
            }
        }

    }
}
