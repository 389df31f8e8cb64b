/*
 * Refines how the phrases of a parsed resume are assigned to paragraph ranges held in the ordered
 * linked list of PeakMatchRange objects. The re-confirm passes walk that list and relabel or
 * confirm unconfirmed neighbours of confirmed project-experience and education ranges, restarting
 * the walk after each change. The range-analysis helpers test a range's phrases for a strong
 * paragraph key, judged by the first entry of each phrase's FieldProbabilityDic against
 * LargeParagraph_DevideProbability. The main-group pre-processing and work-experience division use
 * those helpers to trim or split ranges at key phrases or at recognised Date, Date, Company
 * sequences. Every split or relabel goes through RemoveRange and AddRange, so the list is re-read
 * from its head rather than trusted across a change.
 */
#region Using System Library

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

#region Using Common Library

using Daldezo.ResumeParse.Common.ParseModel;

#endregion

#region Using BayesianMatrixUtil Library


#endregion

#region Using ResumeParser Library

using Daldezo.ResumeParse.ResumeParser.ParagraphCommon;
using Daldezo.ResumeParse.ResumeParser.Helper;

#endregion

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    public partial class ResumeParagraphMatch
    {
        #region ReConfirm Group Heuristics

        /// <summary>
        /// Has two phases. The first merges a single stray range sitting between a confirmed
        /// project range and an unconfirmed project range. The second grows the first confirmed
        /// project range that holds a real project key forward over the unconfirmed ranges after
        /// it.
        /// </summary>
        private void ProjectExperienceReConfirm()
        {
            // The scan restarts from the head after each merge, because RemoveRange and AddRange
            // may reorder or replace list nodes. It ends after a full pass finds no match.
            bool success = true;
            while (success)
            {
                LinkedListNode<PeakMatchRange> node = this.linkedRangeList.First;
                success = false;
                for (; node != null; node = node.Next)
                {
                    // Two following nodes are needed, because the pattern is confirmed project,
                    // then stray range, then unconfirmed project.
                    if (node.Value.ParagraphName == ResumeParagraph.ProjectExperience_Paragraph &&
                        node.Value.State == RangeState.Confirmed &&
                        node.Next != null && node.Next.Next != null)
                    {
                        LinkedListNode<PeakMatchRange> useless = node.Next;
                        LinkedListNode<PeakMatchRange> projectRange = node.Next.Next;

                        if (useless.Value.ParagraphName != ResumeParagraph.ProjectExperience_Paragraph &&
                            useless.Value.State != RangeState.Confirmed &&
                            projectRange.Value.ParagraphName == ResumeParagraph.ProjectExperience_Paragraph &&
                            projectRange.Value.State != RangeState.Confirmed)
                        {
                            // Both ranges are confirmed before the relabel. A matched triple then
                            // can't match again, which lets the outer loop end.
                            projectRange.Value.State = RangeState.Confirmed;
                            useless.Value.State = RangeState.Confirmed;
                            PeakMatchRange uselessRange = useless.Value;
                            // The stray range is taken out, renamed and added back rather than
                            // renamed in place, so whatever AddRange keeps per paragraph name sees
                            // the new name.
                            this.RemoveRange(uselessRange);
                            uselessRange.ParagraphName = ResumeParagraph.ProjectExperience_Paragraph;
                            this.AddRange(uselessRange);
                            success = true;
                            break;
                        }
                    }
                }
            }
            // Phase two runs only if at least one confirmed project range contains a project key
            // phrase, so there is a trusted anchor to grow from.
            success = false;
            LinkedListNode<PeakMatchRange> runner = this.linkedRangeList.First;
            for (; runner != null; runner = runner.Next)
            {
                if (runner.Value.State == RangeState.Confirmed &&
                    runner.Value.ParagraphName == ResumeParagraph.ProjectExperience_Paragraph &&
                    ContainsParagraphKey(ResumeParagraph.ProjectExperience_Paragraph, runner.Value))
                {
                    success = true;
                    break;
                }
            }
            if (success)
            {
                do
                {
                    // Each round starts over from the head and finds the first anchor again,
                    // because the previous round may have changed the list.
                    runner = this.linkedRangeList.First;
                    for (; runner != null; runner = runner.Next)
                    {
                        if (runner.Value.State == RangeState.Confirmed &&
                            runner.Value.ParagraphName == ResumeParagraph.ProjectExperience_Paragraph &&
                            ContainsParagraphKey(ResumeParagraph.ProjectExperience_Paragraph, runner.Value))
                        {
                            break;
                        }
                    }
                    // Skips the run of confirmed project ranges that starts at the anchor, so the
                    // walk below begins at the first range past that block.
                    for (; runner != null; runner = runner.Next)
                    {
                        if (runner.Value.State != RangeState.Confirmed ||
                            runner.Value.ParagraphName != ResumeParagraph.ProjectExperience_Paragraph)
                        {
                            break;
                        }
                    }
                    success = false;
                    // Walks forward until a confirmed range stops it. Unconfirmed project ranges
                    // are confirmed and passed over. A work, skill or education range is handled
                    // once and then ends this round. Any other paragraph ends the walk.
                    while (runner != null)
                    {
                        if (runner.Value.State == RangeState.Confirmed)
                        {
                            break;
                        }
                        if (runner.Value.ParagraphName == ResumeParagraph.ProjectExperience_Paragraph)
                        {
                            runner.Value.State = RangeState.Confirmed;
                            runner = runner.Next;
                        }
                        else if (runner.Value.ParagraphName == ResumeParagraph.WorkExperience_Paragraph ||
                            runner.Value.ParagraphName == ResumeParagraph.Skill_Paragraph ||
                            runner.Value.ParagraphName == ResumeParagraph.Education_Paragraph)
                        {
                            PeakMatchRange range;
                            // A work, skill or education range with no strong work or skill key is
                            // treated as part of the project block and relabelled.
                            if (!ContainsParagraphKey(ResumeParagraph.WorkExperience_Paragraph, runner.Value) &&
                                !ContainsParagraphKey(ResumeParagraph.Skill_Paragraph, runner.Value))
                            {
                                range = runner.Value;
                                this.RemoveRange(range);
                                range.ParagraphName = ResumeParagraph.ProjectExperience_Paragraph;
                                this.AddRange(range);
                                success = true;
                            }
                            else if (runner.Value.ParagraphName == ResumeParagraph.Education_Paragraph &&
                                !this.ContainsParagraphKey(ResumeParagraph.Education_Paragraph, runner.Value) &&
                                this.ContainsConfirmedParagraphLater(ResumeParagraph.Education_Paragraph, runner))
                            {
                                range = runner.Value;
                                this.RemoveRange(range);
                                range.ParagraphName = ResumeParagraph.ProjectExperience_Paragraph;
                                this.AddRange(range);
                                success = true;
                            }
                            // Only one non-project range is handled per round. If it was
                            // relabelled, success repeats the do-while from the anchor; otherwise
                            // the process stops.
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                while (success);
            }
        }
        /// <summary>
        /// Repeats until a pass makes no change. A confirmed education range with two followers can
        /// fill a stray-then-project gap the same way the project pass does. When the range right
        /// after it is the last in the list, it absorbs that range if it is unconfirmed work
        /// experience or training.
        /// </summary>
        private void EducationReConfirm()
        {
            bool success = true;
            do
            {
                LinkedListNode<PeakMatchRange> runner = this.linkedRangeList.First;
                success = false;
                for (; runner != null; runner = runner.Next)
                {
                    if (runner.Value.ParagraphName == ResumeParagraph.Education_Paragraph &&
                        runner.Value.State == RangeState.Confirmed &&
                        runner.Next != null)
                    {
                        LinkedListNode<PeakMatchRange> next = runner.Next;
                        if (runner.Next.Next != null)
                        {
                            LinkedListNode<PeakMatchRange> nextNext = runner.Next.Next;
                            // 紧接着该段的数据为 Project Experience 段落
                            if (next.Value.ParagraphName != ResumeParagraph.ProjectExperience_Paragraph &&
                                next.Value.State != RangeState.Confirmed &&
                                nextNext.Value.ParagraphName == ResumeParagraph.ProjectExperience_Paragraph &&
                                nextNext.Value.State != RangeState.Confirmed)
                            {
                                nextNext.Value.State = RangeState.Confirmed;
                                next.Value.State = RangeState.Confirmed;
                                PeakMatchRange range = next.Value;
                                this.RemoveRange(range);
                                range.ParagraphName = ResumeParagraph.ProjectExperience_Paragraph;
                                this.AddRange(range);
                                success = true;
                                break;
                            }
                            // 如果被吞的 Range 是其他相关段落合并的，不一定就代表有问题
                            continue;
                        }
                        // Reached only when the range after the education range is the last node.
                        // Such a trailing work or training range is confirmed and relabelled as
                        // education.
                        if (next.Value.State != RangeState.Confirmed &&
                            (next.Value.ParagraphName == ResumeParagraph.WorkExperience_Paragraph ||
                            next.Value.ParagraphName == ResumeParagraph.TraingInfo_Paragraph))
                        {
                            next.Value.State = RangeState.Confirmed;
                            PeakMatchRange range = next.Value;
                            this.RemoveRange(range);
                            range.ParagraphName = ResumeParagraph.Education_Paragraph;
                            this.AddRange(range);
                            // No break follows here, so the for loop goes on from this education
                            // node's successor in the same pass. success still forces another full
                            // pass.
                            success = true;
                        }
                        // 没有必要做个普遍的假设，Education 段落之后的字段为其他段落字段都为问题
                        // 因为可能存在无关段落的情况，如 其他描述 段落
                    }
                }
            }
            while (success);
        }
        private void CareerObjectiveParagraphReConfirm()
        {
        }

        #endregion

        #region RangeAnalysis

        /// <summary>
        /// Returns the first phrase index inside the range whose first FieldProbabilityDic entry is
        /// the given paragraph's key, compared case-insensitively, with a probability at or above
        /// LargeParagraph_DevideProbability. Returns -1 for a null range or when no phrase
        /// qualifies. An empty FieldProbabilityDic makes First() throw.
        /// </summary>
        private int GetLargeParagraphKeyIndex(PeakMatchRange range, string paragraphName)
        {
            if (range == null)
            {
                return -1;
            }
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                KeyValuePair<string, double> pair = this.phraseList[i].FieldProbabilityDic.First();
                if (string.Equals(pair.Key, ParagraphKeys.ParagraphKeyDic[paragraphName], StringComparison.OrdinalIgnoreCase) &&
                    pair.Value >= AlgorithmParameter.LargeParagraph_DevideProbability)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Like GetLargeParagraphKeyIndex, but it looks for a strong key of any paragraph other
        /// than the range's own. The out parameter reports which paragraph that is, or null when
        /// the result is -1.
        /// </summary>
        private int GetOtherLargeParagraphKeyIndex(PeakMatchRange range, out string paragraphName)
        {
            if (range == null)
            {
                paragraphName = null;
                return -1;
            }
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                KeyValuePair<string, double> pair = this.phraseList[i].FieldProbabilityDic.First();
                if (ParagraphKeys.ParagraphKeyDic.Values.Contains(pair.Key) &&
                    pair.Value >= AlgorithmParameter.LargeParagraph_DevideProbability)
                {
                    // The reverse lookup takes the first paragraph name whose key equals the
                    // phrase's key. If several names share one key, enumeration order decides.
                    paragraphName = ParagraphKeys.ParagraphKeyDic.Where(t => t.Value == pair.Key).First().Key;
                    if (!string.Equals(paragraphName, range.ParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            paragraphName = null;
            return -1;
        }

        /// <summary>
        /// Finds the list node holding this range by a linear scan comparing with ==, and returns
        /// null if the range is not in the list.
        /// </summary>
        private LinkedListNode<PeakMatchRange> GetLinkedListNode(PeakMatchRange range)
        {
            for (LinkedListNode<PeakMatchRange> runner = this.linkedRangeList.First; runner != null; runner = runner.Next)
            {
                if (runner.Value == range)
                {
                    return runner;
                }
            }
            return null;
        }

        #endregion

        #region Range为叶子节点的系列方法

        /// <summary>
        /// Uses the first ParagraphMatch with this exact name and picks the range group whose leaf
        /// ranges have the highest total Integrity. Earlier groups win ties. Null comes back when
        /// no match exists or no sum exceeds zero. For example, sums of 0.8, 1.2 and 1.2 select the
        /// second group.
        /// </summary>
        private PeakMatchRangeGroup GetMaxIntegrityPeakMatchRangeGroup(string paragraphName)
        {
            IEnumerable<ParagraphMatch> paraMatchs = this.paragraphMatchList
                .Where(t => t.ParagraphName == paragraphName);
            if (paraMatchs.Count() == 0)
            {
                return null;
            }
            ParagraphMatch paraMatch = paraMatchs.First();
            double MaxIntegrity = 0;
            PeakMatchRangeGroup result = null;
            foreach (PeakMatchRangeGroup group in paraMatch.RangeGroupList)
            {
                double sum = group.LeafRangeList.Select(t => t.Integrity).Sum();
                if (sum > MaxIntegrity)
                {
                    MaxIntegrity = sum;
                    result = group;
                }
            }
            return result;
        }

        /// <summary>
        /// Same selection as GetMaxIntegrityPeakMatchRangeGroup, but each leaf is weighted by
        /// DuplicateMeasure. A leaf with Integrity 0.5 and DuplicateMeasure 2 adds 1.0 to its
        /// group.
        /// </summary>
        private PeakMatchRangeGroup GetMaxInfoPeakMatchRangeGroup(string paragraphName)
        {
            IEnumerable<ParagraphMatch> paraMatchs = this.paragraphMatchList
                .Where(t => t.ParagraphName == paragraphName);
            if (paraMatchs.Count() == 0)
            {
                return null;
            }
            ParagraphMatch paraMatch = paraMatchs.First();
            double MaxInfo = 0;
            PeakMatchRangeGroup result = null;
            foreach (PeakMatchRangeGroup group in paraMatch.RangeGroupList)
            {
                double sum = 0;
                foreach (PeakMatchRange range in group.LeafRangeList)
                {
                    sum += range.Integrity * range.DuplicateMeasure;
                }
                if (sum > MaxInfo)
                {
                    MaxInfo = sum;
                    result = group;
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the ranges with this paragraph name, compared case-insensitively, in
        /// linked-list order.
        /// </summary>
        private List<PeakMatchRange> getParagraphRangeList(string paragraphName)
        {
            LinkedListNode<PeakMatchRange> runner = this.linkedRangeList.First;
            List<PeakMatchRange> result = new List<PeakMatchRange>();
            for (; runner != null; runner = runner.Next)
            {
                if (string.Equals(runner.Value.ParagraphName, paragraphName, StringComparison.OrdinalIgnoreCase))
                {
                    result.Add(runner.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the ranges from the given list that contain at least one phrase whose first field
        /// is the paragraph's key, strictly above the threshold. The break adds each range at most
        /// once, and the input order is kept.
        /// </summary>
        private List<PeakMatchRange> getRangeListWithParagraphKey(string paragraphName, IList<PeakMatchRange> list)
        {
            List<PeakMatchRange> result = new List<PeakMatchRange>();
            foreach (PeakMatchRange range in list)
            {
                for (int i = range.MinIndex; i <= range.MaxIndex; i++)
                {
                    KeyValuePair<string, double> pair = this.phraseList[i].FieldProbabilityDic.First();
                    if (string.Equals(pair.Key, ParagraphKeys.ParagraphKeyDic[paragraphName], StringComparison.OrdinalIgnoreCase) &&
                        pair.Value > AlgorithmParameter.LargeParagraph_DevideProbability)
                    {
                        result.Add(range);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same strict-threshold key test to one range. The ParagraphKeyDic indexer
        /// needs paragraphName to be present as a key.
        /// </summary>
        private bool ContainsParagraphKey(string paragraphName, PeakMatchRange range)
        {
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                KeyValuePair<string, double> pair = this.phraseList[i].FieldProbabilityDic.First();
                if (string.Equals(pair.Key, ParagraphKeys.ParagraphKeyDic[paragraphName], StringComparison.OrdinalIgnoreCase) &&
                    pair.Value > AlgorithmParameter.LargeParagraph_DevideProbability)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans from the given node itself to the tail for a confirmed range with this name. The
        /// name is compared with case-sensitive ordinal equality, unlike the other helpers here.
        /// </summary>
        private bool ContainsConfirmedParagraphLater(string paragraphName, LinkedListNode<PeakMatchRange> node)
        {
            for (LinkedListNode<PeakMatchRange> runner = node; runner != null; runner = runner.Next)
            {
                if (runner.Value.State == RangeState.Confirmed &&
                    string.Equals(runner.Value.ParagraphName, paragraphName))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Trims the head of the first leaf range, then the tail of the last leaf range. A
        /// single-leaf group gets both trims on the same range.
        /// </summary>
        private void PreProcessMainGroup(PeakMatchRangeGroup group)
        {
            if (group == null || group.LeafRangeList.Count == 0)
            {
                throw new ArgumentException("主段落为空");
            }
            PreProcessMainGroupHead(group);
            PreProcessMainGroupTail(group);
        }

        /// <summary>
        /// If the first leaf range's own key phrase appears after its first phrase, the phrases
        /// before it are moved out. They go to the preceding range through MoveLeft, or into a new
        /// range when nothing precedes it.
        /// </summary>
        private void PreProcessMainGroupHead(PeakMatchRangeGroup group)
        {
            if (group == null || group.LeafRangeList.Count == 0)
            {
                throw new ArgumentException("主段落为空");
            }
            PeakMatchRange range = group.LeafRangeList[0];
            int index = this.GetLargeParagraphKeyIndex(range, group.ParagraphName);
            // index > 0 also rejects -1, the not-found result. index != MinIndex leaves ranges
            // that already start with their key untouched.
            if (index > 0 && index != range.MinIndex)
            {
                List<int> list = new List<int>();
                for (int i = range.MinIndex; i < index; i++)
                {
                    list.Add(i);
                }
                LinkedListNode<PeakMatchRange> node = this.GetLinkedListNode(range);
                if (node.Previous != null)
                {
                    this.MoveLeft(node.Previous.Value, range, list);
                    return;
                }
                else
                {
                    // With no previous node this range heads the list, so the new range starts at
                    // phrase 0. For example, MinIndex 0 with the key at 3 gives a new range 0..2
                    // and shrinks this range to 3..MaxIndex.
                    PeakMatchRange newRange = new PeakMatchRange();
                    newRange.MinIndex = 0;
                    newRange.MaxIndex = index - 1;
                    List<Phrase> phraseList = new List<Phrase>(
                        this.phraseList.Where((t, i) => i >= newRange.MinIndex && i <= newRange.MaxIndex));
                    newRange.ParagraphName =
                        MatchHelper.GetPhraseNonDescriptionParagraphName(phraseList, range.ParagraphName);
                    // If no non-description paragraph fits the leading phrases, nothing is split
                    // and the range keeps them.
                    if (string.IsNullOrEmpty(newRange.ParagraphName))
                    {
                        return;
                    }
                    range.MinIndex = index;
                    newRange.Peak = 0;
                    newRange.State = RangeState.Default;
                    this.AddRange(newRange);
                }
            }
        }

        /// <summary>
        /// If the last leaf range contains a strong key of a different paragraph, everything from
        /// that phrase to the end is split off as a new confirmed range of that paragraph. For
        /// example, range 10..30 with another key at 25 becomes 10..24 plus a new range 25..30.
        /// </summary>
        private void PreProcessMainGroupTail(PeakMatchRangeGroup group)
        {
            if (group == null || group.LeafRangeList.Count == 0)
            {
                throw new ArgumentException("工作主段落为空");
            }
            string pName = null;
            PeakMatchRange rangeLastone = group.LeafRangeList.Last();
            int index = this.GetOtherLargeParagraphKeyIndex(rangeLastone, out pName);
            if (index > 0 && !string.Equals(pName, group.ParagraphName, StringComparison.OrdinalIgnoreCase))
            {
                List<int> leftIndexList = new List<int>();
                for (int i = index; i <= rangeLastone.MaxIndex; i++)
                {
                    leftIndexList.Add(i);
                }

                PeakMatchRange otherRange = new PeakMatchRange();
                otherRange.MinIndex = index;
                otherRange.MaxIndex = rangeLastone.MaxIndex;
                // The original range is shrunk before AddRange, so the two ranges never overlap
                // when the new one is inserted.
                rangeLastone.MaxIndex = index - 1;
                otherRange.ParagraphName = pName;
                otherRange.Peak = index;
                otherRange.State = RangeState.Confirmed;
                this.AddRange(otherRange);
            }
        }

        /// <summary>
        /// The work-experience split runs before the education split.
        /// </summary>
        private void SubParagraphDivide()
        {
            this.DivideWorkExperience();
            this.DivideEducation();
        }

        /// <summary>
        /// Divides every work-experience range group that has a confirmed leaf. Each such group
        /// must hold exactly one leaf range, otherwise an ArgumentException is thrown.
        /// </summary>
        private void DivideWorkExperience()
        {
            IEnumerable<ParagraphMatch> paragraphMatchs = this.paragraphMatchList
                .Where(t => string.Equals(t.ParagraphName, ResumeParagraph.WorkExperience_Paragraph, StringComparison.OrdinalIgnoreCase));

            if (paragraphMatchs.Count() == 0)
            {
                return;
            }
            ParagraphMatch paragraphMatch = paragraphMatchs.First();
            if (paragraphMatch.RangeGroupList.Count == 0)
            {
                return;
            }
            IEnumerable<PeakMatchRangeGroup> mainGroup = paragraphMatch.RangeGroupList
                .Where(t => t.LeafRangeList.Any(r => r.State == RangeState.Confirmed));
            if (mainGroup.Count() == 0)
            {
                return;
            }
            foreach (PeakMatchRangeGroup group in mainGroup)
            {
                if (group.LeafRangeList.Count != 1)
                {
                    throw new ArgumentException("主段 Range 数量有误");
                }
                DevideWorkExperienceMainRange(group.LeafRangeList[0]);
            }
        }
        /// <summary>
        /// Splits one work-experience range into separate job entries. It first tries the exact
        /// Date, Date, Company phrase pattern, possibly replaced by a fuzzy match, and otherwise
        /// falls back to a domain-field model.
        /// </summary>
        private void DevideWorkExperienceMainRange(PeakMatchRange mainRange)
        {
            // Both field maps are computed on the range before any pattern search, because the
            // later steps read the range's phrase-to-field data.
            mainRange.CalculateMaxMapGroup(this.phraseList);
            mainRange.CalculatePhraseFieldMap(this.phraseList);
            List<Phrase> phraseRange = new List<Phrase>(phraseList
                .Where((p, i) => i >= mainRange.MinIndex && i <= mainRange.MaxIndex));

            List<KeyValuePair<int, int>> patternRangeList;
            List<string> pattern = new List<string>() { "Date", "Date", "Company" };
            HashSet<string> others = new HashSet<string> { "KeyDate", "JobTitle" };

            // GetPattern receives MinIndex, so patternRangeList holds absolute phrase indices. The
            // fuzzy results below are relative and are offset by hand.
            if (PatternReconizer.GetPattern(phraseRange, pattern, others, mainRange.MinIndex, out patternRangeList) != null)
            {
                #region 修正因为断裂而丢失身份序列的，如 KeyDate&KeyDate&Company 这种样式，要看看 date&date&company 这种组合是不是特征更为明显

                List<KeyValuePair<int, int>> fuzzPatternRangeList = FuzzyPatternRecognizer.GetFuzzyPatternRanges(phraseRange, pattern, others, 1);
                // The fuzzy result replaces the exact one only if it finds more entries, but at
                // most one and a half times as many. With 4 exact matches, 5 or 6 fuzzy ones are
                // used, while 7 are rejected.
                if (fuzzPatternRangeList.Count > patternRangeList.Count &&
                    fuzzPatternRangeList.Count <= patternRangeList.Count * 1.5)
                {
                    patternRangeList = new List<KeyValuePair<int, int>>();
                    fuzzPatternRangeList.ForEach((pair) =>
                        {
                            patternRangeList.Add(new KeyValuePair<int, int>(pair.Key + mainRange.MinIndex, pair.Value + mainRange.MinIndex));
                        });
                }

                #endregion

                DoDivideByPatternRanges(mainRange, patternRangeList);
            }
            else
            {
                #region 通过最大可能领域

                double defaultDuplicate;
                // Used when no sequence pattern is found. If no duplicate-field list can be built,
                // the range is left whole.
                List<string> domainNames = this.CalculateDuplicateFieldList(mainRange, out defaultDuplicate);
                if (domainNames == null)
                {
                    return;
                }
                DoDivideByMatchModel(mainRange, domainNames, defaultDuplicate);

                #endregion
            }
        }
        /// <summary>
        /// Splits the range at each pattern start, working from the last pattern back to the
        /// second. Going backwards means range.MaxIndex is always the end of the piece being cut
        /// off. Each new range copies the name and state and has its Peak at its start.
        /// </summary>
        private void DoDivideByPatternRanges(PeakMatchRange range, List<KeyValuePair<int, int>> patternRangeList)
        {
            // A single pattern means one entry, so there is nothing to split.
            if (patternRangeList == null || patternRangeList.Count == 1)
            {
                return;
            }
            for (int i = patternRangeList.Count - 1; i > 0; i--)
            {
                KeyValuePair<int, int> pattern = patternRangeList[i];
                PeakMatchRange newRange = new PeakMatchRange();
                newRange.MinIndex = pattern.Key;
                newRange.MaxIndex = range.MaxIndex;
                range.MaxIndex = pattern.Key - 1;
                newRange.ParagraphName = range.ParagraphName;
                newRange.Peak = pattern.Key;
                newRange.State = range.State;
                AddRange(newRange);
            }
            KeyValuePair<int, int> firstPattern = patternRangeList[0];
            // The first pattern causes a split only if at least five phrases come before it. For
            // range 0..40 with patterns starting at 2, 15 and 28, the result is 0..14, 15..27 and
            // 28..40. A first start at 7 would also cut 0..6 from 7..14.
            if (firstPattern.Key - range.MinIndex >= 5)
            {
                PeakMatchRange newRange = new PeakMatchRange();
                newRange.MinIndex = firstPattern.Key;
                newRange.MaxIndex = range.MaxIndex;
                range.MaxIndex = firstPattern.Key - 1;
                newRange.ParagraphName = range.ParagraphName;
                newRange.Peak = firstPattern.Key;
                newRange.State = range.State;
                AddRange(newRange);
            }
        }
        private void DoDivideByBestDuplicateFields()
        {
        }
        /// <summary>
        /// 未能通过序列识别的，依据领域特征判断，只用于 工作经验
        /// </summary>
        /// <param name="mainRange"></param>
        private void DoDivideByPatternRecognition(PeakMatchRange mainRange)
        {
            string CommonField_Name = string.Empty;

            // Labels each phrase of the range with its qualifying field, or with CommonField_Name
            // when it has none. The pattern search then works on that label sequence, and
            // CommonField_Name is also passed as the common-field argument.
            List<string> patternPhraseList = new List<string>(GetOrderedFieldFeatureDic(mainRange, CommonField_Name).Select(t => t.Value));
            List<KeyValuePair<int, int>> indexRangeList = null;
            if (PatternReconizer.GetPatternWithinLength(patternPhraseList, CommonField_Name, 3, 2, out indexRangeList) != null)
            {
                #region 将 Index 的相对值 转化为 绝对值 MinIndex + Index

                List<KeyValuePair<int, int>> pairList = new List<KeyValuePair<int, int>>();
                // The recogniser returns positions in the label list, which starts at MinIndex, so
                // MinIndex is added to turn them into absolute phrase indices.
                foreach (KeyValuePair<int, int> pair in indexRangeList)
                {
                    pairList.Add(new KeyValuePair<int, int>(pair.Key + mainRange.MinIndex, pair.Value + mainRange.MinIndex));
                }

                #endregion

                DoDivideByPatternRanges(mainRange, pairList);
            }
        }
        /// <summary>
        /// 只用于 工作经验 比较简单模式
        /// </summary>
        /// <param name="range"></param>
        /// <param name="CommonField_Name"></param>
        /// <returns></returns>
        private List<KeyValuePair<int, string>> GetOrderedFieldFeatureDic(PeakMatchRange range, string CommonField_Name)
        {
            // Maps phrase index to field name. Fields are skipped if they equal the paragraph's
            // own key or contain "Other", compared case-sensitively. A phrase whose probability
            // clears the threshold under two fields makes Dictionary.Add throw.
            Dictionary<int, string> dic = new Dictionary<int, string>();

            string key = ParagraphKeys.ParagraphKeyDic[range.ParagraphName];

            foreach (KeyValuePair<string, List<KeyValuePair<int, double>>> pair in range.FieldPhraseMap)
            {
                if (pair.Value.Count > 0 &&
                    !string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase) &&
                    !pair.Key.Contains("Other"))
                {
                    foreach (KeyValuePair<int, double> item in pair.Value)
                    {
                        if (item.Value > AlgorithmParameter.PatternRecognition_FieldProbability_ThreshHold)
                        {
                            dic.Add(item.Key, pair.Key);
                        }
                    }
                }
            }

            // Phrases with no qualifying field are filled with CommonField_Name, so every index
            // from MinIndex to MaxIndex has a label before sorting by index.
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                if (!dic.ContainsKey(i))
                {
                    dic.Add(i, CommonField_Name);
                }
            }

            return new List<KeyValuePair<int, string>>(dic.OrderBy(t => t.Key));
        }

    }
}
