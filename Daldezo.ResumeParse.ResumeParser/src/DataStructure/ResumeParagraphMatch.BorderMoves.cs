using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.ResumeParser.ParagraphCommon;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    /// <summary>
    /// The members that the other parts call and none of them holds: border moves between
    /// neighbouring ranges, scored by their match measure, and the confirm steps of GetResume.
    /// </summary>
    public partial class ResumeParagraphMatch
    {
        #region 边界移动

        /// <summary>
        /// Gain in match measure of both ranges when the phrases idx, at the left edge of right,
        /// go to left. The border is put back afterwards.
        /// </summary>
        private double EvaluateMoveLeft(PeakMatchRange left, PeakMatchRange right, List<int> idx)
        {
            return EvaluateBorder(left, right, idx.Max());
        }

        /// <summary>
        /// Gain in match measure of both ranges when the phrases idx, at the right edge of left,
        /// go to right.
        /// </summary>
        private double EvaluateMoveRight(PeakMatchRange left, PeakMatchRange right, List<int> idx)
        {
            return EvaluateBorder(left, right, idx.Min() - 1);
        }

        /// <summary>
        /// Taking every phrase of right leaves it empty (MinIndex &gt; MaxIndex); the caller
        /// removes it.
        /// </summary>
        private void MoveLeft(PeakMatchRange left, PeakMatchRange right, List<int> idx)
        {
            SetBorder(left, right, idx.Max());
        }

        private void MoveRight(PeakMatchRange left, PeakMatchRange right, List<int> idx)
        {
            SetBorder(left, right, idx.Min() - 1);
        }

        private double EvaluateBorder(PeakMatchRange left, PeakMatchRange right, int leftMaxIndex)
        {
            int oldLeftMaxIndex = left.MaxIndex;
            int oldRightMinIndex = right.MinIndex;
            CalculateRange(left);
            CalculateRange(right);
            double before = left.Integrity + right.Integrity;
            SetBorder(left, right, leftMaxIndex);
            double after = left.Integrity + right.Integrity;
            left.MaxIndex = oldLeftMaxIndex;
            right.MinIndex = oldRightMinIndex;
            CalculateRange(left);
            CalculateRange(right);
            return after - before;
        }

        private void SetBorder(PeakMatchRange left, PeakMatchRange right, int leftMaxIndex)
        {
            left.MaxIndex = leftMaxIndex;
            right.MinIndex = leftMaxIndex + 1;
            CalculateRange(left);
            CalculateRange(right);
        }

        private void CalculateRange(PeakMatchRange range)
        {
            range.CalculateMaxMapGroup(this.phraseList);
            range.CalculatePhraseFieldMap(this.phraseList);
        }

        /// <summary>
        /// 从小到大：the phrases a left neighbour may take, all but the last, so the range keeps one.
        /// </summary>
        private List<int> GetAscOrderedRobPhraseIndexListOnLeftEdge(PeakMatchRange range)
        {
            return Enumerable.Range(range.MinIndex, System.Math.Max(0, range.MaxIndex - range.MinIndex)).ToList();
        }

        /// <summary>
        /// 从大到小：the phrases a right neighbour may take, all but the first.
        /// </summary>
        private List<int> GetDescOrderedRobPhraseIndexListOnRightEdge(PeakMatchRange range)
        {
            return Enumerable.Range(range.MinIndex + 1, System.Math.Max(0, range.MaxIndex - range.MinIndex)).Reverse().ToList();
        }

        /// <summary>
        /// DoMoveOptimize without its debug files. The maps are calculated first, because the
        /// unconfirmed-phrase lists read them.
        /// </summary>
        private void OptimizeLowIntegrityAndMeasureRanges()
        {
            foreach (PeakMatchRange range in this.linkedRangeList)
            {
                CalculateRange(range);
            }
            this.OptimizeUnComfirmedPhrase(0.1);
            this.OptimizeComfirmedPhrase(0.1, true);
            this.OptimizeParagraphRangeGroup();
        }

        /// <summary>
        /// Moves single border phrases, confirmed ones too, where the measure gains more than the
        /// threshold: between different paragraphs, or between neighbours of one paragraph.
        /// </summary>
        private void OptimizeComfirmedPhrase(double integrityThreshHold, bool betweenParagraphs)
        {
            OptimizeBetweenParagraph(integrityThreshHold, betweenParagraphs ? -1 : 1);
        }

        /// <summary>
        /// Removes the ranges that the moves left empty.
        /// </summary>
        private void OptimizeParagraphRangeGroup()
        {
            foreach (PeakMatchRange range in this.linkedRangeList.Where(t => t.MinIndex > t.MaxIndex).ToList())
            {
                RemoveRange(range);
            }
        }

        #endregion

        #region 段落确认

        /// <summary>
        /// Personal information, career objective and current job first, as the work-experience
        /// search expects them confirmed; then the other large paragraphs.
        /// </summary>
        private void ParagraphConfirm1Iteration()
        {
            PersonalInfomationParagraphConfirm();
            CommonParagraphConfirm(ResumeParagraph.CareerObjective_Paragraph);
            CurrentJobParagraphConfirm();
            WorkExperienceParagraphConfirm();
            ProjectExperienceParagraphConfirm();
            EducationParagraphConfirm();
            SkillParagraphConfirm();
        }

        /// <summary>
        /// After the merge: the re-confirm steps that join fragments to confirmed neighbours.
        /// </summary>
        private void ParagraphConfirm2Iteration()
        {
            WorkExperienceReConfirm();
            ProjectExperienceReConfirm();
            EducationReConfirm();
            CareerObjectiveParagraphReConfirm();
        }

        /// <summary>
        /// After the sub-paragraph division: borders between neighbouring entries of one paragraph.
        /// </summary>
        private void ParagraphInnerProcess()
        {
            RobSimilarRange();
        }

        #endregion
    }
}
