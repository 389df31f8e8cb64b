/*
 * Fills the education entries of a parsed resume from recognised paragraph patterns.
 * AssignEducationByPattern takes the first paragraph-tree match whose second pattern element
 * contains a given resource string, gets that match's recognised range groups, and passes each
 * group to DK_AssignEducationByPattern. That method makes one EduInfoViewModel per non-paragraph
 * range and stores it under the next consecutive integer key after the existing entries. It fills
 * School, Major, Degree and dates from pattern-mapped phrases, between a key/value pass and a
 * best-match pass. For one pattern kind it then copies where the school and major sat in one range
 * onto sibling ranges that lack them, falling back to keyword scans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.PhraseMarker;
using Daldezo.ResumeParse.Common.Util;
using System.Configuration;
using System.Runtime.CompilerServices;
namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    partial class BackTrackingResumeBuilder
    {
        /// <summary>
        /// Entry point for the pattern-based education pass. The three parameters are typed object
        /// and cast to AnalyseRawResume, Text and ResumeTreeMatch. The method returns without
        /// touching the resume when there is no match list, no matching paragraph or no recognised
        /// group. Otherwise it creates the Educations dictionary if needed and processes every
        /// group in order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignEducationByPattern(object resume, object text, object tree)
        {
            IEnumerable<ParagraphTreeMatch> matches;
            IList<ParagraphRangeGroup> matchesL;
            // The match is a case-insensitive substring test: Pattern[1] is lower-cased and
            // searched ordinally for the resource string. That string must therefore be lower
            // case, or nothing will ever match.
            if (((ResumeTreeMatch)tree).paragraphTreeMatchList != null)
                matches = ((ResumeTreeMatch)tree).paragraphTreeMatchList.Where(pTree => pTree.Pattern[1].ToLower().IndexOf((string)GetResourceString(2384), StringComparison.Ordinal) > -1);
            else return;
            if (matches != null && matches.Count() > 0)
            {
                ((Text)text).ToPhraseList();
                // Only the first matching paragraph tree is used, even when several match. Its
                // groups are taken with the same resource string that selected it.
                matchesL = matches.First().GetPatternRecognizedGroup((string)GetResourceString(2384));
            }
            else return;
            if (matchesL == null || matchesL.Count == 0) return;
            // Educations is created only when absent. Existing entries are kept, and new ones are
            // numbered after them.
            if (((AnalyseRawResume)resume).Educations == null)
                ((AnalyseRawResume)resume).Educations = new Dictionary<int, EduInfoViewModel>();
            foreach (ParagraphRangeGroup group in matchesL)
            {
                // If processing a group throws, the group is processed once more and the exception
                // is then rethrown. Groups after the failing one are not processed.
                try
                {
                    DK_AssignEducationByPattern(((AnalyseRawResume)resume).Educations, group, text);
                }
                catch (Exception)
                {
                    DK_AssignEducationByPattern(((AnalyseRawResume)resume).Educations, group, text);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds education entries for one range group. The new entries are keyed
        /// educationDic.Count + 1 onward, so the keys already present are assumed to run 1..Count.
        /// The ranges of a pattern ID map to consecutive keys in range order, and later steps rely
        /// on this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DK_AssignEducationByPattern(Dictionary<int, EduInfoViewModel> educationDic, object group, object text)
        {
            // Indices in PatternMappedPhrases and in range MinIndex/MaxIndex are positions in this
            // phrase list.
            List<Phrase> textPhrases = ((Text)text).ToPhraseList();
            List<ParagraphRange> ranges = ((ParagraphRangeGroup)group).GetRangeList();
            // Reads the best-match threshold from app settings, using the key from lookup 1668.
            // double.Parse throws if the setting is missing or not numeric, which aborts the whole
            // group.
            double threshold = double.Parse(ConfigurationManager.AppSettings[ResourceStrings.StringLookup.Lookup(1668)]);
            Dictionary<string, List<ParagraphRange>> rangeGroupByID = new Dictionary<string, List<ParagraphRange>>();
            for (int i = 0; i < ranges.Count; i++)
            {
                // Ranges in the Paragraph state yield no entry. The rest are grouped by the second
                // element of their paragraph pattern, and each entry of rangeGroupByID keeps its
                // ranges in their original order.
                if (ranges[i].State == RangeState.Paragraph) continue;
                string EduID = ranges[i].ParagraphPattern[1];
                if (!rangeGroupByID.ContainsKey(EduID))
                    rangeGroupByID.Add(EduID, new List<ParagraphRange>());
                rangeGroupByID[EduID].Add(ranges[i]);
            }
            foreach (KeyValuePair<string, List<ParagraphRange>> EduGroup in rangeGroupByID)
            {
                // Remembers the key the first entry of this group will get. Example: with 2
                // existing entries and 3 ranges, tmpInt is 3, and the new keys 3, 4 and 5 map to
                // EduGroup.Value[0], [1] and [2] through i - tmpInt.
                int tmpInt = educationDic.Count + 1;
                foreach (ParagraphRange range in EduGroup.Value)
                {
                    EduInfoViewModel eduInfoVM = new EduInfoViewModel();
                    eduInfoVM.EduInfo = new RawEducation();
                    eduInfoVM.KeyEduInfo = new KeyEducation();
                    // Links the range to its view model, so the model can be reached from the
                    // range later.
                    range.AttachedResumeObject = eduInfoVM;
                    educationDic.Add(educationDic.Count + 1, eduInfoVM);
                    // The key/value pass runs before the pattern mapping. Each pattern branch
                    // below only fills an empty field, so values set here are not overwritten.
                    AssignEducationByKeyValuePair(eduInfoVM, range, text);
                    foreach (KeyValuePair<int, string> PatternAttribute in range.PatternMappedPhrases)
                    {
                        string fieldName = PatternAttribute.Value;
                        // Every field branch takes the phrase at the mapped index and marks it
                        // Assigned with the field label. The sibling-range logic further down
                        // relies on those marks to find the anchor phrase.
                        if (fieldName == ResourceStrings.StringLookup.Lookup(1982))
                        {
                            if (String.IsNullOrEmpty(eduInfoVM.EduInfo.School))
                            {
                                eduInfoVM.EduInfo.School = textPhrases[PatternAttribute.Key].Content;
                                textPhrases[PatternAttribute.Key].Assigned = true;
                                textPhrases[PatternAttribute.Key].AssignedField = PatternAttribute.Value;
                            }
                        }
                        else if (fieldName == ResourceStrings.StringLookup.Lookup(2406))
                        {
                            if (String.IsNullOrEmpty(eduInfoVM.EduInfo.Major))
                            {
                                eduInfoVM.EduInfo.Major = textPhrases[PatternAttribute.Key].Content;
                                textPhrases[PatternAttribute.Key].Assigned = true;
                                textPhrases[PatternAttribute.Key].AssignedField = PatternAttribute.Value;
                            }
                        }
                        else if (fieldName == ResourceStrings.StringLookup.Lookup(2420))
                        {
                            if (String.IsNullOrEmpty(eduInfoVM.EduInfo.Degree))
                            {
                                eduInfoVM.EduInfo.Degree = textPhrases[PatternAttribute.Key].Content;
                                textPhrases[PatternAttribute.Key].Assigned = true;
                                textPhrases[PatternAttribute.Key].AssignedField = PatternAttribute.Value;
                            }
                        }
                        else if (fieldName == ResourceStrings.StringLookup.Lookup(634))
                        {
                            // The same date label fills StartingDate first and EndingDate second.
                            // Any third date phrase in the range is ignored.
                            if (String.IsNullOrEmpty(eduInfoVM.EduInfo.StartingDate))
                            {
                                eduInfoVM.EduInfo.StartingDate = textPhrases[PatternAttribute.Key].Content;
                                textPhrases[PatternAttribute.Key].Assigned = true;
                                textPhrases[PatternAttribute.Key].AssignedField = PatternAttribute.Value;
                            }
                            else if (String.IsNullOrEmpty(eduInfoVM.EduInfo.EndingDate))
                            {
                                eduInfoVM.EduInfo.EndingDate = textPhrases[PatternAttribute.Key].Content;
                                textPhrases[PatternAttribute.Key].Assigned = true;
                                textPhrases[PatternAttribute.Key].AssignedField = PatternAttribute.Value;
                            }
                        }
                    }
                    // The best-match pass runs last, with the configured threshold. It is retried
                    // once on failure and the exception then propagates, just as the group call
                    // does in AssignEducationByPattern.
                    try
                    {
                        AssignSingleEducationByBestMatchResolution(eduInfoVM, range, text, threshold);
                    }
                    catch (Exception)
                    {
                        AssignSingleEducationByBestMatchResolution(eduInfoVM, range, text, threshold);
                        throw;
                    }
                }

                // Propagation across sibling ranges happens only when the first range's pattern
                // kind equals lookup 1782. The group's ranges are first split by whether their new
                // entry has a non-blank School.
                if (EduGroup.Value[0].ParagraphPattern[0] == ResourceStrings.StringLookup.Lookup(1782))
                {
                    Dictionary<int, ParagraphRange> noSchoolRanges = new Dictionary<int, ParagraphRange>();
                    Dictionary<int, ParagraphRange> schoolRanges = new Dictionary<int, ParagraphRange>();
                    for (int i = tmpInt; i <= educationDic.Count; i++)
                    {
                        if (!String.IsNullOrWhiteSpace(educationDic[i].EduInfo.School))
                            schoolRanges.Add(i, EduGroup.Value[i - tmpInt]);
                        else noSchoolRanges.Add(i, EduGroup.Value[i - tmpInt]);
                    }

                    // Keys tmpInt..Count hold Count - tmpInt + 1 new entries, so this needs at
                    // least one range with a school and at least one without. Example: tmpInt 3
                    // and Count 5 allow 1 or 2 school ranges.
                    if (schoolRanges.Count > 0 && schoolRanges.Count <= educationDic.Count - tmpInt)
                    {
                        // A single range that has a school acts as a template. Its first phrase
                        // marked as school gives the anchor position i.
                        KeyValuePair<int, ParagraphRange> sampleRange = schoolRanges.First();
                        int maxIndex = sampleRange.Value.MaxIndex;
                        int minIndex = sampleRange.Value.MinIndex;
                        int prelabelIndex = -1;
                        int aftLabelIndex = -1;
                        int prelabelOffset = -1;
                        int aftLabelOffset = -1;
                        for (int i = minIndex; i <= maxIndex; i++)
                        {
                            if (textPhrases[i].Assigned && textPhrases[i].AssignedField == ResourceStrings.StringLookup.Lookup(1982))
                            {
                                string prelabel = null;
                                string aftLabel = null;
                                // Offsets are measured within the template. Suppose the school
                                // phrase is at 10, the nearest earlier degree-labelled phrase is
                                // at 8 and the nearest later major-labelled phrase is at 13. Then
                                // prelabelOffset is 2 and aftLabelOffset is 3.
                                if (sampleRange.Value.PatternMappedPhrases.Where(p => p.Key > i && p.Value == ResourceStrings.StringLookup.Lookup(2406)).Count() > 0)
                                {
                                    aftLabelIndex = sampleRange.Value.PatternMappedPhrases.Where(p => p.Key > i && p.Value == ResourceStrings.StringLookup.Lookup(2406)).Min(pp => pp.Key);
                                    aftLabel = sampleRange.Value.PatternMappedPhrases[aftLabelIndex];
                                    aftLabelOffset = aftLabelIndex - i;
                                }
                                if (sampleRange.Value.PatternMappedPhrases.Where(p => p.Key < i && p.Value == ResourceStrings.StringLookup.Lookup(2420)).Count() > 0)
                                {
                                    prelabelIndex = sampleRange.Value.PatternMappedPhrases.Where(p => p.Key < i && p.Value == ResourceStrings.StringLookup.Lookup(2420)).Max(pp => pp.Key);
                                    prelabel = sampleRange.Value.PatternMappedPhrases[prelabelIndex];
                                    prelabelOffset = i - prelabelIndex;
                                }

                                // Applies the template to each new entry whose School is still
                                // blank. tmpInt1 becomes the last degree-labelled phrase in that
                                // range and tmpInt2 the first major-labelled phrase. A range
                                // lacking such a label makes Max or Min throw
                                // InvalidOperationException.
                                foreach (KeyValuePair<int, EduInfoViewModel> pair in educationDic.Where(p => p.Key >= tmpInt))
                                {
                                    if (String.IsNullOrWhiteSpace(pair.Value.EduInfo.School))
                                    {
                                        bool found = false;
                                        int tmpInt1 = noSchoolRanges[pair.Key].MinIndex;
                                        if (prelabelIndex > -1)
                                            tmpInt1 = noSchoolRanges[pair.Key].PatternMappedPhrases.Where(pp => pp.Value == prelabel).Max(pp => pp.Key);
                                        int tmpInt2 = noSchoolRanges[pair.Key].MaxIndex;
                                        if (aftLabelIndex > -1)
                                            tmpInt2 = noSchoolRanges[pair.Key].PatternMappedPhrases.Where(pp => pp.Value == aftLabel).Min(pp => pp.Key);
                                        // The degree-side offset is tried first and the major-side
                                        // offset second. Each candidate must stay within
                                        // tmpInt1..tmpInt2 and must be unassigned. Example: with
                                        // tmpInt1 at 40 and tmpInt2 at 47, phrase 42 is tried and
                                        // then phrase 44.
                                        if (!found && prelabelOffset > -1 && tmpInt1 + prelabelOffset <= tmpInt2 && !textPhrases[tmpInt1 + prelabelOffset].Assigned)
                                        {
                                            found = true;
                                            pair.Value.EduInfo.School = textPhrases[tmpInt1 + prelabelOffset].TrimContent;
                                        }
                                        if (!found && aftLabelOffset > -1 && (tmpInt2 - aftLabelOffset) >= tmpInt1 && !textPhrases[tmpInt2 - aftLabelOffset].Assigned)
                                        {
                                            found = true;
                                            pair.Value.EduInfo.School = textPhrases[tmpInt2 - aftLabelOffset].TrimContent;
                                        }
                                        // Fallback keyword scan over the whole range. The school
                                        // text must start after position 0 and before 25. School
                                        // keeps the phrase up to the end of that text, so a
                                        // 10-character match at index 5 keeps the first 15
                                        // characters.
                                        if (!found)
                                        {
                                            string containedSchool = null;
                                            for (int j = noSchoolRanges[pair.Key].MinIndex; j <= noSchoolRanges[pair.Key].MaxIndex; j++)
                                            {
                                                containedSchool = TextPhraseMarker.ContainSchool(textPhrases[j].TrimContent);
                                                if (containedSchool != null)
                                                {
                                                    int tmpInt3 = textPhrases[j].TrimContent.IndexOf(containedSchool);
                                                    if (tmpInt3 > 0 && tmpInt3 < 25)
                                                    {
                                                        pair.Value.EduInfo.School = textPhrases[j].TrimContent.Substring(0, tmpInt3 + containedSchool.Length);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Only the first school-marked phrase in the template is used as
                                // the anchor.
                                break;
                            }
                        }

                    }
                    else if (schoolRanges.Count == 0)
                    {
                        // When no range has a school, every entry gets only the keyword scan, with
                        // the same position rule. When every range has a school, neither branch
                        // runs.
                        foreach (KeyValuePair<int, EduInfoViewModel> pair in educationDic.Where(p => p.Key >= tmpInt))
                        {
                            if (String.IsNullOrWhiteSpace(pair.Value.EduInfo.School))
                            {
                                string containedSchool = null;
                                for (int j = noSchoolRanges[pair.Key].MinIndex; j <= noSchoolRanges[pair.Key].MaxIndex; j++)
                                {
                                    containedSchool = TextPhraseMarker.ContainSchool(textPhrases[j].TrimContent);
                                    if (containedSchool != null)
                                    {
                                        int tmpInt3 = textPhrases[j].TrimContent.IndexOf(containedSchool);
                                        if (tmpInt3 > 0 && tmpInt3 < 25)
                                        {
                                            pair.Value.EduInfo.School = textPhrases[j].TrimContent.Substring(0, tmpInt3 + containedSchool.Length);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Every blank Degree is filled by scanning its range's phrases until
                    // ContainDegree returns non-null. If no phrase matches, Degree keeps the last
                    // call's result.
                    for (int i = tmpInt; i <= educationDic.Count; i++)
                    {
                        if (String.IsNullOrWhiteSpace(educationDic[i].EduInfo.Degree))
                        {
                            for (int j = EduGroup.Value[i - tmpInt].MinIndex; j <= EduGroup.Value[i - tmpInt].MaxIndex; j++)
                            {
                                educationDic[i].EduInfo.Degree = TextPhraseMarker.ContainDegree(textPhrases[j].TrimContent);
                                if (educationDic[i].EduInfo.Degree != null) break;
                            }
                        }
                    }
                    // The two dictionaries are reused for the Major pass. Here schoolRanges holds
                    // the ranges whose entry has a Major.
                    noSchoolRanges.Clear();
                    schoolRanges.Clear();
                    for (int i = tmpInt; i <= educationDic.Count; i++)
                    {
                        if (!String.IsNullOrWhiteSpace(educationDic[i].EduInfo.Major))
                            schoolRanges.Add(i, EduGroup.Value[i - tmpInt]);
                        else noSchoolRanges.Add(i, EduGroup.Value[i - tmpInt]);
                    }
                    // Same template scheme as for School. The anchor is the first major-marked
                    // phrase, the earlier reference is a degree label and the later one a date
                    // label. The same per-range Max/Min and bounds checks apply.
                    if (schoolRanges.Count > 0 && schoolRanges.Count <= educationDic.Count - tmpInt)
                    {
                        KeyValuePair<int, ParagraphRange> sampleRange = schoolRanges.First();
                        int maxIndex = sampleRange.Value.MaxIndex;
                        int minIndex = sampleRange.Value.MinIndex;
                        int prelabelIndex = -1;
                        int aftLabelIndex = -1;
                        int prelabelOffset = -1;
                        int aftLabelOffset = -1;
                        for (int i = minIndex; i <= maxIndex; i++)
                        {
                            if (textPhrases[i].Assigned && textPhrases[i].AssignedField == ResourceStrings.StringLookup.Lookup(2406))
                            {
                                string prelabel = null;
                                string aftLabel = null;
                                if (sampleRange.Value.PatternMappedPhrases.Where(p => p.Key > i && p.Value == ResourceStrings.StringLookup.Lookup(634)).Count() > 0)
                                {
                                    aftLabelIndex = sampleRange.Value.PatternMappedPhrases.Where(p => p.Key > i && p.Value == ResourceStrings.StringLookup.Lookup(634)).Min(pp => pp.Key);
                                    aftLabel = sampleRange.Value.PatternMappedPhrases[aftLabelIndex];
                                    aftLabelOffset = aftLabelIndex - i;
                                }
                                if (sampleRange.Value.PatternMappedPhrases.Where(p => p.Key < i && p.Value == ResourceStrings.StringLookup.Lookup(2420)).Count() > 0)
                                {
                                    prelabelIndex = sampleRange.Value.PatternMappedPhrases.Where(p => p.Key < i && p.Value == ResourceStrings.StringLookup.Lookup(2420)).Max(pp => pp.Key);
                                    prelabel = sampleRange.Value.PatternMappedPhrases[prelabelIndex];
                                    prelabelOffset = i - prelabelIndex;
                                }

                                foreach (KeyValuePair<int, EduInfoViewModel> pair in educationDic.Where(p => p.Key >= tmpInt))
                                {
                                    if (String.IsNullOrWhiteSpace(pair.Value.EduInfo.Major))
                                    {
                                        bool found = false;
                                        int tmpInt1 = noSchoolRanges[pair.Key].MinIndex;
                                        if (prelabelIndex > -1)
                                            tmpInt1 = noSchoolRanges[pair.Key].PatternMappedPhrases.Where(pp => pp.Value == prelabel).Max(pp => pp.Key);
                                        int tmpInt2 = noSchoolRanges[pair.Key].MaxIndex;
                                        if (aftLabelIndex > -1)
                                            tmpInt2 = noSchoolRanges[pair.Key].PatternMappedPhrases.Where(pp => pp.Value == aftLabel).Min(pp => pp.Key);
                                        if (!found && prelabelOffset > -1 && tmpInt1 + prelabelOffset <= tmpInt2 && !textPhrases[tmpInt1 + prelabelOffset].Assigned)
                                        {
                                            found = true;
                                            pair.Value.EduInfo.Major = textPhrases[tmpInt1 + prelabelOffset].TrimContent;
                                        }
                                        if (!found && aftLabelOffset > -1 && (tmpInt2 - aftLabelOffset) >= tmpInt1 && !textPhrases[tmpInt2 - aftLabelOffset].Assigned)
                                        {
                                            found = true;
                                            pair.Value.EduInfo.Major = textPhrases[tmpInt2 - aftLabelOffset].TrimContent;
                                        }
                                        // If neither offset hits, Major takes the first unassigned
                                        // phrase between tmpInt1 and tmpInt2 that is shorter than
                                        // 25 characters. This loop advances tmpInt1 itself.
                                        for (; tmpInt1 <= tmpInt2 && !found; tmpInt1++)
                                        {
                                            if (!textPhrases[tmpInt1].Assigned && textPhrases[tmpInt1].TrimContent.Length < 25)
                                            {
                                                pair.Value.EduInfo.Major = textPhrases[tmpInt1].TrimContent;
                                                found = true;
                                            }
                                        }
                                    }
                                }
                                // As for School, only the first major-marked phrase in the
                                // template is used.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
