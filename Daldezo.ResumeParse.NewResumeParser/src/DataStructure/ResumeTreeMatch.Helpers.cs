using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParagraphCommon;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    internal partial class ResumeTreeMatch
    {
        private static int GetMinIndex(ParagraphRange range) => range.MinIndex;

        private static int GetMaxIndex(ParagraphRange range) => range.MaxIndex;

        private static void SetMinIndex(ParagraphRange range, int index) => range.MinIndex = index;

        private static void SetMaxIndex(ParagraphRange range, int index) => range.MaxIndex = index;

        private static string GetParagraphName(ParagraphRange range) => range.ParagraphName;

        private static bool GetDoRelateToParagraphKey(ParagraphRange range) => range.DoRelateToParagraphKey;

        /// <summary>
        /// Gives a range the section name of the paragraph it is joined to.
        /// </summary>
        private static void TieParagraph(ParagraphRange range, string paragraphName) => range.ParagraphName = paragraphName;

        /// <summary>
        /// Splits each work-experience range at the detail heading its text carries; the split-off
        /// part keeps the section name, in Paragraph state.
        /// </summary>
        private void AdjustCjolWorkDetail()
        {
            foreach (ParagraphRange range in linkedRangeList.ToList())
            {
                ParagraphRange detailRange = range.DivideCjolWorkExperienceDetail(phraseList);
                if (detailRange != null && detailRange != range)
                {
                    AddRange(detailRange);
                }
            }
        }

        private void AdjustCareerObjective()
        {
            AdjustByTimePair(ResumeParagraphNames.CareerObjective_Paragraph);
        }

        private void AdjustEducation()
        {
            AdjustByTimePair(ResumeParagraphNames.Education_Paragraph);
        }

        /// <summary>
        /// Splits the work-experience and education sections into one range per entry (the
        /// resume parser calls its counterpart SubParagraphDivide). Each work range is split by
        /// the fields of its section; a copy is passed because the split reorders the list.
        /// </summary>
        private void SubParagraphDevide()
        {
            foreach (ParagraphRange range in linkedRangeList.Where(r => r.ParagraphName == ResumeParagraphNames.WorkExperience_Paragraph).ToList())
            {
                if (range.FieldList != null)
                {
                    DK_DivideParagraphMainRange_Work(range, range.FieldList.ToList());
                }
            }
            DivideEducation();
        }

        /// <summary>
        /// The selectors the work split (DK_DivideParagraphMainRange_Work) sorts, counts and
        /// orders with. Counts are KeyValuePair(entry count, votes); divisions map a phrase index
        /// to its field.
        /// </summary>
        private sealed class DelegateCache
        {
            internal static readonly DelegateCache Instance = new DelegateCache();

            /// <summary>Main-dimension fields: key labels and the date label.</summary>
            internal bool ContainsPhrase(string field) => field.Contains(ParagraphPhraseFieldKey.FiledKeyBasic) || field == GlobalConst.教育经历;

            internal bool LacksPhrase(string field) => !ContainsPhrase(field);

            internal int GetHitValue(KeyValuePair<int, int> count) => count.Value;

            internal int GetWeightValue(KeyValuePair<int, int> count) => count.Value;

            internal int GetScoreValue(KeyValuePair<int, int> count) => count.Value;

            /// <summary>A field that is found more than once.</summary>
            internal bool HasRepeatedCount(KeyValuePair<string, int> fieldCount) => fieldCount.Value > 1;

            internal int CompareIdOrder(KeyValuePair<int, string> left, KeyValuePair<int, string> right) => left.Key.CompareTo(right.Key);

            internal int GetKeyIndex(KeyValuePair<int, string> marker) => marker.Key;

            internal string GetTextValue(KeyValuePair<int, string> marker) => marker.Value;

            internal int GetIdentifier(KeyValuePair<int, string> marker) => marker.Key;

            internal string GetLabelText(KeyValuePair<int, string> marker) => marker.Value;
        }

        /// <summary>
        /// The vote state of the work split: the chosen entry count (mode), each field's hit
        /// count (modeDic; the date label counts two hits per entry) and the winning vote
        /// (tmpInt).
        /// </summary>
        private sealed class ModeCountFilter
        {
            internal int mode;
            internal Dictionary<string, int> modeDic;
            internal int tmpInt;

            internal bool HasModeValue(KeyValuePair<int, int> count) => count.Value == tmpInt;

            internal bool HasModeValueAlt(KeyValuePair<int, int> count) => count.Value == tmpInt;

            internal bool HasModeMatch(KeyValuePair<int, int> count) => count.Value == tmpInt;

            internal bool HasModeCount(string field) => modeDic[field] > 0;

            /// <summary>A field found once or twice in every entry.</summary>
            internal bool IsModeOrDoubleMode(string field) => modeDic[field] == mode || modeDic[field] == mode * 2;
        }
    }
}
