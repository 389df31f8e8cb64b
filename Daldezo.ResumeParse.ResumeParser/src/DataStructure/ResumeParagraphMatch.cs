/*
 * Refines where each resume paragraph type begins and ends over a flat list of phrases. Matches
 * form a tree of ParagraphMatch, PeakMatchRangeGroup and leaf PeakMatchRange, and linkedRangeList
 * holds every leaf range ordered by MinIndex so that neighbouring ranges can trade phrases. The
 * merge passes rebuild that list from the tree after they change it. Optimize runs a fixed
 * sequence: it splits ranges at phrases that strongly signal another paragraph type, then splits
 * ranges of the repeatable types whose duplicate measure is too high. It then merges ranges within
 * each group and merges adjacent groups, greedily moves edge phrases between neighbours, and
 * finally splits and merges once more for every type. Ranges index into phraseList, so MinIndex
 * and MaxIndex must stay within it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.ResumeParser.ParagraphCommon;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    /// <summary>
    /// paragraphMatchList 某种类型的段落可以有多段（自我评价和工作经验通常有多段）对应的范围 
    /// 每段用一个 PeakMatchRange 表示。
    /// </summary>
    public partial class ResumeParagraphMatch
    {
        /// <summary>
        /// 文本分割的结果，指明每一句话出现的位置
        /// </summary>
        private Text text;
        /// <summary>
        /// 语句集合，没有树层次
        /// </summary>
        private List<Phrase> phraseList;
        /// <summary>
        /// 语句集合，没有树层次
        /// </summary>
        public List<Phrase> PhraseList
        {
            get { return phraseList; }
        }
        /// <summary>
        /// 匹配结果，有树层次
        /// </summary>
        private List<ParagraphMatch> paragraphMatchList;
        /// <summary>
        /// 叶子节点的链表
        /// </summary>
        private LinkedList<PeakMatchRange> linkedRangeList;
        /// <summary>
        /// 重复度临界值
        /// </summary>
        private readonly double duplicateMeasureCriticalValue = 1.5;
        
        public ResumeParagraphMatch(Text text, List<ParagraphMatch> list)
        {
            this.text = text;
            phraseList = text.ToPhraseList();
            paragraphMatchList = list;
            
            // paragraphMatchList must be assigned before this call, which reads it. The leaf list
            // is built before CleanSelf, and it stays consistent because CleanSelf only drops
            // groups without leaves and matches without groups, which contribute no ranges.
            linkedRangeList = this.getLinkedRangeList();

            foreach (var item in list)
            {
                // Back-links each match to this object; the node overload of
                // DivideRangeForDifferentParagraph walks range.Parent.Parent.Parent to reach
                // paragraphMatchList.
                item.Parent = this;
            }

            CleanSelf();
        }

        /// <summary>
        /// 删除无用的节点，LeafRangeList 如果是 0 需要删除
        /// </summary>
        private void CleanSelf()
        {
            // Builds fresh filtered lists rather than editing in place. Sorting groups by MinIndex
            // matters because MergeParagraphGroups throws an ArgumentException when neighbouring
            // groups are out of order or overlap.
            foreach (ParagraphMatch match in paragraphMatchList)
            {
                match.RangeGroupList = new List<PeakMatchRangeGroup>(
                            match.RangeGroupList.Where(t => t.LeafRangeList.Count > 0));
                if (match.RangeGroupList.Count > 0)
                {
                    match.RangeGroupList = new List<PeakMatchRangeGroup>(match.RangeGroupList.OrderBy(t => t.MinIndex));
                }
            }
            // A match left with no groups is dropped, so every remaining match has at least one
            // group, each with at least one leaf.
            this.paragraphMatchList = new List<ParagraphMatch>(paragraphMatchList.Where(t => t.RangeGroupList.Count > 0));
        }

        private LinkedList<PeakMatchRange> getLinkedRangeList()
        {
            // Flattens the tree in match, group, leaf order; the stable OrderBy keeps that order
            // among ranges with equal MinIndex. Leaves removed from a group's LeafRangeList are
            // not reached, which is why callers rebuild the list after removing leaves.
            List<PeakMatchRange> list = new List<PeakMatchRange>();

            foreach (ParagraphMatch match in this.paragraphMatchList)
            {
                foreach (PeakMatchRangeGroup group in match.RangeGroupList)
                {
                    foreach (PeakMatchRange range in group.LeafRangeList)
                    {
                        list.Add(range);
                    }
                }
            }

            LinkedList<PeakMatchRange> linkedRangeList = new LinkedList<PeakMatchRange>(list.OrderBy(t => t.MinIndex));
            // The loop checks the first node before reading node.Next, so an empty leaf list
            // yields an empty linked list.
            for (LinkedListNode<PeakMatchRange> node = linkedRangeList.First; node != null && node.Next != null; node = node.Next)
            {
                if (node.Value.MaxIndex + 1 != node.Next.Value.MinIndex)
                {
                    this.text = this.text; // for debug breakpoint
                }
            }
            return linkedRangeList;
        }

        
        private void CheckTreeOrder()
        {
        }

        public void Optimize()
        {
            // First splitting pass, at phrases whose first field is a paragraph key of another
            // type, using the probability threshold from AlgorithmParameter.
            DivideRangeForDifferentParagraph(AlgorithmParameter.LargeParagraph_DevideProbability);

            bool flag = false;
            int index = 0;
            // Each DevideDuplicateRange call splits at most one range, so it is repeated until it
            // reports no split; the do-while runs the body at most 101 times, for index 0 through
            // 100.
            do
            {
                flag = this.DevideDuplicateRange();
                if(!flag) break;
            } while (index++ < 100);

            this.OptimizeLowIntegrityAndMeasureRanges();
            // With false, WorkExperience, Education and ProjectExperience keep their separate
            // ranges and groups through GreedyRob, while TrainingInfo and the other types are
            // merged now.
            this.MergeGroupRanges(false);
            this.MergeParagraphGroups(false);

            GreedyRob(); // 附加的 Optimize

            // Second splitting pass, run on the boundaries left by GreedyRob.
            DivideRangeForDifferentParagraph(AlgorithmParameter.LargeParagraph_DevideProbability);

            this.OptimizeLowIntegrityAndMeasureRanges();
            // The final merges pass true, so every paragraph type ends with one range per group
            // and with adjacent groups joined.
            this.MergeGroupRanges(true);
            this.MergeParagraphGroups(true);
        }

        #region 实验性优化操作
        private void OutputAndCheck(string filename)
        {
            // Writes the current GetOutputString result under filename in the application's base
            // directory.
            OutputParagraphContent(this.GetOutputString(), AppDomain.CurrentDomain.BaseDirectory, filename);
            this.CheckTreeOrder();
        }

        #endregion

        #region DevideDuplicateRange

        /// <summary>
        /// Devide 重复的 Range，以便修正重复的 Range
        /// </summary>
        private bool DevideDuplicateRange()
        {
            // Walks the leaf ranges from the head. The name comparisons here are exact and
            // case-sensitive, unlike the OrdinalIgnoreCase checks used elsewhere.
            LinkedListNode<PeakMatchRange> node = this.linkedRangeList.First;
            while (node != null)
            {
                // 目前只有这几个段落才会存在重复
                if (node.Value.ParagraphName != "Education" &&
                    node.Value.ParagraphName != "WorkExperience" &&
                    node.Value.ParagraphName != "ProjectExperience" &&
                    node.Value.ParagraphName != "TrainingInfo")
                {
                    node = node.Next;
                    continue;
                }

                node.Value.CalculateMaxMapGroup(this.phraseList);
                node.Value.CalculatePhraseFieldMap(this.phraseList);
                // A range whose DuplicateMeasure is 1.5 or more is handed to DivideRange; a lower
                // one is left as it is.
                if (node.Value.DuplicateMeasure < duplicateMeasureCriticalValue)
                {
                    node = node.Next;
                }
                else
                {
                    // When DivideRange refuses (a single-line range), the loop moves on to the next
                    // node; a split ends the pass.
                    if (this.DivideRange(node.Value)) return true;
                    node = node.Next;
                }
            }
            // false means a full walk found nothing to split, which ends the loop in Optimize.
            return false;
        }

        private void MergeGroupRanges(bool allParagraphType)
        {
            foreach (ParagraphMatch match in this.paragraphMatchList)
            {
                if (!allParagraphType &&
                    (
                    match.ParagraphName == "WorkExperience"
                    || match.ParagraphName == "Education"
                    || match.ParagraphName == "ProjectExperience"
                    ))
                    continue;

                foreach (PeakMatchRangeGroup group in match.RangeGroupList)
                {
                    if (group.LeafRangeList.Count > 1)
                    {
                        for (int i = 0; i < group.LeafRangeList.Count - 1; i++)
                        {
                            PeakMatchRange t = group.LeafRangeList[i];
                            PeakMatchRange t2 = group.LeafRangeList[i + 1];
                            if (t.MaxIndex + 1 != t2.MinIndex)
                            {
                                t = t; // for debug
                            }
                        }
                        // Collapses each multi-leaf group into its first leaf, spanning the lowest
                        // MinIndex to the highest MaxIndex. Example: leaves 3..5 and 8..10 become
                        // one leaf 3..10, so phrases 6 and 7 also fall inside it.
                        int minIndex = int.MaxValue;
                        int maxIndex = int.MinValue;
                        foreach (PeakMatchRange range in group.LeafRangeList)
                        {
                            if (range.MinIndex < minIndex) minIndex = range.MinIndex;
                            if (range.MaxIndex > maxIndex) maxIndex = range.MaxIndex;
                        }
                        group.LeafRangeList[0].MinIndex = minIndex;
                        group.LeafRangeList[0].MaxIndex = maxIndex;
                        // Removes from the end backwards so the indices still to visit are
                        // unchanged; Parent is cleared on each removed leaf.
                        for (int i = group.LeafRangeList.Count - 1; i > 0; i--)
                        {
                            group.LeafRangeList[i].Parent = null;
                            group.LeafRangeList.RemoveAt(i);
                        }
                    }
                }
            }
            // The removed leaves are still in the old linked list, so it is rebuilt from the tree.
            this.linkedRangeList = this.getLinkedRangeList();
        }

        private void MergeParagraphGroups(bool allParagraphType)
        {
            foreach (ParagraphMatch match in this.paragraphMatchList)
            {
                if (!allParagraphType &&
                    (match.ParagraphName == "WorkExperience"
                    || match.ParagraphName == "Education"
                    || match.ParagraphName == "ProjectExperience")) 
                    continue;

                // Joins neighbouring groups whose ranges touch, for example 2..4 and 5..9 into
                // 2..9, by stretching t1's single leaf and removing t2. After each join the scan
                // restarts from the first group.
                if (match.RangeGroupList.Count > 1)
                {
                    bool flag = true;
                    while (flag)
                    {
                        flag = false;
                        for (int i = 0; i < match.RangeGroupList.Count - 1; i++)
                        {
                            PeakMatchRangeGroup t1 = match.RangeGroupList[i];
                            PeakMatchRangeGroup t2 = match.RangeGroupList[i + 1];
                            // Groups must be sorted by MinIndex and must not overlap; overlap or
                            // disorder raises ArgumentException.
                            if (t1.MaxIndex >= t2.MinIndex)
                            {
                                throw new ArgumentException("group 的下标应该有序");
                            }
                            if (t1.MaxIndex + 1 == t2.MinIndex)
                            {
                                // t1 must hold exactly one leaf. MergeGroupRanges with the same
                                // flag leaves that state behind when it runs first, as it does in
                                // Optimize.
                                if (t1.LeafRangeList.Count > 1)
                                {
                                    throw new ArgumentException("group 中的 range 数目不合理");
                                }
                                t1.LeafRangeList[0].MaxIndex = t2.MaxIndex;
                                match.RangeGroupList.RemoveAt(i + 1);
                                flag = true;
                                break;
                            }
                        }

                    }
                }
            }
            // Rebuilt because the ranges of removed groups are still in the linked list.
            this.linkedRangeList = this.getLinkedRangeList();
        }

        #endregion

        #region RobSimilarRange
        private void RobSimilarRange()
        {
            LinkedListNode<PeakMatchRange> node = this.linkedRangeList.First;
            while (node != null)
            {
                LinkedListNode<PeakMatchRange> secondNode = node.Next;
                // Only neighbouring ranges with the same paragraph name, under the
                // culture-sensitive, case-sensitive String.Compare, are considered.
                if (secondNode == null || String.Compare(node.Value.ParagraphName, secondNode.Value.ParagraphName) != 0)
                {
                    node = node.Next;
                    continue;
                }
                int start = secondNode.Value.MinIndex;
                int end = secondNode.Value.MaxIndex;
                int pos = node.Value.MaxIndex;
                List<int> bestConfig = null;
                // For each i from start to end, evaluates moving phrases start..i into the left
                // range, sets pos to i - 1, and keeps that list without i as bestConfig; a measure
                // below -0.1 stops the scan. Example: with start 10 and end 13, if the measure
                // first falls below -0.1 at i = 12, bestConfig is [10, 11] and pos is 11.
                for (int i = start; i <= end; i++)
                {
                    List<int> list = new List<int>();
                    for (int j = start; j <= i; j++)
                    {
                        list.Add(j);
                    }
                    double measure = this.EvaluateMoveLeft(node.Value, secondNode.Value, list);
                    pos = i - 1;
                    bestConfig = list;
                    bestConfig.Remove(i);
                    if (measure < -0.1)
                    {
                        break;
                    }
                }
                // When the two ranges are contiguous, pos at i = start equals the left range's
                // MaxIndex, so a stop at the first step moves nothing.
                if (pos > node.Value.MaxIndex)
                {
                    this.MoveLeft(node.Value, secondNode.Value, bestConfig);
                }
                node = node.Next;
            }
        }
        #endregion

        #region DevideRange
        private bool DivideRange(PeakMatchRange range)
        {
            // A null range is refused, and so is a range of one phrase, which cannot be halved;
            // the duplicate measure is checked again here.
            if (range == null || range.MaxIndex <= range.MinIndex) return false;
            if (range.DuplicateMeasure < duplicateMeasureCriticalValue)
            {
                return false;
            }
            int minIndex = range.MinIndex;
            int maxIndex = range.MaxIndex;
            // Integer midpoint: 4..9 splits into 4..6 and 7..9, and 4..5 splits into 4..4 and
            // 5..5. The new half starts its Peak at its first phrase and takes the same paragraph
            // name.
            int middle = (range.MinIndex + range.MaxIndex) / 2;
            range.MaxIndex = middle;
            PeakMatchRange newRange = new PeakMatchRange();
            newRange.MinIndex = middle + 1;
            newRange.MaxIndex = maxIndex;
            newRange.Peak = middle + 1;
            newRange.ParagraphName = range.ParagraphName;
            // AddRange is left to place the new range; DivideRange itself sets no Parent or
            // FieldList on it.
            AddRange(newRange);
            return true;
        }

        private void DivideRangeForDifferentParagraph(double probability = 0.98)
        {
            // Repeats the one-change pass until it reports no change, for at most 101 runs.
            bool flag = false;
            int index = 0;
            do
            {
                flag = this.DoDivideRangeForDifferentParagraph(probability);
                if(!flag) break;
            } while (index++ < 100);
        }

        private bool DoDivideRangeForDifferentParagraph(double probability = 0.98)
        {
            // Each call makes at most one relabel or split and then returns true, so the outer
            // loop restarts from the head after every change.
            for (LinkedListNode<PeakMatchRange> node = this.linkedRangeList.First;
                node != null; node = node.Next)
            {
                int divideIndex = -1;
                string newParagraphName = null;
                for (int i = node.Value.MinIndex; i <= node.Value.MaxIndex; i++)
                {
                    // Reads the first entry of the phrase's FieldProbabilityDic, and First()
                    // throws if that dictionary is empty. Only a field that is a value of
                    // ParagraphKeys.ParagraphKeyDic, with probability at or above the threshold,
                    // counts.
                    var pair = phraseList[i].FieldProbabilityDic.First();
                    if (pair.Value >= probability && ParagraphKeys.ParagraphKeyDic.Values.Contains(pair.Key))
                    {
                        // Maps the key back to the first paragraph name that has it as its value;
                        // a name equal to the range's own, ignoring case, is passed over.
                        newParagraphName = ParagraphKeys.ParagraphKeyDic.Where(t => t.Value == pair.Key).First().Key;
                        if (!String.Equals(node.Value.ParagraphName, newParagraphName, StringComparison.OrdinalIgnoreCase))
                        {
                            divideIndex = i;
                            break;
                        }
                    }
                }
                if (divideIndex >= 0)
                {
                    // A signal on the first phrase relabels the whole range: the range is removed,
                    // renamed, and added back under the new name.
                    if (divideIndex == node.Value.MinIndex)
                    {
                        RemoveRange(node.Value);
                        node.Value.ParagraphName = newParagraphName;
                        this.AddRange(node.Value);
                    }
                    else
                    {
                        // Otherwise the range is cut just before the signal. Example:
                        // WorkExperience 10..20 with an Education key at 14 becomes WorkExperience
                        // 10..13, with Peak reset to 10, plus a new Education range 14..20 with
                        // Peak 14.
                        PeakMatchRange newRange = new PeakMatchRange();
                        newRange.MinIndex = divideIndex;
                        newRange.MaxIndex = node.Value.MaxIndex;

                        node.Value.MaxIndex = divideIndex - 1;
                        node.Value.Peak = node.Value.MinIndex;

                        newRange.ParagraphName = newParagraphName;
                        newRange.Peak = divideIndex;

                        // DevideGroup runs on the shrunken range's group before the new range is
                        // added.
                        this.DevideGroup(node.Value.Parent);

                        AddRange(newRange);
                    }
                    return true;
                }
            }
            return false;
        }

        private void DivideRangeForDifferentParagraph(LinkedListNode<PeakMatchRange> linkedListNodeRange, int space = 2)
        {
            // Skips a range whose MaxIndex - MinIndex is at most space; with the default of 2, the
            // range 5..7 is skipped and 5..8 is examined. DescriptionInfomation ranges are never
            // split here.
            if (linkedListNodeRange == null || linkedListNodeRange.Value == null || linkedListNodeRange.Value.MaxIndex - linkedListNodeRange.Value.MinIndex <= space) return;
            if (linkedListNodeRange.Value.ParagraphName.Equals("DescriptionInfomation", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            int oldMinIndex = linkedListNodeRange.Value.MinIndex;
            int oldMaxIndex = linkedListNodeRange.Value.MaxIndex;
            Dictionary<int, Phrase> dic = new Dictionary<int, Phrase>();
            string newParagraphName = "";
            // Collecting starts at the first phrase whose first field key contains "Key" and then
            // takes every following phrase. After each step MatchHelper.GetPhraseParagraphName
            // labels the collected phrases. When that label is DescriptionInfomation or the
            // range's own type, the newest phrase is dropped; the run ends if at least space - 1
            // phrases remain, and otherwise the run is discarded and the search goes on.
            for (int i = linkedListNodeRange.Value.MinIndex; i <= linkedListNodeRange.Value.MaxIndex; i++) 
            {
                if (dic.Count > 0 || phraseList[i].FieldProbabilityDic.First().Key.Contains("Key"))
                {
                    dic.Add(i, phraseList[i]);
                }
                newParagraphName = ResumeParser.Helper.MatchHelper.GetPhraseParagraphName(dic.Values.ToList(), linkedListNodeRange.Value.ParagraphName);
                if (newParagraphName != null && (newParagraphName.Equals("DescriptionInfomation", StringComparison.OrdinalIgnoreCase) ||
                    newParagraphName.Equals(linkedListNodeRange.Value.ParagraphName, StringComparison.OrdinalIgnoreCase))) {
                    dic.Remove(dic.Last().Key);
                    if (dic.Count >= space - 1)
                    {
                        break;
                    }
                    dic.Clear();
                }
            }
            // The run is used only if it holds at least space - 1 phrases; a run still open at
            // MaxIndex is checked here as well.
            if (dic.Count >= space - 1)
            {
                newParagraphName = ResumeParser.Helper.MatchHelper.GetPhraseParagraphName(dic.Values.ToList(), linkedListNodeRange.Value.ParagraphName);
                List<Phrase> testList = new List<Phrase>();
                foreach (var word in dic)
                {
                    testList.Add(phraseList[word.Key]);
                }
                //按照二元概率，可能会添加一些关键词，导致不符合实际，要处理
                newParagraphName = ResumeParser.Helper.MatchHelper.GetPhraseParagraphName(testList, linkedListNodeRange.Value.ParagraphName);
                // The label is taken again from a list built from the same indices in phraseList.
                // An empty or blank label, or DescriptionInfomation, ends the call without
                // changes.
                if (string.IsNullOrWhiteSpace(newParagraphName)) return;

                if (newParagraphName.Equals("DescriptionInfomation", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                PeakMatchRange newPeakMatchRange = new PeakMatchRange();
                // SubParagraphFieldListDic throws KeyNotFoundException if the new name is not one
                // of its keys. The new range spans the first through the last collected index.
                newPeakMatchRange.FieldList = ParagraphFieldHelper.SubParagraphFieldListDic[newParagraphName];
                newPeakMatchRange.ParagraphName = newParagraphName;
                newPeakMatchRange.MinIndex = dic.First().Key;
                newPeakMatchRange.MaxIndex = dic.Last().Key;
                newPeakMatchRange.Peak = newPeakMatchRange.MinIndex;


                PeakMatchRange newRange = null;
                // Run at the start of the range: the old range now begins after the run, and the
                // new range is inserted before it, joining the previous range's group when that
                // range has the same type.
                if (linkedListNodeRange.Value.MinIndex == newPeakMatchRange.MinIndex && oldMaxIndex > newPeakMatchRange.MaxIndex)
                {
                    linkedListNodeRange.Value.MinIndex = newPeakMatchRange.MaxIndex + 1;
                    if (linkedListNodeRange.Previous != null && linkedListNodeRange.Previous.Value.ParagraphName.Equals(newParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        newPeakMatchRange.Parent = linkedListNodeRange.Previous.Value.Parent;
                        newPeakMatchRange.Parent.LeafRangeList.Add(newPeakMatchRange);
                    }
                    // Insertion is done directly on the linked list, not through AddRange.
                    linkedListNodeRange.List.AddBefore(linkedListNodeRange, newPeakMatchRange);
                }
                else if (linkedListNodeRange.Value.MaxIndex == newPeakMatchRange.MaxIndex && oldMinIndex < newPeakMatchRange.MinIndex)
                {
                    // Run at the end of the range: the old range now ends before the run, and the
                    // new range goes after it, joining the next range's group when the types
                    // match.
                    linkedListNodeRange.Value.MaxIndex = newPeakMatchRange.MinIndex - 1;
                    if (linkedListNodeRange.Next != null && linkedListNodeRange.Next.Value.ParagraphName.Equals(newParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        newPeakMatchRange.Parent = linkedListNodeRange.Next.Value.Parent;
                        newPeakMatchRange.Parent.LeafRangeList.Add(newPeakMatchRange);
                    }
                    linkedListNodeRange.List.AddAfter(linkedListNodeRange, newPeakMatchRange);
                }
                else
                {
                    // Run in the middle: nothing happens if the run covers the whole range or has
                    // fewer than space phrases. Otherwise the range keeps the head, the run
                    // follows it, and a new tail range from newMax + 1 to oldMax, of the old type,
                    // gets its own group under the old ParagraphMatch. Example: 10..20 with a run
                    // 13..15 gives 10..12, 13..15 and 16..20.
                    if (linkedListNodeRange.Value.MaxIndex == newPeakMatchRange.MaxIndex && linkedListNodeRange.Value.MinIndex == newPeakMatchRange.MinIndex) 
                        return;
                    if (dic.Count < space) return;
                    linkedListNodeRange.Value.MaxIndex = newPeakMatchRange.MinIndex - 1;
                    linkedListNodeRange.List.AddAfter(linkedListNodeRange, newPeakMatchRange);
                    newRange = new PeakMatchRange();
                    newRange.FieldList = linkedListNodeRange.Value.FieldList;
                    newRange.MinIndex = newPeakMatchRange.MaxIndex + 1;
                    newRange.MaxIndex = oldMaxIndex;
                    newRange.Peak = newRange.MinIndex;
                    newRange.ParagraphName = linkedListNodeRange.Value.ParagraphName;
                    newRange.Parent = new PeakMatchRangeGroup(newRange.ParagraphName, new PeakMatchRange[] { newRange }.ToList());
                    newRange.Parent.Parent = linkedListNodeRange.Value.Parent.Parent;
                    linkedListNodeRange.Next.List.AddAfter(linkedListNodeRange.Next, newRange);
                }
                // A run that joined no neighbour gets a group of its own, attached to the
                // ParagraphMatch of that type. When the type has no ParagraphMatch yet, one is
                // created and added to paragraphMatchList; the owner is reached as
                // range.Parent.Parent.Parent.
                if (newPeakMatchRange.Parent == null)
                {
                    newPeakMatchRange.Parent = new PeakMatchRangeGroup(newParagraphName, new PeakMatchRange[] { newPeakMatchRange }.ToList());
                    ParagraphMatch paragraphMatch = linkedListNodeRange.Value.Parent.Parent.Parent.paragraphMatchList.Find(item => item.ParagraphName.Equals(newParagraphName, StringComparison.OrdinalIgnoreCase));
                    if (paragraphMatch == null)
                    {
                        paragraphMatch = new ParagraphMatch(newParagraphName, new PeakMatchRangeGroup[] { newPeakMatchRange.Parent }.ToList());
                        paragraphMatch.Parent = linkedListNodeRange.Value.Parent.Parent.Parent;
                        linkedListNodeRange.Value.Parent.Parent.Parent.paragraphMatchList.Add(paragraphMatch);
                    }
                    newPeakMatchRange.Parent.Parent = paragraphMatch;
                }
                // When this node has a successor, the call recurses on the node before it with the
                // same space. Recursion ends at a null node or at one too short to split.
                if (linkedListNodeRange.Next != null)
                {
                    DivideRangeForDifferentParagraph(linkedListNodeRange.Previous, space);
                }
            }
        }
        
        #endregion

        #region OptimizeLowIntegrityAndMeasureRanges

        private void DoMoveOptimize()
        {
            // Runs three optimizations in order and writes a snapshot of GetOutputString to the
            // base directory before, between and after them, under fixed file names.
            OutputParagraphContent(this.GetOutputString(), AppDomain.CurrentDomain.BaseDirectory, "dooptimize0.txt");
            this.OptimizeUnComfirmedPhrase(0.1);
            OutputParagraphContent(this.GetOutputString(), AppDomain.CurrentDomain.BaseDirectory, "dooptimize1.txt");
            this.OptimizeComfirmedPhrase(0.1, true);
            OutputParagraphContent(this.GetOutputString(), AppDomain.CurrentDomain.BaseDirectory, "dooptimize2.txt");
            this.OptimizeParagraphRangeGroup();
            OutputParagraphContent(this.GetOutputString(), AppDomain.CurrentDomain.BaseDirectory, "dooptimize4.txt");
        }

        private void OptimizeUnComfirmedPhrase(double integrityThreshHold)
        {
            #region 非确定词语向右匹配
            // Forward pass: for every range that has a successor, the trailing phrases after its
            // last PhraseFieldMap key are candidates to move right.
            LinkedListNode<PeakMatchRange> node = linkedRangeList.First;
            while (node.Next != null)
            {
                List<int> unComfirmedPhraseIndexList = GetDescOrderedUnComfirmedPhraseIndexListOnRightEdge(node.Value);
                if (unComfirmedPhraseIndexList.Count > 0)
                {
                    double maxMeasureImprovement = 0.0;
                    List<int> bestConfig = null;
                    for (int i = 0; i < unComfirmedPhraseIndexList.Count; i++)
                    {
                        // Candidate moves are suffixes of the right edge. Example: a range 10..15
                        // whose map keys end at 12 gives [15, 14, 13] and tries [15], [15, 14] and
                        // [15, 14, 13]. The largest EvaluateMoveRight result wins and is applied
                        // only if it is above integrityThreshHold.
                        List<int> tempConfig = new List<int>(unComfirmedPhraseIndexList.Where(t => t >= unComfirmedPhraseIndexList[i]));
                        double tempMeasure = this.EvaluateMoveRight(node.Value, node.Next.Value, tempConfig);
                        if (tempMeasure > maxMeasureImprovement)
                        {
                            maxMeasureImprovement = tempMeasure;
                            bestConfig = tempConfig;
                        }
                    }
                    if (maxMeasureImprovement > integrityThreshHold)
                    {
                        this.MoveRight(node.Value, node.Next.Value, bestConfig);
                    }
                }
                node = node.Next;
            }

            // Backward pass, mirroring the forward one: leading phrases before the first
            // PhraseFieldMap key may move into the previous range.
            node = linkedRangeList.Last;
            while (node.Previous != null)
            {
                List<int> unComfirmedPhraseIndexList = this.GetAscOrderedUnComfirmedPhraseIndexListOnLeftEdge(node.Value);
                if (unComfirmedPhraseIndexList.Count > 0)
                {
                    double maxMeasureImprovement = 0.0;
                    List<int> bestConfig = null;
                    for (int i = 0; i < unComfirmedPhraseIndexList.Count; i++)
                    {
                        // Candidate moves are prefixes of the left edge. Example: a range 20..26
                        // whose map keys start at 23 gives [20, 21, 22] and tries [20], [20, 21]
                        // and [20, 21, 22] with EvaluateMoveLeft.
                        List<int> tempConfig = new List<int>(unComfirmedPhraseIndexList.Where(t => t <= unComfirmedPhraseIndexList[i]));
                        double tempMeasure = this.EvaluateMoveLeft(node.Previous.Value, node.Value, tempConfig);
                        if (tempMeasure > maxMeasureImprovement)
                        {
                            maxMeasureImprovement = tempMeasure;
                            bestConfig = tempConfig;
                        }
                    }
                    if (maxMeasureImprovement > integrityThreshHold)
                    {
                        this.MoveLeft(node.Previous.Value, node.Value, bestConfig);
                    }
                }
                node = node.Previous;
            }
            #endregion
        }

        /// <summary>
        /// 从大到小
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private List<int> GetDescOrderedUnComfirmedPhraseIndexListOnRightEdge(PeakMatchRange range)
        {
            // Covers the phrases after the highest PhraseFieldMap key up to MaxIndex, and is empty
            // when that key equals MaxIndex. Max() throws on an empty key set, so the range needs
            // at least one mapped phrase.
            List<int> list = new List<int>();
            int minIndex = range.PhraseFieldMap.Keys.Max() + 1;
            int maxIndex = range.MaxIndex;
            for (int i = minIndex; i <= maxIndex; i++)
            {
                list.Add(i);
            }
            return new List<int>(list.OrderByDescending(t => t));
        }

        /// <summary>
        /// 从小到大
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private List<int> GetAscOrderedUnComfirmedPhraseIndexListOnLeftEdge(PeakMatchRange range)
        {
            List<int> list = new List<int>();
            int minIndex = range.MinIndex;
            // Covers the phrases from MinIndex up to one before the lowest PhraseFieldMap key, and
            // is empty when that key equals MinIndex; Min() throws on an empty key set.
            int maxIndex = range.PhraseFieldMap.Keys.Min() - 1;

            for (int i = minIndex; i <= maxIndex; i++)
            {
                list.Add(i);
            }
            return new List<int>(list.OrderBy(t => t));
        }

        #endregion

        #region 贪心 rob
        private void GreedyRob()
        {
            // A negative paragraphType limits moves to neighbours of different types and a
            // positive one to neighbours of the same type. The -0.1 threshold accepts moves whose
            // evaluated measure drops slightly.
            OptimizeBetweenParagraph(-0.1, -1);
            OptimizeBetweenParagraph(-0.1, 1);
        }

        private void OptimizeBetweenParagraph(double integrityThreshHold, int paragraphType)
        {
            GreedilyRobNextOperation(integrityThreshHold, paragraphType);
            GreedilyRobPriviousOperation(integrityThreshHold, paragraphType);

            GreedilyRobNextOperation(integrityThreshHold, paragraphType);
        }

        private void GreedilyRobNextOperation(double integrityThreshHold, int paragraphType)
        {
            LinkedListNode<PeakMatchRange> node = linkedRangeList.First;
            while (node != null)
            {
                LinkedListNode<PeakMatchRange> node2 = node.Next;
                if (node2 == null) break;
                // paragraphType 0 considers every neighbouring pair; a value above 0 considers
                // only same-type pairs, ignoring case, and a value below 0 only pairs of different
                // types.
                if (paragraphType == 0)
                {
                }
                else if (paragraphType > 0)
                {
                    if (!node.Value.ParagraphName.Equals(node2.Value.ParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        node = node.Next;
                        continue;
                    }
                }
                else
                {
                    //不同段落之间
                    if (node.Value.ParagraphName.Equals(node2.Value.ParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        node = node.Next;
                        continue;
                    }
                }
                // Phrases from node2's left edge are offered one at a time in ascending order.
                // Each accepted phrase is moved into node before the next is evaluated, and the
                // first rejected phrase ends the run for this pair.
                List<int> robIndexList = GetAscOrderedRobPhraseIndexListOnLeftEdge(node2.Value);
                if (robIndexList.Count > 0)
                {
                    for (int i = 0; i < robIndexList.Count; i++)
                    {
                        List<int> tempConfig = new List<int>();
                        tempConfig.Add(robIndexList[i]);
                        double measure = this.EvaluateMoveLeft(node.Value, node2.Value, tempConfig);
                        if (measure > integrityThreshHold)
                        {
                            this.MoveLeft(node.Value, node2.Value, tempConfig);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                node = node.Next;
            }
        }

        private void GreedilyRobPriviousOperation(double integrityThreshHold, int paragraphType)
        {
            // Mirrors the forward pass, walking from the tail: phrases from the previous range's
            // right edge, in descending order, move right into node while each evaluation exceeds
            // the threshold.
            LinkedListNode<PeakMatchRange> node = linkedRangeList.Last;
            while (node != null)
            {
                LinkedListNode<PeakMatchRange> node2 = node.Previous;
                if (node2 == null) break;
                if (paragraphType == 0)
                {
                }
                else if (paragraphType > 0)
                {
                    if (!node.Value.ParagraphName.Equals(node2.Value.ParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        node = node.Previous;
                        continue;
                    }
                }
                else
                {
                    //不同段落之间
                    if (node.Value.ParagraphName.Equals(node2.Value.ParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        node = node.Previous;
                        continue;
                    }
                }
                List<int> robIndexList = GetDescOrderedRobPhraseIndexListOnRightEdge(node2.Value);
                if (robIndexList.Count > 0)
                {
                    for (int i = 0; i < robIndexList.Count; i++)
                    {
                        List<int> tempConfig = new List<int>();
                        tempConfig.Add(robIndexList[i]);
                        double measure = this.EvaluateMoveRight(node2.Value, node.Value, tempConfig);
                        if (measure > integrityThreshHold)
                        {
                            this.MoveRight(node2.Value, node.Value, tempConfig);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                node = node.Previous;
            }
        }

        /// <summary>
        /// 激进方式抢占下一段
        /// </summary>
        private void ViolentlyRobNextOperation(double integrityThreshHold, int paragraphType)
        {
            // Repeats a pass until no pass swallows a whole range, for at most 101 passes.
            bool flag = false;
            int index = 0;
            do
            {
                flag = this.DoViolentlyRobNextOperation(integrityThreshHold, paragraphType);
                if(!flag) break;
            } while (index++ < 100);

        }

        /// <summary>
        /// 倾巢出动，看能否吃掉整个 range2
        /// </summary>
        private bool DoViolentlyRobNextOperation(double integrityThreshHold, int paragraphType)
        {
            // Offers every phrase of node2, from MinIndex upward, to node one at a time while each
            // evaluation exceeds the threshold. When node2 ends up with MinIndex above MaxIndex,
            // it is removed and the pass returns true, so the next pass starts again from the
            // head.
            LinkedListNode<PeakMatchRange> node = linkedRangeList.First;
            while (node != null)
            {
                LinkedListNode<PeakMatchRange> node2 = node.Next;
                if (node2 == null) break;
                if (paragraphType == 0)
                {
                }
                else if (paragraphType > 0)
                {
                    if (!node.Value.ParagraphName.Equals(node2.Value.ParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        node = node.Next;
                        continue;
                    }
                }
                else
                {
                    //不同段落之间
                    if (node.Value.ParagraphName.Equals(node2.Value.ParagraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        node = node.Next;
                        continue;
                    }
                }
                List<int> robIndexList = new List<int>();
                for (int i = node2.Value.MinIndex; i <= node2.Value.MaxIndex; i++)
                {
                    robIndexList.Add(i);
                }
                if (robIndexList.Count > 0)
                {
                    for (int i = 0; i < robIndexList.Count; i++)
                    {
                        List<int> tempConfig = new List<int>();
                        tempConfig.Add(robIndexList[i]);
                        double measure = this.EvaluateMoveLeft(node.Value, node2.Value, tempConfig);
                        if (measure > integrityThreshHold)
                        {
                            this.MoveLeft(node.Value, node2.Value, tempConfig);
                            if (node2.Value.MinIndex > node2.Value.MaxIndex)
                            {
                                RemoveRange(node2.Value);
                                return true;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                node = node.Next;
            }
            return false;
        }
        #endregion
    }
}
