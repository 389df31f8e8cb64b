using System.Collections.Generic;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.PhraseMarker;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    internal partial class BackTrackingResumeBuilder
    {
        /// <summary>
        /// The selectors AssignPersonalInfoByKeyValuePattern filters the paragraph trees with.
        /// </summary>
        private static class DelegateCache
        {
            internal static string GetPatternName(ParagraphTreeMatch tree) => tree.ParagraphName;

            internal static string GetResourceString(int index) => ResumeParser.GetResourceString(index);
        }

        /// <summary>
        /// The state AssignSingleEducationByBestMatchResolution shares with its selectors: the
        /// phrase list, the fields still open and the score threshold of the first pass.
        /// </summary>
        private sealed class ParseWorkspace
        {
            internal List<Phrase> phraseList;
            internal HashSet<string> fieldSet;
            internal double probabilityThreshld;

            /// <summary>The best field of a phrase is its first scored field that is still open.</summary>
            internal bool SelectInitialField(KeyValuePair<string, double> score) => fieldSet.Contains(score.Key);

            internal bool SelectRemainingField(KeyValuePair<string, double> score) => fieldSet.Contains(score.Key);

            /// <summary>In the first pass a major must reach the threshold, like every other field.</summary>
            internal bool IsMajorAnchorCandidate(KeyValuePair<int, double> candidate) => candidate.Value >= probabilityThreshld;

            /// <summary>
            /// The second pass drops the threshold and checks the content instead, as it does for
            /// school and degree: a major names neither a school nor a degree.
            /// </summary>
            internal bool IsMajorCandidate(KeyValuePair<int, double> candidate)
                => TextPhraseMarker.ContainSchool(phraseList[candidate.Key].TrimContent) == null
                   && TextPhraseMarker.ContainDegree(phraseList[candidate.Key].TrimContent) == null;
        }
    }
}
