/*
 * Splits a main paragraph range into sub-ranges by finding repeated label patterns among the
 * phrases inside it, then merges unnamed neighbouring ranges whose time spans nest. Both division
 * methods filter the shared phraseList to the range and try several want/unwanted label sets with
 * PatternReconizer, accepting a candidate split by comparing how many ranges each attempt yields.
 * DivideWorkMainRange2 sets needAdjustEdges only when it falls back to
 * DevideByRepeatPhrasePattern. The two post-processing methods edit the shared linkedRangeList in
 * place, widening one range and removing the ranges it absorbs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;

using Daldezo.ResumeParse.NewResumeParser.Const;
using Daldezo.ResumeParse.NewResumeParser.Interface.TreeNodes;
using System.Diagnostics;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.Common.ParseModel.BasicInfo;
using Daldezo.ResumeParse.NewResumeParser.MatchResult;
using Daldezo.ResumeParse.NewResumeParser.Extracter;
using System.Runtime.CompilerServices;
namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    partial class ResumeTreeMatch
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DivideWorkMainRange(ParagraphRange mainRange)
        {
            Debug.Assert(mainRange.paraMarker == "7"); //七级标记
            // Only phrases lying wholly inside the range, minus company marks, feed the
            // recognizers, so company names never act as split markers.
            var phraseListQuery =
                from phrase in phraseList
                where phrase.StartIndex >= mainRange.start && phrase.EndIndex <= mainRange.end && phrase.MarkerType != MarkerType.CompanyMark
                select phrase;
            var phraseListTemp = new List<Phrase>(phraseListQuery);
            List<KeyValuePair<int, int>> patternRangeList = null;
            List<string> wantPathDicItems = new List<string>() {
                BLabelValues.Time_Interval, 
                BLabelValues.Time_Interval,
                BLabelValues.Time_Point
            };
            var unWantPathDicItems = new HashSet<string>() { BLabelValues.Pre_Line_Element, BLabelValues.Pre_Line };
            // The first attempt wants time intervals plus a time point and rejects Pre_Line
            // labels.
            string[] splitMarkers = PatternReconizer.GetPattern(phraseListTemp, wantPathDicItems, unWantPathDicItems, GetMinIndex(mainRange), out patternRangeList);
            if (splitMarkers == null)
            {
                // The fallback swaps roles: Pre_Line becomes wanted and Time_Point unwanted. If
                // this also finds nothing, the range is left undivided.
                wantPathDicItems = new List<string>() { BLabelValues.Time_Interval, BLabelValues.Time_Interval, BLabelValues.Pre_Line };
                unWantPathDicItems = new HashSet<string>() { BLabelValues.Pre_Line_Element, BLabelValues.Time_Point };
                splitMarkers = PatternReconizer.GetPattern(phraseListTemp, wantPathDicItems, unWantPathDicItems, GetMinIndex(mainRange), out patternRangeList);
                if (splitMarkers == null)
                {
                    return;
                }
            }
            // The fuzzy pass reuses whichever want/unwanted sets produced the exact pattern, with
            // 1 as its last argument.
            var fuzzyRangeList = FuzzyPatternRecognizer.GetFuzzyPatternRanges(phraseListTemp, wantPathDicItems, unWantPathDicItems, 1);
            // Fuzzy ranges replace the exact ones only when there are more of them but no more
            // than 1.5 times as many. With 4 exact ranges, 5 or 6 fuzzy ranges are taken, while 4
            // or 7 keep the exact split.
            if (fuzzyRangeList.Count > patternRangeList.Count && fuzzyRangeList.Count <= patternRangeList.Count * 1.5)
            {
                patternRangeList = new List<KeyValuePair<int, int>>();
                fuzzyRangeList.ForEach(kvp => patternRangeList.Add(kvp));
            }
            DoDivideByPatternRanges(mainRange, patternRangeList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DivideWorkMainRange2(ParagraphRange mainRange,out bool needAdjustEdges)
        {
            // Stays false on every path except the final repeat-phrase fallback.
            needAdjustEdges = false;
            int preSplitRangeCount = 0;
            int tagRangeCount = 0;
            var phraseListQuery =
                from phrase in phraseList
                where phrase.StartIndex >= mainRange.start && phrase.EndIndex <= mainRange.end && phrase.MarkerType != MarkerType.CompanyMark
                select phrase;
            var phraseListTemp = new List<Phrase>(phraseListQuery);
            string[] splitMarkers;
            List<KeyValuePair<int, int>> patternRangeList = null;
            List<KeyValuePair<int, int>> mergdRangeList;
            Dictionary<string, List<int>> repeatPhraseDic;
            List<string> wantPathDicItems;
            HashSet<string> unWantPathDicItems;

            // The baseline uses two time intervals alone. Its range count, preSplitRangeCount, is
            // the yardstick for every later attempt and stays 0 when no pattern is found.
            wantPathDicItems = new List<string>() { BLabelValues.Time_Interval, BLabelValues.Time_Interval };
            unWantPathDicItems = new HashSet<string>() { BLabelValues.Pre_Line_Element };
            splitMarkers = PatternReconizer.GetPattern(phraseListTemp, wantPathDicItems, unWantPathDicItems, GetMinIndex(mainRange), out patternRangeList);
            if (splitMarkers != null && patternRangeList != null)
            {
                preSplitRangeCount = patternRangeList.Count;
            }

            //first try Tag
            List<KeyValuePair<int, int>> pRangeList = null;
            wantPathDicItems = new List<string>() { BLabelValues.Time_Interval, BLabelValues.Time_Interval, BLabelValues.Time_Point };
            unWantPathDicItems = new HashSet<string>() { BLabelValues.Pre_Line_Element, BLabelValues.Pre_Line, BLabelValues.Other_Explaination };
            // The single tag entry maps to Time_Point and is passed to the tag-aware recognizer
            // together with the wanted labels.
            Dictionary<string, string> tagDic = new Dictionary<string, string>();
            tagDic.Add("", BLabelValues.Time_Point);
            string[] tagSplitMarkers = PatternReconizer.GetPatternWithTagAndMarker(phraseListTemp, wantPathDicItems, tagDic, unWantPathDicItems, GetMinIndex(mainRange), out pRangeList);
            if (tagSplitMarkers != null && pRangeList != null)
            {
                tagRangeCount = pRangeList.Count;
            }
            // The tag split wins only when the baseline found ranges and the tag split found
            // exactly as many. For example, a baseline of 3 and a tag count of 3 divides by the
            // tag ranges and their markers.
            if (preSplitRangeCount != 0 && tagRangeCount == preSplitRangeCount)
            {
                DoDivideByPatternRangesAndDoTag(mainRange, pRangeList, tagSplitMarkers);
                return;
            }

            //second try Marker
            int markerRangeCount = 0;
            List<KeyValuePair<int, int>> patternRangeList2 = null;
            // The marker attempt mirrors the fallback in DivideWorkMainRange and is accepted under
            // the same equal-count rule.
            wantPathDicItems = new List<string>() { BLabelValues.Time_Interval, BLabelValues.Time_Interval, BLabelValues.Pre_Line };
            unWantPathDicItems = new HashSet<string>() { BLabelValues.Pre_Line_Element, BLabelValues.Time_Point };
            string[] splitMarkers2 = PatternReconizer.GetPattern(phraseListTemp, wantPathDicItems, unWantPathDicItems, GetMinIndex(mainRange), out patternRangeList2);
            if (splitMarkers2 != null && patternRangeList2 != null)
            {
                markerRangeCount = patternRangeList2.Count;
            }
            if (preSplitRangeCount != 0 && markerRangeCount == preSplitRangeCount)
            {
                DoDivideByPatternRangesAndDoTag(mainRange, patternRangeList2, splitMarkers2);
                return;
            }

            // Statistics cover repeated phrases among time intervals and pre-line elements and are
            // reused by the checks below.
            repeatPhraseDic = GetRepeatPhraseStatistics(mainRange, new HashSet<string>() { BLabelValues.Time_Interval, BLabelValues.Pre_Line_Element });
            // If any repeated phrase qualifies against the baseline count at ratio 0.5, the
            // baseline ranges and markers are used as they are.
            if (GetRepeatPhraseKeyDic(repeatPhraseDic, preSplitRangeCount, 0.5).Count > 0)
            {
                DoDivideByPatternRangesAndDoTag(mainRange, patternRangeList, splitMarkers);
                return;
            }
            var repeatTimePhraseDic = GetRepeatPhrasePattern(repeatPhraseDic);
            // Without a repeat pattern, the baseline is trusted only when it yields at least two
            // ranges. With zero or one range, nothing is divided.
            if (repeatTimePhraseDic == null)
            {
                if (preSplitRangeCount >= 2)
                {
                    DoDivideByPatternRangesAndDoTag(mainRange, patternRangeList, splitMarkers);
                }
                return;
            }
            // Agreement between the baseline count and the first repeat-pattern entry's occurrence
            // count confirms the baseline split.
            if (preSplitRangeCount == repeatTimePhraseDic.First().Value.Count)
            {
                DoDivideByPatternRangesAndDoTag(mainRange, patternRangeList, splitMarkers);
                return;
            }
            // This tries to reconcile the repeat pattern with the baseline ranges. A null or empty
            // result moves on to the last resort.
            mergdRangeList = GetRepeatPhraseAndTimePattern(mainRange, repeatTimePhraseDic, patternRangeList);
            if (mergdRangeList != null && mergdRangeList.Count > 0)
            {
                DoDivideByPatternRangesAndDoTag(mainRange, mergdRangeList, splitMarkers);
                return;
            }
            // Dividing purely by repeated phrases can leave range edges off, which the out flag
            // reports to the caller.
            DevideByRepeatPhrasePattern(mainRange, repeatTimePhraseDic);
            needAdjustEdges = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void PostProcessWorkRangesByTimeRange()
        {
            bool clearPreRange = false;
            LinkedListNode<ParagraphRange> preWorkRange = null;
            // Each merge removes a node, so the scan restarts from the head and ends only after a
            // full pass with no merge.
            do
            {
                clearPreRange = false;
                preWorkRange = linkedRangeList.First;
                while (preWorkRange != null)
                {
                    LinkedListNode<ParagraphRange> tempWorkRange = preWorkRange.Next;
                    // Only adjacent ranges whose paragraph names both compare equal to the empty
                    // string are merge candidates.
                    if (tempWorkRange != null
                        && StringEquals(GetParagraphName(preWorkRange.Value), "")
                        && StringEquals(GetParagraphName(tempWorkRange.Value), ""))
                    {
                        var currTimeKvp = GetFirstTimeRange(preWorkRange.Value);
                        KeyValuePair<string, string> nextTimeKvp = GetFirstTimeRange(tempWorkRange.Value);
                        // When the next range's first time range lies wholly inside the current
                        // one's, the current range is extended to the next one's max index and the
                        // next is dropped. For example, ranges ending at 20 and 30 become one
                        // range ending at 30.
                        if (IsTimeRangeTotallyIncluded(currTimeKvp, nextTimeKvp))
                        {
                            SetMaxIndex(preWorkRange.Value, GetMaxIndex(tempWorkRange.Value));
                            linkedRangeList.Remove(tempWorkRange);
                            clearPreRange = true;
                            break;
                        }
                    }
                    preWorkRange = preWorkRange.Next;
                }
            } while (clearPreRange);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void PostProcessWorkRangesByTimeRange3()
        {

            bool clearPreRange = false;
            LinkedListNode<ParagraphRange> preWorkRange = null;
            do
            {
                clearPreRange = false;
                preWorkRange = linkedRangeList.First;
                while (preWorkRange != null)
                {
                    // The anchor must be unnamed and have both ends of its first time range
                    // non-empty.
                    if (StringEquals(GetParagraphName(preWorkRange.Value), ""))
                    {
                        var currTimeKvp = GetFirstTimeRange(preWorkRange.Value);
                        if (!IsNullOrEmptyString(currTimeKvp.Key) && !IsNullOrEmptyString(currTimeKvp.Value))
                        {
                            Dictionary<LinkedListNode<ParagraphRange>, KeyValuePair<string, string>> clearPairDic = new Dictionary<LinkedListNode<ParagraphRange>, KeyValuePair<string, string>>();
                            // Consecutive unnamed followers are gathered while each has a complete
                            // time range included in the anchor's. Gathering stops at the first
                            // follower that fails.
                            LinkedListNode<ParagraphRange> tempWorkRange = preWorkRange.Next;
                            while (tempWorkRange != null && StringEquals(GetParagraphName(tempWorkRange.Value), ""))
                            {
                                KeyValuePair<string, string> nextTimeKvp = GetFirstTimeRange(tempWorkRange.Value);
                                if (IsNullOrEmptyString(nextTimeKvp.Key) || IsNullOrEmptyString(nextTimeKvp.Value) || !IsTimeRangeTotallyIncluded(currTimeKvp, nextTimeKvp))
                                {
                                    break;
                                }
                                clearPairDic.Add(tempWorkRange, nextTimeKvp);
                                tempWorkRange = tempWorkRange.Next;
                            }
                            // At least two followers are needed. A single nested follower is left
                            // for the other method, which merges pairs.
                            if (clearPairDic.Count > 1)
                            {
                                var firstTime = clearPairDic.First().Value;
                                var lastTime = clearPairDic.Last().Value;
                                // The followers must cover the anchor exactly, in either order:
                                // the anchor starts where the first follower starts and ends where
                                // the last ends, or the reverse for a descending listing. Values
                                // are trimmed before comparison.
                                if ((StringEquals(TrimString(currTimeKvp.Key), TrimString(firstTime.Key)) && StringEquals(TrimString(currTimeKvp.Value), TrimString(lastTime.Value)))
                                    || (StringEquals(TrimString(currTimeKvp.Key), TrimString(lastTime.Key)) && StringEquals(TrimString(currTimeKvp.Value), TrimString(firstTime.Value))))
                                {
                                    // The anchor takes the last follower's max index, every
                                    // gathered follower is removed, and the scan restarts from the
                                    // head.
                                    SetMaxIndex(preWorkRange.Value, GetMaxIndex(clearPairDic.Last().Key.Value));
                                    foreach (var preTime in clearPairDic)
                                    {
                                        linkedRangeList.Remove(preTime.Key);
                                    }
                                    clearPreRange = true;
                                    break;
                                }
                            }
                        }
                    }
                    preWorkRange = preWorkRange.Next;
                }
            } while (clearPreRange);
        }
    }
}
