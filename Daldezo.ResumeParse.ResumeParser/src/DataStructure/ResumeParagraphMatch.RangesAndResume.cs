/*
 * Keeps a resume's nested paragraph structure in step and turns it into an AnalyseRawResume. Each
 * ParagraphMatch in paragraphMatchList is found by a case-insensitive name lookup and owns
 * PeakMatchRangeGroup entries sorted by MinIndex; each group owns PeakMatchRange leaves, and
 * Parent links are set in both directions. Every step that changes the structure rebuilds
 * linkedRangeList through getLinkedRangeList, so the flat range list matches the tree. GetResume
 * runs three passes on one resume object: confirm, merge and divide paragraphs, then build the
 * resume from the ranges; then patch education from unconfirmed ranges; then fill language text
 * from phrase field names.
 */
using System;
using System.IO;

using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.ResumeParser.ParagraphCommon;
using Daldezo.ResumeParse.BayesianMatrix.Util;
using Daldezo.ResumeParse.Service.Common;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    public partial class ResumeParagraphMatch
    {
        #region Remove

        /// <summary>
        /// Detaches a group from the paragraph with the same name. If that leaves the paragraph
        /// with no groups, the whole paragraph is removed, and that removal also rebuilds the
        /// linked range list.
        /// </summary>
        private void RemoveRangeGroup(PeakMatchRangeGroup group)
        {
            // First() throws InvalidOperationException when no paragraph has this name, so the
            // group must belong to an existing paragraph.
            var match = paragraphMatchList.Where(t => string.Equals(t.ParagraphName, group.ParagraphName, StringComparison.OrdinalIgnoreCase)).First();
            match.RangeGroupList.Remove(group);
            group.Parent = null;
            if (match.RangeGroupList.Count == 0)
                RemoveParagraphMatch(match);
            else
                linkedRangeList = getLinkedRangeList();
        }

        /// <summary>
        /// Drops a whole paragraph and rebuilds the flat range list so no range of it stays in
        /// linkedRangeList.
        /// </summary>
        private void RemoveParagraphMatch(ParagraphMatch match)
        {
            paragraphMatchList.Remove(match);
            match = null;
            linkedRangeList = getLinkedRangeList();
        }
        #endregion

        #region Add
        /// <summary>
        /// Puts one leaf range into its paragraph's groups. The groups are scanned in order, and
        /// the first one that either contains the range's span or borders it directly takes the
        /// range and the method returns. If no group matches, a new one-leaf group is made and
        /// added through AddRangeGroup. Only those two new-group branches reach the phrase-map
        /// calculation at the end, because the three in-group branches return before it.
        /// </summary>
        private void AddRange(PeakMatchRange range)
        {
            // The query is lazy, so Count() and First() below each evaluate it again against the
            // current paragraphMatchList.
            var matches = paragraphMatchList.Where(t => string.Equals(t.ParagraphName, range.ParagraphName, StringComparison.OrdinalIgnoreCase));

            if ((matches.Count()) > 0)
            {
                foreach (PeakMatchRangeGroup group in (matches.First()).RangeGroupList)
                {
                    // This is a containment test against the group's whole span. For example,
                    // group 10-20 contains range 12-14, so the range is inserted among the group's
                    // existing leaves.
                    if (group.MinIndex <= range.MinIndex && group.MaxIndex >= range.MaxIndex)
                    {
                        for (int j = 0; j < group.LeafRangeList.Count; j++)
                        {
                            PeakMatchRange leaf = group.LeafRangeList[j];
                            // Throws if either endpoint of the new range falls inside an existing
                            // leaf. For example, leaf 10-13 with range 12-14 fails because 10<=12
                            // and 13>=12.
                            if (((leaf.MinIndex <= range.MinIndex) && (leaf.MaxIndex >= range.MinIndex)) || ((leaf.MinIndex <= range.MaxIndex) && (leaf.MaxIndex >= range.MaxIndex)))
                            {
                                throw new ArgumentException("下标有交叉");
                            }
                        }
                        // The field list comes from the helper dictionary, keyed by the range's
                        // own paragraph name.
                        range.FieldList = ParagraphFieldHelper.SubParagraphFieldListDic[range.ParagraphName];
                        range.Parent = group;
                        group.LeafRangeList.Add(range);
                        // Re-sorting by MinIndex keeps the leaves in text order after the insert.
                        // The sorted copy replaces the old list.
                        group.LeafRangeList = new List<PeakMatchRange>(group.LeafRangeList.OrderBy(t => t.MinIndex));

                        // The linked list is rebuilt before the contiguity check, so if that check
                        // throws, the range is already in the group and in the list.
                        linkedRangeList = getLinkedRangeList();
                        // Each pair of neighbouring leaves must touch exactly. Leaves 10-13 and
                        // 14-20 pass; 10-13 and 15-20 throw.
                        for (int j = 0; j < (group.LeafRangeList.Count - 1); j++)
                        {
                            PeakMatchRange next;
                            PeakMatchRange add = group.LeafRangeList[j];
                            next = group.LeafRangeList[j + 1];
                            if ((add.MaxIndex + 1) != next.MinIndex)
                            {
                                throw new ArgumentException("下标不连续");
                            }
                        }
                        return;
                    }
                    // The range starts right after the group ends, e.g. group 10-20 and range
                    // 21-25. Adding it at the end keeps the order without sorting.
                    if ((group.MaxIndex + 1) == range.MinIndex)
                    {
                        range.FieldList = ParagraphFieldHelper.SubParagraphFieldListDic[range.ParagraphName];
                        range.Parent = group;
                        group.LeafRangeList.Add(range);
                        linkedRangeList = getLinkedRangeList();
                        return;
                    }
                    // The range ends right before the group starts, e.g. range 5-9 and group
                    // 10-20. A new list is built with the range first so the order stays by
                    // MinIndex.
                    if ((range.MaxIndex + 1) == group.MinIndex)
                    {
                        range.FieldList = ParagraphFieldHelper.SubParagraphFieldListDic[range.ParagraphName];
                        range.Parent = group;
                        List<PeakMatchRange> newLeafList = new List<PeakMatchRange>
                {
                    range
                };
                        foreach (PeakMatchRange range2 in group.LeafRangeList)
                        {
                            newLeafList.Add(range2);
                        }
                        group.LeafRangeList = newLeafList;
                        linkedRangeList = getLinkedRangeList();
                        return;
                    }
                }
                // The paragraph exists, but no group contains or touches the range, so the range
                // starts a group of its own.
                var leafList = new List<PeakMatchRange>();
                var newGroup = new PeakMatchRangeGroup(range.ParagraphName, leafList);
                newGroup.LeafRangeList.Add(range);
                range.FieldList = ParagraphFieldHelper.SubParagraphFieldListDic[range.ParagraphName];
                range.Parent = newGroup;
                //不在已经项之前和之后，创建一个新的
                AddRangeGroup(newGroup);
            }
            else
            {
                // No paragraph of this name exists yet. AddRangeGroup creates the ParagraphMatch
                // for it.
                var leafList = new List<PeakMatchRange>();
                var newGroup = new PeakMatchRangeGroup(range.ParagraphName, leafList);
                newGroup.LeafRangeList.Add(range);
                range.FieldList = ParagraphFieldHelper.SubParagraphFieldListDic[range.ParagraphName];
                range.Parent = newGroup;

                AddRangeGroup(newGroup);
            }

            // The maps are computed only when either one is missing, using the shared phraseList.
            if (range.PhraseFieldMap == null || range.FieldPhraseMap == null)
            {
                range.CalculateMaxMapGroup(phraseList);
                range.CalculatePhraseFieldMap(phraseList);
            }
        }

        /// <summary>
        /// Attaches a group to the paragraph of the same name, or creates that paragraph with this
        /// object as its Parent. The flat range list is rebuilt in both cases.
        /// </summary>
        private void AddRangeGroup(PeakMatchRangeGroup group)
        {
            var matches = paragraphMatchList.Where(t => string.Equals(t.ParagraphName, group.ParagraphName, StringComparison.OrdinalIgnoreCase));
            if ((matches.Count()) > 0)
            {
                var match = matches.First();
                group.Parent = match;
                match.RangeGroupList.Add(group);
                // Re-sorting by MinIndex keeps the groups in text order, which later splitting and
                // range linking rely on.
                match.RangeGroupList = new List<PeakMatchRangeGroup>(match.RangeGroupList.OrderBy(t => t.MinIndex));
                linkedRangeList = getLinkedRangeList();
            }
            else
            {
                List<PeakMatchRangeGroup> list = new List<PeakMatchRangeGroup>();
                list.Add(group);
                var newMatch = new ParagraphMatch(group.ParagraphName, list);
                group.Parent = newMatch;
                newMatch.Parent = this;
                paragraphMatchList.Add(newMatch);
                linkedRangeList = getLinkedRangeList();
            }
        }
        #endregion

        #region Changed

        /// <summary>
        /// Splits a group at the first gap between neighbouring leaves. For leaves 0-3, 4-6, 9-12
        /// and 15-20, the first gap is after 4-6, giving {0-3, 4-6} and {9-12, 15-20}. The second
        /// group can still hold gaps because only one split happens per call. With no gap, nothing
        /// changes and the list is not rebuilt.
        /// </summary>
        private void DevideGroup(PeakMatchRangeGroup group)
        {
            ParagraphMatch match = paragraphMatchList.Where(t => string.Equals(t.ParagraphName, group.ParagraphName, StringComparison.OrdinalIgnoreCase)).First();
            // The group must be registered under its own paragraph; otherwise an ArgumentException
            // is thrown.
            if (!match.RangeGroupList.Contains(group))
            {
                throw new ArgumentException("不包含该 PeakMatchRangeGroup 元素");
            }
            int index = -1;
            // The loop stops at Count - 1 so that i + 1 stays in range. A group with zero or one
            // leaf has no gap and is left alone.
            for (int i = 0; i < group.LeafRangeList.Count - 1; i++)
            {
                if (group.LeafRangeList[i].MaxIndex + 1 != group.LeafRangeList[i + 1].MinIndex)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                var firstList = new List<PeakMatchRange>();
                var firstGroup = new PeakMatchRangeGroup(group.ParagraphName, firstList);
                firstGroup.Parent = match;
                for (int j = 0; j <= index; j++)
                {
                    firstGroup.LeafRangeList.Add(group.LeafRangeList[j]);
                    // Each leaf's Parent is moved to its new group. The old group keeps its leaf
                    // list but is cut off from the paragraph below.
                    group.LeafRangeList[j].Parent = firstGroup;
                }
                var secondList = new List<PeakMatchRange>();
                var secondGroup = new PeakMatchRangeGroup(group.ParagraphName, secondList);
                secondGroup.Parent = match;
                for (int k = index + 1; k < group.LeafRangeList.Count; k++)
                {
                    secondGroup.LeafRangeList.Add(group.LeafRangeList[k]);
                    group.LeafRangeList[k].Parent = secondGroup;
                }
                match.RangeGroupList.Remove(group);
                group.Parent = null;
                match.RangeGroupList.Add(firstGroup);
                match.RangeGroupList.Add(secondGroup);
                // The two halves are added after the other groups, so sorting puts them back into
                // text order.
                match.RangeGroupList = new List<PeakMatchRangeGroup>(match.RangeGroupList.OrderBy(t => t.MinIndex));
                linkedRangeList = getLinkedRangeList();
            }
        }

        #endregion

        /// <summary>
        /// Builds a debug listing that starts with a header for avgFrequent. Because of the
        /// post-increment, a model is printed when its zero-based position is at most 2 *
        /// avgFrequent. With avgFrequent 1.5, positions 0 to 3 are printed, which is four lines;
        /// the loop still walks the remaining models but prints nothing more for them.
        /// </summary>
        public string GetOutputString(List<SubParagraphMatchModel> candidateModelList, double avgFrequent)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Format("AvgFrequent : {0}", avgFrequent));
            builder.AppendLine();
            builder.AppendLine();
            int count = 0;
            foreach (SubParagraphMatchModel model in candidateModelList)
            {
                if (count++ <= (avgFrequent * 2.0))
                {
                    builder.AppendLine(string.Format("{0}~{1}\t:\t{2} ", model.LeftIndex, model.RightIndex, model.MatchMeasure));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Dumps every range in linkedRangeList. Each entry gets a header with a Confirmed mark and
        /// its parent group's name and span, a line of metrics, and then each phrase from MinIndex
        /// to MaxIndex. Every range must have a non-null Parent.
        /// </summary>
        public string GetOutputString()
        {
            StringBuilder builder = new StringBuilder();
            // Range indices are positions in this phrase list, so list[i] below is the i-th phrase
            // of the text.
            List<Phrase> list = text.ToPhraseList();
            foreach (PeakMatchRange range in linkedRangeList)
            {
                builder.AppendLine(string.Format("{0} Group: {1}   {2}-{3}", (range.State == RangeState.Confirmed) ? "Confirmed " : string.Empty, range.Parent.ParagraphName, range.Parent.MinIndex, range.Parent.MaxIndex));
                builder.AppendLine(string.Format("{0}\t integrity: {1} \t duplicate : {2}  d/i : {3}", range.ParagraphName, range.Integrity, range.DuplicateMeasure, range.DuplicateMeasure / range.Integrity));
                for (int i = range.MinIndex; i <= range.MaxIndex; i++)
                {
                    builder.AppendLine(i + ": " + list[i].Content);
                }
                builder.AppendLine();
                builder.AppendLine();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Same listing as the full dump, but only for the leaves of one group and without the
        /// group header.
        /// </summary>
        public string GetWorkExperienceMainGroupString(PeakMatchRangeGroup group)
        {
            StringBuilder builder = new StringBuilder();
            List<Phrase> list = text.ToPhraseList();
            foreach (PeakMatchRange range in group.LeafRangeList)
            {
                builder.AppendLine(string.Format("{0}\t integrity: {1} \t duplicate : {2}  d/i : {3}", range.ParagraphName, range.Integrity, range.DuplicateMeasure, range.DuplicateMeasure / range.Integrity));
                for (int i = range.MinIndex; i <= range.MaxIndex; i++)
                {
                    builder.AppendLine(i + ": " + list[i].Content);
                }
                builder.AppendLine();
                builder.AppendLine();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Writes the content to path joined with a backslash and the file name. An existing file
        /// is deleted first so that FileMode.CreateNew does not fail.
        /// </summary>
        private static void OutputParagraphContent(string content, string path, string filename)
        {
            string fileFullName = path + @"\" + filename;
            try
            {
                if (File.Exists(fileFullName))
                {
                    File.Delete(fileFullName);
                }
                StreamWriter writer = new StreamWriter(new FileStream(fileFullName, FileMode.CreateNew));
                writer.WriteLine(content);
                writer.Close();
            }
            catch (IOException exception)
            {
                LogHelper.AddLog(exception);
            }
        }

        /// <summary>
        /// Runs the three passes in order on one resume object and returns it.
        /// </summary>
        public Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume GetResume()
        {
            Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume = GetResumeFirstIteration();            

            GetResumeSecondIteration(resume);

            GetResumeThirdIteration(resume);

            return resume;
        }

        /// <summary>
        /// The order matters: first confirmation, then merging ranges inside groups and merging
        /// groups, then the second confirmation, then splitting into sub-paragraphs and processing
        /// inside paragraphs, and only then building the resume.
        /// </summary>
        private Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume GetResumeFirstIteration()
        {
            ParagraphConfirm1Iteration();
            MergeGroupRanges(true);
            MergeParagraphGroups(true);

            ParagraphConfirm2Iteration();

            SubParagraphDivide();
            ParagraphInnerProcess();

            Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume = DoGetResume();

            if (resume != null)
            {
                // This retry is considered when the personal section is missing or lacks any of
                // name, email or phone.
                if (resume.PersonalInfomation == null || resume.PersonalInfomation.BaseInfo == null ||
                    String.IsNullOrEmpty(resume.PersonalInfomation.BaseInfo.Name) || String.IsNullOrEmpty(resume.PersonalInfomation.BaseInfo.Email) || String.IsNullOrEmpty(resume.PersonalInfomation.BaseInfo.Phone))
                {
                    // The paragraph name is compared with == here, which is case-sensitive, unlike
                    // the name lookups in the structure methods.
                    if (linkedRangeList.First.Value.MinIndex != 0 && linkedRangeList.First.Value.ParagraphName == ResumeParagraph.PersonalInfomation_Paragraph)
                    {
                        // The leading personal-info range is widened to start at phrase 0, and the
                        // full GetResume runs again. The returned resume has therefore already
                        // gone through the second and third passes once, and the outer GetResume
                        // applies them to it again.
                        linkedRangeList.First.Value.MinIndex = 0; 
                        return GetResume();
                    }
                }
            }

            return resume;

        }

        private Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume DoGetResume()
        {

            var paragraphList = new List<Paragraph>();
            var phraseLineList = new List<KeyValuePair<int, Phrase>>();

            foreach (var line in text.Lines)
            {
                foreach (var phrase in line.Phreses)
                {
                    phraseLineList.Add(new KeyValuePair<int, Phrase>(line.Index, phrase));
                }
            }

            // When no personal-info range exists and the first range is the applied-position
            // paragraph, that range is renamed. The header then becomes the personal section.
            if (linkedRangeList.Where(R => R.ParagraphName.Equals(ResumeParagraph.PersonalInfomation_Paragraph)).Count() == 0 && linkedRangeList.First != null && linkedRangeList.First.Value.ParagraphName.Equals(ResumeParagraph.AppliedPosition_Paragraph))
            {
                linkedRangeList.First.Value.ParagraphName = ResumeParagraph.PersonalInfomation_Paragraph;
            }

            foreach (PeakMatchRange range in linkedRangeList)
            {
                // Work experience, education, career objective and current job become paragraphs
                // only when Confirmed. Ranges of any other name always do.
                if (!(range.ParagraphName == ResumeParagraph.WorkExperience_Paragraph
                    || range.ParagraphName == ResumeParagraph.Education_Paragraph || range.ParagraphName == ResumeParagraph.CareerObjective_Paragraph
                    || range.ParagraphName == ResumeParagraph.CurrentJob_Paragraph) || range.State == RangeState.Confirmed)
                {
                    var paragraph = new Paragraph(range.ParagraphName);
                    paragraph.FieldList = range.FieldList;
                    int minLineIndex = phraseLineList[range.MinIndex].Key;
                    int maxLineIndex = phraseLineList[range.MaxIndex].Key;
                    paragraph.Lines = text.Lines.Where(line => line.Index >= minLineIndex && line.Index <= maxLineIndex).ToList();
                    paragraphList.Add(paragraph);
                }
            }

            var resume = IterativeResumeBuilder.GetResume(text, paragraphList);
            // Education is filled separately from confirmed education ranges only.
            IterativeResumeBuilder.SetEducations(resume, new List<PeakMatchRange>(linkedRangeList.Where(r => r.ParagraphName == ResumeParagraph.Education_Paragraph && r.State == RangeState.Confirmed)), phraseList, 0.0);

            // A confirmed career-objective range is used directly. Otherwise each personal-info
            // range is searched for an objective.
            var rangeList = linkedRangeList.Where(r => r.ParagraphName == ResumeParagraph.CareerObjective_Paragraph && r.State == RangeState.Confirmed);
            if (rangeList.Count() > 0)
            {
                IterativeResumeBuilder.SetCareerObjective(resume, rangeList.First(), phraseList, ResumeParagraph.CareerObjective_Paragraph, 0.0);
            }
            else if (rangeList.Count() == 0)
            {
                rangeList = linkedRangeList
                    .Where(r => r.ParagraphName == ResumeParagraph.PersonalInfomation_Paragraph);
                foreach (var range in rangeList)
                {
                    IterativeResumeBuilder.FindCareerObjective(resume, range, phraseList, ResumeParagraph.CareerObjective_Paragraph, 0.0);
                }
            }

            // A null HomePage is filled with the lines of the work-experience paragraphs collected
            // above. If there are no such lines, it still becomes a line break rather than null.
            if (resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null
                && resume.PersonalInfomation.BaseInfo.HomePage == null)
            {
                if (paragraphList != null && paragraphList.Count > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    foreach (var paragraph in paragraphList)
                    {
                        if (paragraph.Name == ResumeParagraph.WorkExperience_Paragraph && paragraph.Lines != null && paragraph.Lines.Count > 0)
                        {
                            foreach (var line in paragraph.Lines)
                            {
                                if (line.Content != null)
                                {
                                    builder.AppendLine(line.Content);
                                }
                            }
                        }
                    }
                    builder.AppendLine();
                    resume.PersonalInfomation.BaseInfo.HomePage = builder.ToString();
                }
            }
            // The section texts are overwritten here. ProcessLanguage later checks the language
            // text set at this point.
            DoGetParagraphText(resume, phraseLineList);
            return resume;
        }

        private void GetResumeSecondIteration(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume)
        {
            ProcessUnConfirmedEducation(resume);
        }

        /// <summary>
        /// Walks the linked ranges for an unconfirmed education range whose previous or next range
        /// is personal info. Ranges that yield no school are skipped and the walk goes on. The
        /// first range that does yield a school ends the walk in every branch.
        /// </summary>
        private void ProcessUnConfirmedEducation(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume)
        {
            for (LinkedListNode<PeakMatchRange> node = linkedRangeList.First; node != null; node = node.Next)
            {
                if (node.Value.State != RangeState.Confirmed && node.Value.ParagraphName == ResumeParagraph.Education_Paragraph && (
                    (node.Previous != null && node.Previous.Value.ParagraphName == ResumeParagraph.PersonalInfomation_Paragraph) ||
                    (node.Next != null && node.Next.Value.ParagraphName == ResumeParagraph.PersonalInfomation_Paragraph)
                    ))
                {
                    var vm = IterativeResumeBuilder.GetEducation(node.Value, phraseList);
                    if (!string.IsNullOrEmpty(vm.EduInfo.School)) {
                        // With no education yet, a new dictionary is created and this result goes
                        // in under key 0.
                        if (resume.Educations == null || resume.Educations.Count == 0)
                        {
                            resume.Educations = new Dictionary<int,EduInfoViewModel>();
                            resume.Educations.Add(0, vm);
                        }
                        else if (resume.Educations.Count == 1)
                        {
                            if (!string.IsNullOrEmpty(vm.EduInfo.School))
                            {
                                resume.Educations[0].EduInfo.School = vm.EduInfo.School;
                            }
                            if (!string.IsNullOrEmpty(vm.EduInfo.Major))
                            {
                                resume.Educations[0].EduInfo.Major = vm.EduInfo.Major;
                            }
                            if (!string.IsNullOrEmpty(vm.EduInfo.Degree))
                            {
                                resume.Educations[0].EduInfo.Degree = vm.EduInfo.Degree;
                            }
                        }
                        else
                        {
                            break;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one Paragraph from a range using the same phrase-to-line mapping as DoGetResume.
        /// The mapping is rebuilt on every call.
        /// </summary>
        private Paragraph GetParagraph(PeakMatchRange range)
        {
            var phraseLineList = new List<KeyValuePair<int, Phrase>>();

            foreach (var line in text.Lines)
            {
                foreach (var phrase in line.Phreses)
                {
                    phraseLineList.Add(new KeyValuePair<int, Phrase>(line.Index, phrase));
                }
            }

            var paragraph = new Paragraph(range.ParagraphName);
            paragraph.FieldList = range.FieldList;
            int minLineIndex = phraseLineList[range.MinIndex].Key;
            int maxLineIndex = phraseLineList[range.MaxIndex].Key;
            paragraph.Lines = text.Lines.Where(line => line.Index >= minLineIndex && line.Index <= maxLineIndex).ToList();
            return paragraph;
        }

        private void GetResumeThirdIteration(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume)
        {
            ProcessLanguage(resume);
        }

        /// <summary>
        /// Fills the language text from phrase field names, but only when neither the text nor the
        /// LanguageSkill list is already set.
        /// </summary>
        private void ProcessLanguage(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume)
        {
            if (!string.IsNullOrEmpty(resume.LanguageSkillText)) return;
            if (resume.LanguageSkill != null && resume.LanguageSkill.Count > 0) return;

            // Stopping at Count - 1 keeps i + 1 valid. An empty or one-phrase list runs no
            // iterations. Pairs are written as "key : value" lines, and += on a null string starts
            // from empty.
            for (int i = 0; i < phraseList.Count - 1; i++)
            {
                if (phraseList[i].FieldName == "KeyLanguage" && phraseList[i + 1].FieldName == "Language")
                {
                    resume.LanguageSkillText += phraseList[i].Content + " : " + phraseList[i + 1].Content + "\n";
                }
                else if (phraseList[i].FieldName == "KeyLanguageLevel")
                {
                    // A language-level key counts only when the next phrase is a level, a generic
                    // level, or a score.
                    if (phraseList[i + 1].FieldName == "LanguageLevel" || phraseList[i + 1].FieldName == "Level" || phraseList[i + 1].FieldName == "Score")
                    {
                        resume.LanguageSkillText += phraseList[i].Content + " : " + phraseList[i + 1].Content + "\n";
                    }
                }
            }

            // If no key/value pair was found, all language and language-level phrases are joined
            // with tabs instead.
            if (string.IsNullOrEmpty(resume.LanguageSkillText))
            {
                for (int i = 0; i < phraseList.Count; i++)
                {
                    if (phraseList[i].FieldName == "Language")
                    {
                        resume.LanguageSkillText += phraseList[i].Content + "\t";
                    }
                    else if (phraseList[i].FieldName == "LanguageLevel")
                    {
                        resume.LanguageSkillText += phraseList[i].Content + "\t";
                    }
                }
            }
        }

        /// <summary>
        /// Sets eight section texts on the resume. Each is null when its paragraph is absent.
        /// </summary>
        private void DoGetParagraphText(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume rawResume, List<KeyValuePair<int, Phrase>> phraseLineList)
        {
            rawResume.WorkExperienceText = DoGetParagraphText(ResumeParagraph.WorkExperience_Paragraph, phraseLineList);
            rawResume.EducationText = DoGetParagraphText(ResumeParagraph.Education_Paragraph, phraseLineList);
            rawResume.LanguageSkillText = DoGetParagraphText(ResumeParagraph.LanguageSkill_Paragraph, phraseLineList);
            rawResume.SkillText = DoGetParagraphText(ResumeParagraph.Skill_Paragraph, phraseLineList);
            rawResume.TrainingInfoText = DoGetParagraphText(ResumeParagraph.TraingInfo_Paragraph, phraseLineList);
            rawResume.CertificationText = DoGetParagraphText(ResumeParagraph.Certification_Paragraph, phraseLineList);
            rawResume.ProjectExperienceText = DoGetParagraphText(ResumeParagraph.ProjectExperience_Paragraph, phraseLineList);
            rawResume.RewardsText = DoGetParagraphText(ResumeParagraph.Rewards_Paragraph, phraseLineList);
        }

        /// <summary>
        /// Returns null when no paragraph has this name. Otherwise it gathers the original text of
        /// each group whose first leaf is Confirmed, cutting the span out of text.Content and
        /// falling back to whole lines when that fails. Only the first paragraph of this name is
        /// used.
        /// </summary>
        private string DoGetParagraphText(string paragraphName, List<KeyValuePair<int, Phrase>> phraseLineList)
        {
            var list = paragraphMatchList.Where(p => p.ParagraphName == paragraphName);

            if (list.Count() == 0) return null;

            StringBuilder builder = new StringBuilder();

            foreach (var group in list.First().RangeGroupList)
            {
                if (group.LeafRangeList.Count > 0 && group.LeafRangeList.First().State == RangeState.Confirmed)
                {
                    int minIndex = group.MinIndex;
                    int maxIndex = group.MaxIndex;

                    // phraseList and phraseLineList are indexed by the same phrase positions here,
                    // so minIndex works in both.
                    Phrase phrase = phraseList[minIndex];
                    // A first phrase that is this paragraph's heading field, with probability
                    // above the divide threshold, is left out of the text by starting one phrase
                    // later.
                    if (string.Equals(phrase.FieldName, ParagraphKeys.ParagraphKeyDic[paragraphName], StringComparison.OrdinalIgnoreCase) &&
                        phrase.FieldProbability > AlgorithmParameter.LargeParagraph_DevideProbability)
                    {
                        // The guard keeps minIndex a valid index into phraseLineList.
                        if (minIndex < phraseLineList.Count - 1)
                            minIndex++;
                    }

                    int minLineIndex = phraseLineList[minIndex].Key;
                    int maxLineIndex = phraseLineList[maxIndex].Key;


                    int contentStart = 0;
                    int contentEnd = 0;

                    int phraseCount = 0;
         


                    // The start is taken as the first place where the start line's text appears in
                    // the whole content.
                    contentStart = text.Content.IndexOf(text.Lines[minLineIndex].Content);

                    const int occurrenceLimit = 3;
                    // The loop runs at most four times, since i goes from 0 to 3. While the start
                    // line's text occurs again later, it checks the gap before the next line. For
                    // example, if "Education" is found at 10 and at 200, and the next line is
                    // found at 215, the gap is 215 - 10 - 9 = 196 > 5, so the start moves to 200.
                    // Then LastIndexOf equals the start and the loop stops.
                    for (int i = 0; i <= occurrenceLimit; i++)
                    {
                        if (text.Content.LastIndexOf(text.Lines[minLineIndex].Content) != contentStart)
                        {
                            if (minLineIndex < maxLineIndex)
                            {
                                // Because contentStart is itself a match, temp equals contentStart
                                // whenever the text is found there.
                                int temp = text.Content.IndexOf(text.Lines[minLineIndex].Content, contentStart);
                                if (text.Content.IndexOf(text.Lines[minLineIndex + 1].Content, contentStart) - temp - text.Lines[minLineIndex].Content.Length > 5)
                                {
                                    contentStart = text.Content.IndexOf(text.Lines[minLineIndex].Content, contentStart + 1);
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    // The end is the first occurrence of the last line's text. If it comes after
                    // the start, the substring runs to the end of that line. For example, start
                    // 200 and end 300 with a 12-character line take characters 200 to 311.
                    contentEnd = text.Content.IndexOf(text.Lines[maxLineIndex].Content);
                    if (contentEnd > contentStart)
                    {
                        builder.Append(text.Content.Substring(contentStart, contentEnd - contentStart + text.Lines[maxLineIndex].Content.Length));
                        builder.AppendLine();
                        // Skips the extra blank line added after the fallback path, so the
                        // substring path ends with a single line break.
                        continue;
                    }
                    else
                    {
                        // Fallback: walks every phrase while counting global positions, and
                        // appends each line that has at least one phrase inside the range. The
                        // flag makes sure a line is added only once.
                        foreach (var line in text.Lines)
                        {
                            bool flag = false;
                            foreach (var linePhrase in line.Phreses)
                            {
                                if (phraseCount >= minIndex && phraseCount <= maxIndex)
                                {
                                    if (flag == false)
                                    {
                                        builder.AppendLine(line.Content);
                                        flag = true;
                                    }
                                }
                                phraseCount++;
                            }
                        }

                    }
                    builder.AppendLine();
                }
            }

            return builder.ToString();
        }
    }
}
