/*
 * Builds education entries for a parsed resume from the education paragraph's ranges that have no
 * recognised pattern. For each such range, the main method creates an education model, adds it to
 * the resume's Educations dictionary and links it to the range. It then fills the model in a fixed
 * order: date range, key-value pairs, best-match resolution using a threshold from app settings,
 * and finally phrase scans for a degree and a school when those are still blank. Every step reads
 * the phrase list produced by the text's ToPhraseList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;

using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;

using Daldezo.ResumeParse.NewResumeParser.DataStructure;


namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    internal partial class BackTrackingResumeBuilder
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignEducationDateRange(object model, object range, object text)
        {
            List<Phrase> phrases = (text as Text).ToPhraseList();
            // Only the first date range found is used. For example, if dateRanges[0] is (4, 6),
            // phrase 4 becomes the raw start date and phrase 6 the raw end date.
            List<KeyValuePair<int, int>> dateRanges = (range as ParagraphRange).GetDateRanges(phrases, false);
            // With no date range, the model's dates and the phrases' assigned flags stay
            // untouched.
            if (dateRanges.Count == 0)
            {
                return;
            }
            SetRawEduStartingDate(GetEduInfo(model), GetPhraseContent(phrases[dateRanges[0].Key]));
            SetAssigned(phrases[dateRanges[0].Key], true);
            // Both boundary phrases are flagged as assigned and labelled with the same field name.
            SetAssignedField(phrases[dateRanges[0].Key], GetResourceString(634));
            SetRawEduEndingDate(GetEduInfo(model), GetPhraseContent(phrases[dateRanges[0].Value]));
            SetAssigned(phrases[dateRanges[0].Value], true);
            SetAssignedField(phrases[dateRanges[0].Value], GetResourceString(634));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DK_AssignUnPatternedEducation(object resume, object text, object tree)
        {
            // Educations is created lazily so the Add below always has a dictionary, even when the
            // method returns early.
            if ((resume as AnalyseRawResume).Educations == null)
            {
                (resume as AnalyseRawResume).Educations = new Dictionary<int, EduInfoViewModel>();
            }
            IEnumerable<ParagraphTreeMatch> educationTrees = from pTree in (tree as ResumeTreeMatch).paragraphTreeMatchList where string.Equals(pTree.ParagraphName, ParseConstants.LOCATIONTYPE_EDUCATION, StringComparison.Ordinal) select pTree;
            // Nothing is assigned unless exactly one paragraph is named as education.
            if (educationTrees.Count() != 1)
            {
                return;
            }
            IList<ParagraphRangeGroup> groups = educationTrees.First().GetNonPatternRecognizedGroup(ParseConstants.LOCATIONTYPE_EDUCATION);
            IEnumerable<ParagraphRangeGroup> validGroups = groups.Where(group => group.IsValid());
            // Valid groups are preferred, but when none is valid every recognised group is still
            // processed.
            if (validGroups.Count() > 0)
            {
                groups = validGroups.ToList();
            }
            if (groups == null || groups.Count <= 0)
            {
                return;
            }
            IList<Phrase> phrases = (text as Text).ToPhraseList();
            // The threshold is read and parsed on every call; a missing or non-numeric setting
            // makes double.Parse throw before any range is processed.
            double threshold = double.Parse(ConfigurationManager.AppSettings["Education_String_Match_Threshold"]);
            foreach (ParagraphRangeGroup eachGroup in groups)
            {
                // Ranges whose state is Paragraph get no education entry.
                foreach (ParagraphRange eachRange in eachGroup.GetRangeList().Where(r => r.State != RangeState.Paragraph))
                {
                    EduInfoViewModel educationModel = new EduInfoViewModel();
                    SetEduInfo(educationModel, new RawEducation());
                    SetKeyEduInfo(educationModel, new KeyEducation());
                    (resume as AnalyseRawResume).Educations.Add((resume as AnalyseRawResume).Educations.Count + 1, educationModel);
                    // Linking the range to its model lets later steps find the entry from the
                    // range.
                    eachRange.AttachedResumeObject = educationModel;
                    AssignEducationDateRange(educationModel, eachRange, text);
                    AssignEducationByKeyValuePair(educationModel, eachRange, text);
                    try
                    {
                        AssignSingleEducationByBestMatchResolution(educationModel, eachRange, text, threshold);
                        if (IsBlankText(GetRawDegree(GetEduInfo(educationModel))))
                        {
                            // Degree fallback scans the range's phrases from the lowest to the
                            // highest index and stops at the first phrase that yields a non-null
                            // degree.
                            for (int index = GetMinIndex(eachRange); index <= GetMaxIndex(eachRange); index++)
                            {
                                SetEducationDegree(GetEduInfo(educationModel), CheckContainsDegree(GetTrimContent(phrases[index])));
                                if (GetRawDegree(GetEduInfo(educationModel)) != null)
                                {
                                    break;
                                }
                            }
                        }
                        if (IsBlankText(GetEducationSchool(GetEduInfo(educationModel))))
                        {
                            for (int index = GetMinIndex(eachRange); index <= GetMaxIndex(eachRange); index++)
                            {
                                string schoolKeyword = ContainsSchoolPhrase(GetTrimContent(phrases[index])) as string;
                                if (schoolKeyword == null)
                                {
                                    continue;
                                }
                                // The school is taken from the start of the phrase through the end
                                // of the keyword. For example, a keyword of length 3 at index 10
                                // gives the first 13 characters.
                                int keywordIndex = FindTextIndex(GetTrimContent(phrases[index]), schoolKeyword);
                                // A keyword index of zero or below is skipped, so no school is
                                // extracted from that phrase.
                                if (keywordIndex <= 0)
                                {
                                    continue;
                                }
                                SetEducationSchool(GetEduInfo(educationModel), ExtractSubstring(GetTrimContent(phrases[index]), 0, keywordIndex + schoolKeyword.Length));
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // On any exception, best-match resolution runs once more for this range
                        // and the exception is then rethrown, which ends the loop.
                        AssignSingleEducationByBestMatchResolution(educationModel, eachRange, text, threshold);
                        throw;
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignEducationByKeyValuePair(object model, object range, object text)
        {
            if (model == null)
            {
                return;
            }
            // The key-value pair map is built from the range and the phrase list, then handed with
            // the model and text to the shared helper that sets the values.
            Dictionary<int, int> keyValuePairs = (range as ParagraphRange).GetKeyValuePairs((text as Text).ToPhraseList());
            BackTrackingResumeBuildHelper.SetValueByKeyValuePair(model , text , keyValuePairs);
        }
    }
}
