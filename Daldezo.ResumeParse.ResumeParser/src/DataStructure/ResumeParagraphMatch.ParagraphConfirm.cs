/*
 * Picks, for each resume section (career objective, current job, work and project experience,
 * education, personal information, skills, or any section passed by name), one group of matched
 * phrase ranges and marks the group's leaf ranges Confirmed. Each ...ParagraphConfirm method asks
 * its GetTarget...RangeGroup for a group, runs PreProcessMainGroup on it and confirms its leaves.
 * Most of these methods then set every other unconfirmed range with the same paragraph name to
 * ReTarget. The target searches share one pattern over linkedRangeList: ranges returned by
 * getRangeListWithParagraphKey are preferred, a lone candidate may hand over to its next range or
 * be renamed, several candidates are ranked by Integrity, and no candidate falls back to a
 * group-wide maximum. Every rename goes through RemoveRange, a ParagraphName change and AddRange,
 * and later steps read the State values that earlier confirmations set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.ResumeParser.ParagraphCommon;
using Daldezo.ResumeParse.ResumeParser;
using Daldezo.ResumeParse.ResumeParser.Helper;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    /// <summary>
    /// 简历段落匹配结果数据结构
    /// </summary>
    public partial class ResumeParagraphMatch
    {
        #region パーソナル·キャリア
        /// <summary>
        /// parsing前提条件：个人信息段落与对应句式打过最优匹配
        /// </summary>
        private PeakMatchRangeGroup GetTargetCareerObjectiveRangeGroup()
        {
            // A snapshot copy of linkedRangeList is passed in; the range objects are shared, so
            // later name and state changes are seen through both lists.
            List<PeakMatchRange> rangeList = getRangeListWithParagraphKey(ParagraphCommon.ResumeParagraph.CareerObjective_Paragraph, linkedRangeList.ToList());
            if (rangeList.Count > 0)
            {
                // With exactly one candidate, its own name decides: if it is already career
                // objective, its group is used directly; otherwise its position in the linked list
                // decides.
                if (rangeList.Count == 1)
                {
                    PeakMatchRange range = rangeList[0];
                    if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.CareerObjective_Paragraph, StringComparison.OrdinalIgnoreCase))
                    {
                        return range.Parent;
                    }
                    else
                    {
                        // Walks from the head to find the node holding the candidate, because the
                        // decision below needs that node's successor.
                        var p = linkedRangeList.First;

                        while (p != null)
                        {
                            if (p.Value == range)
                            {
                                break;
                            }
                            p = p.Next;
                        }

                        if (p == null)
                        {
                            // Reached only when the candidate is not in linkedRangeList, so there
                            // is no node to inspect.
                            throw new ArgumentException("未找到该段落");
                        }

                        // If the range right after the candidate is already named career
                        // objective, that range's group is chosen and nothing is renamed. Example:
                        // a CurrentJob candidate followed by a CareerObjective range returns the
                        // CareerObjective range's Parent.
                        if (p.Next != null && string.Equals(p.Next.Value.ParagraphName, ParagraphCommon.ResumeParagraph.CareerObjective_Paragraph, StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Next.Value.Parent;
                        }
                        else
                        {
                            // Otherwise the candidate itself is relabelled as career objective,
                            // but only while it is not Confirmed; a range already claimed by
                            // another section keeps its name and null is returned.
                            if (p.Value.State != RangeState.Confirmed)
                            {
                                PeakMatchRange range1 = p.Value;
                                // The range is removed under its old name and added back under the
                                // new one, so these three steps must stay in this order.
                                RemoveRange(range1);
                                range1.ParagraphName = ParagraphCommon.ResumeParagraph.CareerObjective_Paragraph;
                                AddRange(range1);
                                return range1.Parent;
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
                else
                {
                    // With several candidates, the one with the highest Integrity supplies the
                    // group; OrderByDescending is stable, so on a tie the earlier entry in
                    // rangeList wins.
                    PeakMatchRangeGroup range = rangeList.OrderByDescending(t => t.Integrity).First().Parent;
                    return range;
                }
            }
            else
            {
                // No candidate at all leaves the choice to GetMaxIntegrityPeakMatchRangeGroup for
                // this paragraph name.
                PeakMatchRangeGroup group = GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.CareerObjective_Paragraph);
                return group;
            }
        }
        #endregion

        #region 現在・職位状態
        /// <summary>
        /// Confirms one current-job group, then marks every other unconfirmed current-job range
        /// as ReTarget.
        /// </summary>
        private void CurrentJobParagraphConfirm()
        {
            // The target search may already rename ranges to work experience and confirm others,
            // and those changes remain even when it returns null.
            PeakMatchRangeGroup currentGroup = GetTargetCurrentJobRangeGroup();

            if (currentGroup == null)
            {
                // Nothing to confirm, so no range is switched to ReTarget either.
                return;
            }
            // PreProcessMainGroup runs before the leaves are marked, so it sees the group's ranges
            // in their earlier states.
            PreProcessMainGroup(currentGroup);

            // 確定対象パラグラフに対して以下の処理
            // 確定状態にする
            foreach (var range in currentGroup.LeafRangeList)
            {
                // Confirmed leaves are skipped by the ReTarget pass below and by later renames
                // that test for Confirmed.
                range.State = RangeState.Confirmed;
            }

            // 再確定
            foreach (var range in linkedRangeList)
            {
                // Any other unconfirmed range still named current job (case-insensitive) becomes
                // ReTarget; ranges that the target search renamed to work experience are not
                // touched here.
                if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.CurrentJob_Paragraph, StringComparison.OrdinalIgnoreCase) && range.State != RangeState.Confirmed)
                {
                    range.State = RangeState.ReTarget;
                }
            }
        }


        private PeakMatchRangeGroup GetTargetCurrentJobRangeGroup()
        {
            // Builds two lists: every range currently named current job, and the ranges
            // getRangeListWithParagraphKey returns when given only those.
            List<PeakMatchRange> currentJobRangeList = getParagraphRangeList(ParagraphCommon.ResumeParagraph.CurrentJob_Paragraph);
            List<PeakMatchRange> rangeList = getRangeListWithParagraphKey(ParagraphCommon.ResumeParagraph.CurrentJob_Paragraph, currentJobRangeList);
            PeakMatchRange first = null;
            // Each current-job range is either kept and confirmed (if it is in rangeList) or
            // renamed to work experience. Example: A, B and C are named current job and only B is
            // in rangeList; A and C become work experience and B becomes Confirmed.
            foreach (var range in currentJobRangeList)
            {
                if (!rangeList.Contains(range))
                {
                    PeakMatchRange range1 = range;
                    RemoveRange(range1);
                    range1.ParagraphName = ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph;
                    AddRange(range1);
                }
                else
                {
                    range.State = RangeState.Confirmed;
                    // first is overwritten for each kept range, so it ends on the last kept range
                    // in currentJobRangeList order, and that range's group is returned.
                    first = range;
                }
            }

            if (first != null)
            {
                return first.Parent;
            }

            // No current-job range was kept, so the search widens to the whole linked list.
            rangeList = getRangeListWithParagraphKey(ParagraphCommon.ResumeParagraph.CurrentJob_Paragraph, linkedRangeList.ToList());
            if (rangeList.Count > 0)
            {
                // Confirmed candidates are skipped, so a range that another section has claimed is
                // never relabelled as current job.
                var pendingRangeList = rangeList.Where(t => t.State != RangeState.Confirmed);
                if (pendingRangeList.Count() > 0)
                {
                    // The first pending candidate in rangeList order is renamed and its Parent
                    // returned, with no Integrity ranking; unlike the ranges kept in the loop
                    // above, it is not set Confirmed here.
                    PeakMatchRange range1 = pendingRangeList.First();
                    RemoveRange(range1);
                    range1.ParagraphName = ParagraphCommon.ResumeParagraph.CurrentJob_Paragraph;
                    AddRange(range1);
                    return range1.Parent;
                }
            }
            // Null when no candidate exists or when every candidate is already Confirmed.
            return null;
        }

        #endregion

        #region 業務経歴
        private void WorkExperienceParagraphConfirm()
        {
            // The condition uses the non-short-circuit & and isConfirmed never changes, so the
            // body runs at most five times (i from 0 to 4); it stops sooner when no group is
            // found.
            int i = 0;
            bool isConfirmed = true;
            while (i++ < 5 & isConfirmed)
            {
                // Each pass can find a different group: the keyed candidates in the target search
                // exclude Confirmed ranges, and the previous pass confirmed one group.
                PeakMatchRangeGroup workGroup = GetTargetWorkExperienceRangeGroup();

                if (workGroup == null)
                {
                    return;
                }
                PreProcessMainGroup(workGroup);

                bool containsKey = ContainsParagraphKey(ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph, workGroup.LeafRangeList[0]);

                // 確定対象パラグラフに対して以下の処理
                // 確定状態にする
                foreach (var range in workGroup.LeafRangeList)
                {
                    // Confirming the leaves removes them from the next pass's keyed candidates.
                    range.State = RangeState.Confirmed;
                }

                // 再確定
                foreach (var range in linkedRangeList)
                {
                    // Unconfirmed work-experience ranges become ReTarget; since ReTarget is not
                    // Confirmed, they can still be picked on the next pass.
                    if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph, StringComparison.OrdinalIgnoreCase) && range.State != RangeState.Confirmed)
                    {
                        range.State = RangeState.ReTarget;
                    }
                }
            }
        }

        #region 業務経歴 GetTargetWorkExperienceRangeGroup
        /// <summary>
        /// parsing前提条件：個人信息, キャリアオファー, 現在·職位状態 会确认状态
        /// </summary>
        /// <returns></returns>
        private PeakMatchRangeGroup GetTargetWorkExperienceRangeGroup()
        {
            // Same snapshot call as the other searches, keyed for work experience.
            List<PeakMatchRange> rangeList = getRangeListWithParagraphKey(ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph, linkedRangeList.ToList());

            // Unlike the other section searches, Confirmed candidates are dropped first, so groups
            // confirmed in earlier passes or by other sections are not returned again through this
            // list.
            rangeList = new List<PeakMatchRange>(rangeList.Where(r => r.State != RangeState.Confirmed));


            if (rangeList.Count > 0)
            {
                if (rangeList.Count == 1)
                {
                    PeakMatchRange range = rangeList[0];
                    // A lone candidate already named work experience (case-insensitive) supplies
                    // its group directly.
                    if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph, StringComparison.OrdinalIgnoreCase))
                    {
                        return range.Parent;
                    }
                    else
                    {
                        //将单个range节点提升到父节点
                        var p = linkedRangeList.First;

                        // Finds the node of the lone candidate by walking from the head; the next
                        // node is needed below.
                        while (p != null)
                        {
                            if (p.Value == range)
                            {
                                break;
                            }
                            p = p.Next;
                        }

                        if (p == null)
                        {
                            // Reached only when the candidate is not in linkedRangeList.
                            throw new ArgumentException("未找到该段落");
                        }

                        // A following range already named work experience supplies the group and
                        // no name changes.
                        if (p.Next != null && string.Equals(p.Next.Value.ParagraphName, ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph, StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Next.Value.Parent;
                        }
                        else
                        {
                            // The candidate itself is relabelled only when its name is career
                            // objective, current job, project experience or applied position
                            // (case-sensitive ==) and it is not Confirmed; any other name falls
                            // through to the integrity fallback.
                            if (p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.CareerObjective_Paragraph
                                || p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.CurrentJob_Paragraph
                                || p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph
                                || p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.AppliedPosition_Paragraph)
                            {
                                if (p.Value.State != RangeState.Confirmed)
                                {
                                    PeakMatchRange range1 = p.Value;
                                    RemoveRange(range1);
                                    range1.ParagraphName = ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph;
                                    AddRange(range1);
                                    return range1.Parent;
                                }
                            }
                        }
                        // Reached when neither the next range nor a rename gave a group.
                        return GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph);
                    }
                }
                else
                {
                    // With several candidates, only those already named work experience
                    // (case-sensitive) are ranked; no candidate is renamed in this branch.
                    var rangeTempList = rangeList.Where(t => t.ParagraphName == ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph);

                    if(rangeTempList.Count()==0)
                    {
                        // Several candidates with none named work experience gives null, which
                        // ends the loop in WorkExperienceParagraphConfirm.
                        return null;
                    }
                    else
                    {
                        // Highest Integrity wins; ties go to the earlier entry because
                        // OrderByDescending is stable.
                        return rangeTempList.OrderByDescending(t => t.Integrity).First().Parent;
                    }
                }
            }
            else
            {
                // With no unconfirmed candidate, the fallback is GetMaxInfoPeakMatchRangeGroup,
                // not the integrity-based one that the other searches use.
                PeakMatchRangeGroup group = GetMaxInfoPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph);

                return group;
            }
        }
        #endregion

        #endregion

        #region プロジェクト経歴
        private void ProjectExperienceParagraphConfirm()
        {
            // Runs once: only one project group is confirmed, and the remaining project ranges
            // become ReTarget.
            PeakMatchRangeGroup workGroup = GetTargetProjectExperienceRangeGroup();

            if (workGroup == null)
            {
                return;
            }
            PreProcessMainGroup(workGroup);

            // 確定対象パラグラフに対して以下の処理
            // 確定状態にする
            foreach (var range in workGroup.LeafRangeList)
            {
                range.State = RangeState.Confirmed;
            }

            // 再確定
            foreach (var range in linkedRangeList)
            {
                // Case-insensitive name match; ranges of other sections keep their state.
                if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph, StringComparison.OrdinalIgnoreCase) && range.State != RangeState.Confirmed)
                {
                    range.State = RangeState.ReTarget;
                }
            }
        }

        private PeakMatchRangeGroup GetTargetProjectExperienceRangeGroup()
        {
            // No Confirmed filter here, unlike the work-experience search, so the Confirmed test
            // further down matters.
            List<PeakMatchRange> rangeList = getRangeListWithParagraphKey(ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph, linkedRangeList.ToList());

            if (rangeList.Count > 0)
            {
                if (rangeList.Count == 1)
                {
                    PeakMatchRange range = rangeList[0];
                    if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph, StringComparison.OrdinalIgnoreCase))
                    {
                        return range.Parent;
                    }
                    else
                    {
                        //将单个range节点提升到父节点
                        var p = linkedRangeList.First;

                        while (p != null)
                        {
                            if (p.Value == range)
                            {
                                break;
                            }
                            p = p.Next;
                        }

                        if (p == null)
                        {
                            throw new ArgumentException("未找到该段落");
                        }

                        // A following range already named project experience supplies the group
                        // unchanged.
                        if (p.Next != null && string.Equals(p.Next.Value.ParagraphName, ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph, StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Next.Value.Parent;
                        }
                        else
                        {
                            // The candidate itself is relabelled when its name is career
                            // objective, current job, work experience or applied position
                            // (case-sensitive ==) and it is not Confirmed; otherwise the integrity
                            // fallback applies.
                            if ((p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.CareerObjective_Paragraph
                                || p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.CurrentJob_Paragraph
                                || p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph
                                || p.Value.ParagraphName == ParagraphCommon.ResumeParagraph.AppliedPosition_Paragraph)
                                && p.Value.State != RangeState.Confirmed)
                            {
                                // Here the neighbour is renamed to project only when it is not yet
                                // confirmed, as in the work-experience search.
                                PeakMatchRange range1 = p.Value;
                                RemoveRange(range1);
                                range1.ParagraphName = ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph;
                                AddRange(range1);
                                return range1.Parent;
                            }
                        }
                        // Reached when no rename applied.
                        return GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph);
                    }
                }
                else
                {
                    // Unlike the work-experience search, several candidates are ranked by
                    // Integrity whatever their current names are.
                    PeakMatchRange rangeRet = rangeList.OrderByDescending(t => t.Integrity).First();
                    return rangeRet.Parent;
                }
            }
            else
            {
                // No keyed candidate: the group with maximal integrity for project experience is
                // used.
                return GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.ProjectExperience_Paragraph);
            }
        }
        #endregion

        #region 学歴
        private void EducationParagraphConfirm()
        {
            // One education group is confirmed per call; the other education ranges become
            // ReTarget.
            PeakMatchRangeGroup studyGroup = GetTargetEducationRangeGroup();

            if (studyGroup == null)
            {
                return;
            }
            PreProcessMainGroup(studyGroup);

            // 確定対象パラグラフに対して以下の処理
            // 確定状態にする
            foreach (var range in studyGroup.LeafRangeList)
            {
                range.State = RangeState.Confirmed;
            }

            // 再確定
            foreach (var range in linkedRangeList)
            {
                // Case-insensitive match on the education name.
                if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.Education_Paragraph, StringComparison.OrdinalIgnoreCase) && range.State != RangeState.Confirmed)
                {
                    range.State = RangeState.ReTarget;
                }
            }
        }

        private PeakMatchRangeGroup GetTargetEducationRangeGroup()
        {
            // Education search: as in the other searches, but without any rename step.
            List<PeakMatchRange> rangeList = getRangeListWithParagraphKey(ParagraphCommon.ResumeParagraph.Education_Paragraph, linkedRangeList.ToList());

            if (rangeList.Count > 0)
            {
                if (rangeList.Count == 1)
                {
                    PeakMatchRange range = rangeList[0];
                    if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.Education_Paragraph, StringComparison.OrdinalIgnoreCase))
                    {
                        return range.Parent;
                    }
                    else
                    {
                        //将单个range节点提升到父节点
                        var p = linkedRangeList.First;

                        while (p != null)
                        {
                            if (p.Value == range)
                            {
                                break;
                            }
                            p = p.Next;
                        }

                        if (p == null)
                        {
                            throw new ArgumentException("未找到该段落");
                        }

                        // A lone candidate with another name is used only through its next range,
                        // and only if that range is already named education.
                        if (p.Next != null && string.Equals(p.Next.Value.ParagraphName, ParagraphCommon.ResumeParagraph.Education_Paragraph, StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Next.Value.Parent;
                        }
                        // Otherwise the integrity fallback decides, and the lone candidate keeps
                        // its name.
                        return GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.Education_Paragraph);
                    }
                }
                else
                {
                    // Several candidates: highest Integrity wins, and on a tie the earlier entry
                    // wins.
                    PeakMatchRange rangeRet = rangeList.OrderByDescending(t => t.Integrity).First();
                    return rangeRet.Parent;
                }
            }
            else
            {
                // No candidate: integrity fallback for education.
                return GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.Education_Paragraph);
            }
        }
        #endregion

        #region 個人情報
        private void PersonalInfomationParagraphConfirm()
        {
            int i = 0;
            // Up to 100 passes, each confirming one personal-information group; unlike the other
            // sections, no ReTarget pass follows, so several groups can all end up Confirmed.
            while (i++ < 100)
            {
                PeakMatchRangeGroup peakMatchRangeGroup = GetTargetPersonalInfomationRangeGroup();
                if (peakMatchRangeGroup == null)
                {
                    // No unconfirmed personal-information range is left.
                    break;
                }
                PreProcessMainGroup(peakMatchRangeGroup);

                // 確定対象パラグラフに対して以下の処理
                // 確定状態にする
                foreach (var range in peakMatchRangeGroup.LeafRangeList)
                {
                    // The next search skips Confirmed ranges, so progress depends on the picked
                    // range being among its Parent's leaves; the cap of 100 bounds the loop in any
                    // case.
                    range.State = RangeState.Confirmed;
                }

            }
            // Runs after the loop because it looks for a Confirmed personal-information range in
            // second position.
            PersonalInfomationParagraphConfirmPostProcess();
        }

        private void PersonalInfomationParagraphConfirmPostProcess()
        {
            // Only the head of the list and the range after it are inspected.
            var node = linkedRangeList.First;
            // All conditions must hold: the head is unconfirmed and named work experience
            // (ordinal), ContainsParagraphKey is false for it, and the second range is Confirmed
            // personal information.
            if (node != null && node.Value.State != RangeState.Confirmed && node.Value.ParagraphName.Equals(ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph, StringComparison.Ordinal) &&
                !ContainsParagraphKey(ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph, node.Value) &&
                node.Next != null && node.Next.Value.State == RangeState.Confirmed && node.Next.Value.ParagraphName.Equals(ParagraphCommon.ResumeParagraph.PersonalInfomation_Paragraph, StringComparison.Ordinal))
            {
                // The personal-information range is extended backwards to start where the head
                // started. Example: a head over phrases 0–3 and personal information over 4–20
                // leave one range over 0–20 once the head is removed.
                node.Next.Value.MinIndex = node.Value.MinIndex;
                // MinIndex is copied before RemoveRange, while node.Value still holds the head.
                RemoveRange(node.Value);
            }
        }

        private PeakMatchRangeGroup GetTargetPersonalInfomationRangeGroup()
        {
            // Candidates are unconfirmed ranges named personal information (case-sensitive ==), in
            // linked-list order.
            List<PeakMatchRange> rangeList = new List<PeakMatchRange>(linkedRangeList.Where(r => r.ParagraphName == ParagraphCommon.ResumeParagraph.PersonalInfomation_Paragraph && r.State != RangeState.Confirmed));
            if (rangeList.Count > 0)
            {
                // The first candidate's Parent is returned with no Integrity ranking, so groups
                // are confirmed from the top of the list downwards.
                return rangeList[0].Parent;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region スキル経歴
        private void SkillParagraphConfirm()
        {
            // One skill group is confirmed; the other skill ranges become ReTarget.
            PeakMatchRangeGroup skillGroup = GetTargetSkillRangeGroup();

            if (skillGroup == null)
            {
                return;
            }
            PreProcessMainGroup(skillGroup);

            // 確定対象パラグラフに対して以下の処理
            // 確定状態にする
            foreach (var range in skillGroup.LeafRangeList)
            {
                range.State = RangeState.Confirmed;
            }

            // 再確定
            foreach (var range in linkedRangeList)
            {
                if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.Skill_Paragraph, StringComparison.OrdinalIgnoreCase) && range.State != RangeState.Confirmed)
                {
                    range.State = RangeState.ReTarget;
                }
            }
        }

        private PeakMatchRangeGroup GetTargetSkillRangeGroup()
        {
            // Skill search: same steps as the education search.
            List<PeakMatchRange> rangeList = getRangeListWithParagraphKey(ParagraphCommon.ResumeParagraph.Skill_Paragraph, linkedRangeList.ToList());

            if (rangeList.Count > 0)
            {
                if (rangeList.Count == 1)
                {
                    PeakMatchRange range = rangeList[0];
                    if (string.Equals(range.ParagraphName, ParagraphCommon.ResumeParagraph.Skill_Paragraph, StringComparison.OrdinalIgnoreCase))
                    {
                        return range.Parent;
                    }
                    else
                    {
                        //将单个range节点提升到父节点
                        var p = linkedRangeList.First;

                        while (p != null)
                        {
                            if (p.Value == range)
                            {
                                break;
                            }
                            p = p.Next;
                        }

                        if (p == null)
                        {
                            throw new ArgumentException("未找到该段落");
                        }

                        // Only a next range already named skill can stand in for a lone candidate
                        // with another name.
                        if (p.Next != null && string.Equals(p.Next.Value.ParagraphName, ParagraphCommon.ResumeParagraph.Skill_Paragraph, StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Next.Value.Parent;
                        }
                        // No rename in this search; the integrity fallback decides.
                        return GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.Skill_Paragraph);
                    }
                }
                else
                {
                    // Highest Integrity among several candidates, ties to the earlier one.
                    PeakMatchRange rangeRet = rangeList.OrderByDescending(t => t.Integrity).First();
                    return rangeRet.Parent;
                }
            }
            else
            {
                // No candidate: integrity fallback for skill.
                return GetMaxIntegrityPeakMatchRangeGroup(ParagraphCommon.ResumeParagraph.Skill_Paragraph);
            }
        }
        #endregion

        #region 共通処理

        /// <summary>
        /// Performs the same confirm-then-ReTarget steps for any paragraph name passed in; the name
        /// comparison is case-insensitive.
        /// </summary>
        private void CommonParagraphConfirm(string paragraphName)
        {
            PeakMatchRangeGroup careerGroup = GetTargetRangeGroup(paragraphName);

            if (careerGroup == null)
            {
                return;
            }
            PreProcessMainGroup(careerGroup);

            // 確定対象パラグラフに対して以下の処理
            // 確定状態にする
            foreach (var range in careerGroup.LeafRangeList)
            {
                range.State = RangeState.Confirmed;
            }

            // 再確定
            foreach (var range in linkedRangeList)
            {
                // Uses the passed name, so only ranges of that section are set to ReTarget.
                if (string.Equals(range.ParagraphName, paragraphName, StringComparison.OrdinalIgnoreCase) && range.State != RangeState.Confirmed)
                {
                    range.State = RangeState.ReTarget;
                }
            }
        }

        private PeakMatchRangeGroup GetTargetRangeGroup(string paragraphName)
        {
            // Searches for the given name with the same steps as the education and skill searches.
            List<PeakMatchRange> rangeList = getRangeListWithParagraphKey(paragraphName, linkedRangeList.ToList());

            if (rangeList.Count > 0)
            {
                if (rangeList.Count == 1)
                {
                    PeakMatchRange range = rangeList[0];
                    if (string.Equals(range.ParagraphName, paragraphName, StringComparison.OrdinalIgnoreCase))
                    {
                        return range.Parent;
                    }
                    else
                    {
                        //将单个range节点提升到父节点
                        var p = linkedRangeList.First;

                        while (p != null)
                        {
                            if (p.Value == range)
                            {
                                break;
                            }
                            p = p.Next;
                        }

                        if (p == null)
                        {
                            throw new ArgumentException("未找到该段落");
                        }

                        // A following range with the given name supplies the group; nothing is
                        // renamed in this search.
                        if (p.Next != null && string.Equals(p.Next.Value.ParagraphName, paragraphName, StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Next.Value.Parent;
                        }
                        // Otherwise the lone candidate keeps its name and the integrity fallback
                        // decides.
                        return GetMaxIntegrityPeakMatchRangeGroup(paragraphName);
                    }
                }
                else
                {
                    // Highest Integrity among several candidates; ties go to the earlier entry.
                    var ret = rangeList.OrderByDescending(t => t.Integrity).First();
                    return ret.Parent;
                }
            }
            else
            {
                // No candidate: integrity fallback for the given name.
                return GetMaxIntegrityPeakMatchRangeGroup(paragraphName);
            }
        }
        #endregion

        #region 再判定

        /// <summary>
        /// 业务经历为碎片时,普遍的的比如单独的萝卜 大根---3年宣传推广
        /// 需要进行菜单碎片组合
        /// </summary>
        private void WorkExperienceReConfirm()
        {
            bool isLoop = true;
            LinkedListNode<PeakMatchRange> curRange = null;

            do
            {
                // Each pass restarts at the head because the previous pass changed the list
                // through RemoveRange and AddRange.
                curRange = linkedRangeList.First;
                isLoop = false;

                while (curRange != null)
                {
                    // The anchor is a Confirmed work-experience range with at least two ranges
                    // after it.
                    if (curRange.Value.ParagraphName == ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph && curRange.Value.State == RangeState.Confirmed && curRange.Next != null && curRange.Next.Next != null)
                    {
                        var nextRange = curRange.Next;
                        var nextNextRange = curRange.Next.Next;

                        // Bridge pattern: an unconfirmed middle range of another section, then an
                        // unconfirmed work-experience range. Example: Work (Confirmed), Skill,
                        // Work becomes three Confirmed work-experience ranges.
                        if (nextRange.Value.ParagraphName != ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph && nextRange.Value.State != RangeState.Confirmed 
                            && nextNextRange.Value.ParagraphName == ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph && nextNextRange.Value.State != RangeState.Confirmed)
                        {
                            // The third range, now Confirmed, can anchor the next pass, so Work
                            // (Confirmed), X, Work, Y, Work is merged in two passes.
                            nextNextRange.Value.State = RangeState.Confirmed;
                            nextRange.Value.State = RangeState.Confirmed;
                            PeakMatchRange rangeTemp = nextRange.Value;
                            // The middle range is renamed to work experience through the
                            // remove-rename-add sequence.
                            RemoveRange(rangeTemp);
                            rangeTemp.ParagraphName = ParagraphCommon.ResumeParagraph.WorkExperience_Paragraph;
                            AddRange(rangeTemp);
                            // Each match confirms two ranges that can never match again as
                            // unconfirmed, so the number of restarts is bounded by the number of
                            // ranges.
                            isLoop = true;
                            // Leaves the scan as soon as the list has changed; the do-while then
                            // starts over from the head.
                            break;
                        }
                    }
                    curRange = curRange.Next;
                }
            } while (isLoop);
        }

        /// <summary>
        /// 判断是否为日期-日期-会社名
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private bool IsMatchWorkExperienceCommonPattern(PeakMatchRange range)
        {
            // Expected sequence of phrase kinds: two dates, then a company.
            var reArray = new List<string>() { "Date", "Date", "Company" };

            // Passed to MatchPattern as keepList; its effect is decided there.
            var keepList = new HashSet<string>() { "KeyDate", "JobTitle" };


            // Takes the phrases whose positions in phraseList run from MinIndex to MaxIndex, both
            // inclusive, and passes MinIndex too. Example: MinIndex 5 and MaxIndex 9 give the five
            // phrases at positions 5 to 9.
            var ret = PatternReconizer.MatchPattern(new List<Daldezo.ResumeParse.Common.ParseModel.Phrase>(this.phraseList.Where((p, index) => (index >= range.MinIndex && index <= range.MaxIndex))), reArray, keepList, range.MinIndex);

            return ret;
        }
        #endregion

    }
}
