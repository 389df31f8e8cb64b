/*
 * Splits paragraph ranges into finer ranges and then groups them into a tree of matches. One range
 * is split where PatternReconizer finds a repeating phrase pattern. Intern-experience ranges are
 * split around phrases tagged as company names. Each split shortens the source range and hands the
 * new tail piece to AddRange. The work shares linkedRangeList, phraseList and text; ReBuildTree
 * requires the ranges to cover indexes without gaps or overlaps and throws otherwise, while
 * MergeConnectedParagraphRanges fuses neighbouring ranges that share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.ParagraphCommon;
using Daldezo.ResumeParse.NewResumeParser.ParseException;
using Daldezo.ResumeParse.PhraseMarker;
using System.Runtime.CompilerServices;
using Daldezo.ResumeParse.Common.Util;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    partial class ResumeTreeMatch
    {
        /// <summary>
        /// 对教育经历列表进行细分
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DivideEducationMainRange(ParagraphRange mainRange)
        {
            // Keeps the phrases whose own Index lies inside the range, counting both MinIndex and
            // MaxIndex.
            List<Phrase> newPhraseList = new List<Phrase>(phraseList.Where((o, idx) => (o.Index >= mainRange.MinIndex && o.Index <= mainRange.MaxIndex)));


            List<KeyValuePair<int, int>> patternRangeList = null;
            List<String> tagNames = new List<string> { (string)LookupText(634), (string)LookupText(634), (string)LookupText(1982) };
            HashSet<String> markerNames = new HashSet<String> { (string)LookupText(4016), (string)LookupText(2406) };
            Dictionary<String, String> markPatternMap = new Dictionary<string, string>();
            markPatternMap.Add((string)LookupText(7430), (string)LookupText(1982));

            // This is the first of several pattern searches, using tags, markers and a
            // marker-to-pattern map. A null result means no repeating pattern was found, and the
            // next configuration is tried; patternRangeList is filled through the out parameter.
            String[] pattern = PatternReconizer.GetPatternWithTagAndMarker(newPhraseList, tagNames, markPatternMap, markerNames, mainRange.MinIndex, out patternRangeList);

            if (pattern == null)
            {
                // The second configuration changes the third tag, one marker and the mapped
                // marker. The collections are rebuilt rather than edited after being passed in.
                tagNames = new List<string> { (string)LookupText(634), (string)LookupText(634), (string)LookupText(2420) };
                markerNames = new HashSet<String> { (string)LookupText(4016), (string)LookupText(1982) };
                markPatternMap = new Dictionary<string, string>();
                markPatternMap.Add((string)LookupText(7460), (string)LookupText(2420));

                pattern = PatternReconizer.GetPatternWithTagAndMarker(newPhraseList, tagNames, markPatternMap, markerNames, mainRange.MinIndex, out patternRangeList);
            }

            if (pattern == null)
            {
                // The third and fourth searches drop the marker map and share one tag list: first
                // with marker names, then with tags alone.
                tagNames = new List<string> { (string)LookupText(634), (string)LookupText(634), (string)LookupText(2406) };
                markerNames = new HashSet<String> { (string)LookupText(4016), (string)LookupText(1982) };
                pattern = PatternReconizer.GetPattern(newPhraseList, tagNames, markerNames, mainRange.MinIndex, out patternRangeList);

                if (pattern == null)
                {
                    pattern = PatternReconizer.GetPattern(newPhraseList, tagNames, mainRange.MinIndex, out patternRangeList);
                }
            }

            // A two-element pattern is checked again against the narrower pair configuration. If
            // that search also matches, its pattern and ranges replace the earlier ones; otherwise
            // the two-element result is kept.
            if (pattern != null && pattern.Count() == 2)
            {
                List<KeyValuePair<int, int>> pairRangeList = null;
                List<String> pairTagNames = new List<string> { (string)LookupText(634), (string)LookupText(634) };
                HashSet<String> pairMarkerNames = new HashSet<String> { (string)LookupText(4016) };
                String[] pairPattern = PatternReconizer.GetPattern(newPhraseList, pairTagNames, pairMarkerNames, mainRange.MinIndex, out pairRangeList);

                if (pairPattern != null)
                {
                    pattern = pairPattern;
                    patternRangeList = pairRangeList;
                }
            }

            // Any pattern found above is used to split and tag the range, and the method ends
            // here.
            if (pattern != null)
            {
                DoDivideByPatternRangesAndDoTag(mainRange, patternRangeList, pattern);
                return;
            }

            // Reached only when every search returned null. It repeats the two-tag, one-marker
            // configuration of the pair check, and it splits only when at least one pattern range
            // came back.
            patternRangeList = null;
            tagNames = new List<string> { (string)LookupText(634), (string)LookupText(634) };
            markerNames = new HashSet<String> { (string)LookupText(4016) };
            pattern = PatternReconizer.GetPattern(newPhraseList, tagNames, markerNames, mainRange.MinIndex, out patternRangeList);

            if (pattern != null && patternRangeList != null && patternRangeList.Count > 0)
            {
                DoDivideByPatternRangesAndDoTag(mainRange, patternRangeList, pattern);
            }
        }

        /// <summary>
        /// 为实习经历块进行预划分
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreProcessInternExperience()
        {
            // Matching nodes are gathered in one pass and processed in a second, so the walk over
            // linkedRangeList is done before AddRange is called.
            List<LinkedListNode<ParagraphRange>> matchNodeList = null;
            LinkedListNode<ParagraphRange> matchNode = null;
            for (LinkedListNode<ParagraphRange> range = linkedRangeList.First; range != null; range = range.Next)
            {
                if (range.Value.ParagraphName == ParagraphKeys.ParagraphKey_InternExperience)
                {
                    if (matchNodeList == null)
                    {
                        matchNodeList = new List<LinkedListNode<ParagraphRange>>();
                    }
                    matchNodeList.Add(range);
                }
            }

            // With no intern-experience range the list was never created, and there is nothing to
            // do.
            if (matchNodeList == null)
            {
                return;
            }
            for (int i = 0; i < matchNodeList.Count; i++)
            {
                matchNode = matchNodeList[i];
                DoPreProcessInternExperience(matchNode.Value);

            }
        }

        /// <summary>
        /// 按实习经历段落的内部特征进行细分
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoPreProcessInternExperience(ParagraphRange range)
        {
            // Walks every phrase index of the range up to and including MaxIndex and reads
            // phraseList at that position, so list positions must line up with range indexes.
            int curIndex = (int)range.MinIndex;
            ParagraphRange curSubRange = null;
            while (curIndex <= range.MaxIndex)
            {
                // A phrase counts only when its field probability reaches the default threshold
                // and its field name equals the company-name key, ignoring case.
                if (this.phraseList[curIndex].FieldProbability >= ParagraphKeys.ParagraphKey_DefaultProbabilityThreshold
                    && String.Equals(phraseList[curIndex].FieldName, OtherKeys.OtherKey_CompanyName, StringComparison.OrdinalIgnoreCase))
                {
                    // The range computes the split itself from the full text. A result that starts
                    // at the range's own MinIndex is not added.
                    curSubRange = range.DevideInternExperienceByKey(this.text, ParagraphKeys.ParagraphKey_DefaultProbabilityThreshold);
                    if (curSubRange != null && curSubRange.MinIndex != range.MinIndex)
                    {
                        AddRange(curSubRange);
                    }
                }
                curIndex++;
            }
        }

        /// <summary>
        /// 对段落块按细分块范围进行分割
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoDivideByPatternRanges(ParagraphRange range, List<KeyValuePair<int, int>> patternRangeList)
        {
            // A single pattern range leaves nothing to split.
            if (patternRangeList == null || patternRangeList.Count == 1)
            {
                return;
            }
            // Walks from the last pattern range back to the second, so each step cuts the current
            // tail off the source range. The new range runs from the pattern start to the source's
            // current MaxIndex, and the source then ends just before it; only Key, the start
            // index, is read. Example: range 10..40 with starts 12, 20 and 30 yields 30..40, then
            // 20..29, leaving 10..19.
            for (int i = patternRangeList.Count - 1; i > 0; i--)
            {
                KeyValuePair<int, int> pair = patternRangeList[i];
                ParagraphRange newParagRange = new ParagraphRange();
                newParagRange.MinIndex = pair.Key;
                newParagRange.MaxIndex = range.MaxIndex;
                range.MaxIndex = pair.Key - 1;
                newParagRange.ParagraphName = range.ParagraphName;
                AddRange(newParagRange);
            }
            // The first pattern range becomes a range of its own only when at least 5 indexes come
            // before it; otherwise those leading indexes stay with it. In the example, 12 - 10 =
            // 2, so 10..19 stays whole, while a first start of 16 would give 10..15 and 16..19.
            KeyValuePair<int, int> firstPair = patternRangeList[0];
            if (firstPair.Key - range.MinIndex >= 5)
            {
                ParagraphRange newParagRange = new ParagraphRange();
                newParagRange.MinIndex = firstPair.Key;
                newParagRange.MaxIndex = range.MaxIndex;
                range.MaxIndex = firstPair.Key - 1;
                newParagRange.ParagraphName = range.ParagraphName;
                AddRange(newParagRange);
            }
        }

        /// <summary>
        /// Splits the range the same way as DoDivideByPatternRanges and also tags each piece with a
        /// copy of the pattern and its own pattern range. When PatternMappedPhrasesList is given,
        /// each piece also gets a copy of the mapped phrases at the same position. That list is
        /// read with the indexes of patternRangeList, so it needs at least as many entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoDivideByPatternRangesAndDoTag(ParagraphRange range, List<KeyValuePair<int, int>> patternRangeList, string[] pattern, List<Dictionary<int, string>> PatternMappedPhrasesList = null)
        {
            // Unlike DoDivideByPatternRanges, an empty list also returns here.
            if (patternRangeList == null || patternRangeList.Count <= 1)
            {
                return;
            }
            for (int i = patternRangeList.Count - 1; i > 0; i--)
            {
                KeyValuePair<int, int> pair = patternRangeList[i];
                ParagraphRange newParagRange = new ParagraphRange();
                newParagRange.MinIndex = pair.Key;
                newParagRange.MaxIndex = range.MaxIndex;
                range.MaxIndex = pair.Key - 1;
                newParagRange.ParagraphName = range.ParagraphName;

                // ToList gives each new range its own copy of the pattern array.
                newParagRange.ParagraphPattern = pattern.ToList<String>();
                newParagRange.PatternRange = pair;
                if (PatternMappedPhrasesList != null)
                {
                    newParagRange.PatternMappedPhrases = new Dictionary<Int32, String>();
                    // The entries are copied into a new dictionary, so the range does not share
                    // the caller's dictionary.
                    foreach (var idx in PatternMappedPhrasesList[i])
                    {
                        newParagRange.PatternMappedPhrases.Add(idx.Key, idx.Value);
                    }
                }
                AddRange(newParagRange);
            }
            KeyValuePair<int, int> firstPair = patternRangeList[0];
            if (firstPair.Key - range.MinIndex >= 5)
            {
                ParagraphRange newParagRange = new ParagraphRange();
                newParagRange.MinIndex = firstPair.Key;
                newParagRange.MaxIndex = range.MaxIndex;
                range.MaxIndex = firstPair.Key - 1;
                newParagRange.ParagraphName = range.ParagraphName;
                newParagRange.ParagraphPattern = pattern.ToList<String>();
                newParagRange.PatternRange = firstPair;
                if (PatternMappedPhrasesList != null)
                {
                    newParagRange.PatternMappedPhrases = new Dictionary<Int32, String>();
                    foreach (var idx in PatternMappedPhrasesList[0])
                    {
                        newParagRange.PatternMappedPhrases.Add(idx.Key, idx.Value);
                    }
                }
                AddRange(newParagRange);
            }
            else
            {
                // When fewer than 5 indexes come before the first pattern range, the source range
                // keeps them and takes the first pattern's tagging itself.
                range.ParagraphPattern = pattern.ToList<String>();
                range.PatternRange = firstPair;
                if (PatternMappedPhrasesList != null)
                {
                    range.PatternMappedPhrases = new Dictionary<Int32, String>();
                    foreach (var idx in PatternMappedPhrasesList[0])
                    {
                        range.PatternMappedPhrases.Add(idx.Key, idx.Value);
                    }
                }
            }
        }

        /// <summary>
        /// 构建范围树
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReBuildTree()
        {
            Dictionary<String, List<List<ParagraphRange>>> paragraphRangeMapList = null;

            LinkedListNode<ParagraphRange> range = null;
            String currentParagraphName = String.Empty;
            List<ParagraphRange> currentRangeList = null;

            // Throws ParserException before any grouping when the ranges are not contiguous.
            CheckTreeOrder();
            paragraphRangeMapList = new Dictionary<String, List<List<ParagraphRange>>>();

            range = linkedRangeList.First;
            // Collects each run of consecutive ranges that share a ParagraphName, and stores the
            // run under its name when the name changes. Example: names A, A, B, A give A -> [[r1,
            // r2], [r4]] and B -> [[r3]].
            while (range != null)
            {
                if (range.Value.ParagraphName != currentParagraphName)
                {
                    if (currentRangeList != null)
                    {
                        if (paragraphRangeMapList.ContainsKey(currentParagraphName) == false)
                        {
                            paragraphRangeMapList.Add(currentParagraphName, new List<List<ParagraphRange>>());
                        }
                        paragraphRangeMapList[currentParagraphName].Add(currentRangeList);
                    }
                    currentRangeList = new List<ParagraphRange>();
                    currentParagraphName = range.Value.ParagraphName;
                }
                currentRangeList.Add(range.Value);
                range = range.Next;
            }

            // Stores the last run, which the loop leaves open. With an empty linked list,
            // currentRangeList stays null and the match list ends up empty.
            if (currentRangeList != null)
            {
                if (paragraphRangeMapList.ContainsKey(currentParagraphName) == false)
                {
                    paragraphRangeMapList.Add(currentParagraphName, new List<List<ParagraphRange>>());
                }
                paragraphRangeMapList[currentParagraphName].Add(currentRangeList);
            }

            // The match list is replaced rather than appended to, so each call rebuilds it
            // completely.
            paragraphTreeMatchList = new List<ParagraphTreeMatch>();

            foreach (var key in paragraphRangeMapList.Keys)
            {
                List<ParagraphRangeGroup> paragraphRangeGroupList = new List<ParagraphRangeGroup>();
                foreach (var rangeList in paragraphRangeMapList[key])
                {
                    // Each run becomes one ParagraphRangeGroup, and all groups under one name form
                    // one ParagraphTreeMatch, giving one match per distinct name.
                    ParagraphRangeGroup paragGroup = new ParagraphRangeGroup(key, rangeList);
                    paragraphRangeGroupList.Add(paragGroup);
                }
                ParagraphTreeMatch paragTreeMatch = new ParagraphTreeMatch(key, paragraphRangeGroupList);
                paragraphTreeMatchList.Add(paragTreeMatch);
            }
        }

        /// <summary>
        /// 构建段落树匹配
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ParagraphTreeMatch BuildParagraphTreeMatch(String paragraphName)
        {
            LinkedListNode<ParagraphRange> range = null;

            range = linkedRangeList.First;
            while (range != null)
            {
                range = range.Next;
            }

            return null;
        }

        /// <summary>
        /// 检查树顺序
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckTreeOrder()
        {
            LinkedListNode<ParagraphRange> range = null;
            for (range = linkedRangeList.First; range != null; range = range.Next)
            {
                // Each range must end exactly one index before the next one starts. 0..9 followed
                // by 10..20 passes, while a gap such as 12..20 or an overlap such as 8..20 throws;
                // the last node has no successor to compare.
                if (range.Next != null && range.Value.MaxIndex + 1 != range.Next.Value.MinIndex)
                {
                    throw new ParserException("树节点自身值判断错误");
                }
            }
        }

        /// <summary>
        /// 合并连接的范围
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MergeConnectedParagraphRanges()
        {
            while (true)
            {
                Boolean BIsRemoved = false;
                LinkedListNode<ParagraphRange> range;

                // Merges the first adjacent pair that shares a ParagraphName by stretching the
                // first range to the second's MaxIndex and removing the second node. It then
                // breaks and rescans from the start, because the list has changed. Other
                // properties of the removed range are dropped.
                for (range = linkedRangeList.First; range != null && range.Next != null; range = range.Next)
                {
                    if (range.Next.Value.ParagraphName == range.Value.ParagraphName)
                    {
                        BIsRemoved = true;
                        range.Value.MaxIndex = (int)range.Next.Value.MaxIndex;

                        linkedRangeList.Remove(range.Next);
                        break;
                    }
                }

                // The loop ends only after a full pass finds nothing to merge. Example: A 0..4, A
                // 5..9, A 10..12, B gives A 0..9, then A 0..12, then a pass with no merge.
                if (BIsRemoved == false)
                {
                    break;
                }

            }
        }
    }
}
