/*
 * Turns resume paragraphs already marked as education info into education entries stored on an
 * AnalyseRawResume. SetEducations handles each paragraph in turn. It drops paragraphs that match
 * any of three lookup-based phrase searches and fills a RawEducation and a KeyEducation from each
 * remaining one. It then picks the begin and end dates, the school, the degree and the major in
 * that order, and each choice is narrowed by the earlier ones through a shared EducationContext.
 * Only entries whose weighted count of filled fields reaches 2 are kept. GetEducation works on its
 * own: it scans a phrase range for adjacent pairs of field names and copies each pair into the key
 * and raw fields.
 */
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public partial class IterativeResumeBuilder
    {
        /// <summary>
        /// Replaces resume.Educations with a new dictionary on every call, so entries from an
        /// earlier call are dropped. Keys count only kept entries: if paragraphs 0 and 2 pass and
        /// paragraph 1 does not, the keys are 0 and 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetEducations(AnalyseRawResume resume, List<Paragraph> eduInfoParagraphs)
        {
            if (resume == null)
            {
                // A null resume is swapped for a new local instance so the code below can
                // dereference it without further null checks.
                resume = new AnalyseRawResume();
            }
            resume.Educations = new Dictionary<int, EduInfoViewModel>();

            if (eduInfoParagraphs != null && eduInfoParagraphs.Count > 0)
            {
                // Advanced only when an entry is added, which keeps the dictionary keys
                // consecutive from 0.
                int index = 0;
                foreach (var paragraph in eduInfoParagraphs)
                {
                    // A paragraph is skipped when nameBoundary is positive, the paragraph ends at
                    // or before it, and the last paragraph in the list ends after it. If the last
                    // paragraph also ends at or before the boundary, nothing is skipped by this
                    // test. Every paragraph needs at least one line, because Last() throws on an
                    // empty sequence.
                    if (nameBoundary > 0
                        && paragraph.Lines.Last().Index <= nameBoundary
                        && eduInfoParagraphs[eduInfoParagraphs.Count - 1].Lines.Last().Index > nameBoundary)
                    {
                        continue;
                    }
                    #region 时间、学校、学历及专业
                    // The three searches share the arguments 1 and 0.9 and take comma-split
                    // keyword lists from the lookup table. Their results only decide whether the
                    // paragraph is parsed at all.
                    var schoolNatureList = ParagraphHelper.GetTargetPhrases(paragraph, ResourceStrings.StringLookup.Lookup(3594), ResourceStrings.StringLookup.Lookup(4034).Split(','), 1, 0.9, true);
                    var majorStudyModeList = ParagraphHelper.GetTargetPhrases(paragraph, ResourceStrings.StringLookup.Lookup(4070), ResourceStrings.StringLookup.Lookup(4110).Split(','), 1, 0.9, true);
                    var majorStatusList = ParagraphHelper.GetTargetPhrases(paragraph, ResourceStrings.StringLookup.Lookup(4142), ResourceStrings.StringLookup.Lookup(4184).Split(','), 1, 0.9, true);
                    // The paragraph is parsed only when all three searches come back null or
                    // empty, so a single match drops the whole paragraph.
                    if ((schoolNatureList == null || schoolNatureList.Count <= 0)
                        && (majorStudyModeList == null || majorStudyModeList.Count <= 0)
                        && (majorStatusList == null || majorStatusList.Count <= 0))
                    {
                        var eduInfo = new EduInfoViewModel();
                        eduInfo.EduInfo = new RawEducation();
                        eduInfo.KeyEduInfo = new KeyEducation();
                        // Both calls always run because each result is stored separately. Both
                        // objects are therefore filled even when the first call succeeds, and
                        // parsing goes on if either call reports success.
                        var successTag1 = ParagraphHelper.SetPropertyValue(eduInfo.EduInfo, paragraph, null);
                        var successTag2 = ParagraphHelper.SetPropertyValue(eduInfo.KeyEduInfo, paragraph, null);
                        if (successTag1 || successTag2)
                        {
                            var educationContext = new EducationContext();
                            // School candidates are collected before the dates are handled,
                            // because with three or more dates FindSchoolPhraseNear uses them to
                            // choose among the dates.
                            educationContext.schoolPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, ResourceStrings.StringLookup.Lookup(1982), ResourceStrings.StringLookup.Lookup(4208).Split(','), 2, 0.2, true);
                            var dateList = ParagraphHelper.GetParagraphDatePhraseList(paragraph);
                            educationContext.beginDatePhrase = null;
                            Phrase endDatePhrase = null;
                            if (dateList != null && dateList.Count > 0)
                            {
                                var dateContext = new EducationDateContext();
                                // Every date phrase is paired with its parsed DateTime. Phrases
                                // that fail to parse give default(DateTime) and are removed by the
                                // next filter.
                                dateContext.educationDateList = dateList.Select(item => new DatedPhrase2<DateTime, Phrase>(DateTimeConverter.ParseDate(item.Content), item)).ToList();
                                if (dateContext.educationDateList != null && dateContext.educationDateList.Count > 0)
                                {
                                    // Drops unparsed dates and any date whose year is before 1978.
                                    // For example, a 1975 entry would be removed here.
                                    dateContext.educationDateList = dateContext.educationDateList.Where(item => item.DateTime != default(DateTime) && item.DateTime.Year >= 1978).ToList();
                                    #region 刨除与出生年月相近的日期
                                    // The birth-date filter runs only when dates remain and a
                                    // non-blank DateOfBirth is present.
                                    if (dateContext.educationDateList != null && dateContext.educationDateList.Count > 0
                                        && resume.PersonalInfomation != null
                                        && resume.PersonalInfomation.BaseInfo != null
                                        && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.DateOfBirth))
                                    {
                                        var birthDateFilter = new BirthDateFilter();
                                        // If DateOfBirth does not parse, no birth-date filtering
                                        // happens and the list stays as it is.
                                        if (DateTime.TryParse(resume.PersonalInfomation.BaseInfo.DateOfBirth, out birthDateFilter.BeginDate))
                                        {
                                            dateContext.educationDateList = dateContext.educationDateList.Where(item => birthDateFilter.IsAfterBeginDate(item)).ToList();
                                        }
                                    }
                                    #endregion
                                }
                                if (dateContext.educationDateList != null && dateContext.educationDateList.Count > 0)
                                {
                                    // Ascending order makes index 0 the earliest date. For
                                    // example, "2015.09" and "2012.09" give a begin of 2012.09 and
                                    // an end of 2015.09. A single date becomes the begin date
                                    // only.
                                    dateContext.educationDateList = dateContext.educationDateList.OrderBy(item => item.DateTime).ToList();
                                    if (dateContext.educationDateList.Count == 1)
                                    {
                                        educationContext.beginDatePhrase = dateContext.educationDateList[0].Phrase;
                                    }
                                    else if (dateContext.educationDateList.Count == 2)
                                    {
                                        educationContext.beginDatePhrase = dateContext.educationDateList[0].Phrase;
                                        endDatePhrase = dateContext.educationDateList[1].Phrase;
                                    }
                                    else
                                    {
                                        // With three or more dates, dates that
                                        // FindSchoolPhraseNear accepts are preferred, which ties
                                        // the chosen dates to a school phrase.
                                        var adjacencyFilter = new NewEducationAdjacencyFilter();
                                        adjacencyFilter.newEducationDateList = dateContext.educationDateList.Where(item => educationContext.FindSchoolPhraseNear(item)).ToList();
                                        if (adjacencyFilter.newEducationDateList != null && adjacencyFilter.newEducationDateList.Count > 0)
                                        {
                                            adjacencyFilter.newEducationDateList = adjacencyFilter.newEducationDateList.OrderBy(item => item.DateTime).ToList();
                                            // If two or more dates sit near a school, the two
                                            // earliest become the begin and end dates, and any
                                            // later ones are ignored.
                                            if (adjacencyFilter.newEducationDateList.Count >= 2)
                                            {
                                                educationContext.beginDatePhrase = adjacencyFilter.newEducationDateList[0].Phrase;
                                                endDatePhrase = adjacencyFilter.newEducationDateList[1].Phrase;
                                            }
                                            else
                                            {
                                                // Exactly one date sits near a school, so the full
                                                // date-ordered list is searched for the first item
                                                // that IsAdjacentToFirst accepts. The earlier of the
                                                // two becomes the begin date and the later becomes
                                                // the end date; for example, 2016 near the school
                                                // plus an adjacent 2012 gives 2012 to 2016. If the
                                                // two dates are equal, both fields take tagPair.
                                                var tagPair = dateContext.educationDateList.Find(item => adjacencyFilter.IsAdjacentToFirst(item));
                                                if (tagPair != null)
                                                {
                                                    educationContext.beginDatePhrase = tagPair.DateTime > adjacencyFilter.newEducationDateList[0].DateTime ? adjacencyFilter.newEducationDateList[0].Phrase : tagPair.Phrase;
                                                    endDatePhrase = tagPair.DateTime < adjacencyFilter.newEducationDateList[0].DateTime ? adjacencyFilter.newEducationDateList[0].Phrase : tagPair.Phrase;
                                                }
                                                else
                                                {
                                                    // With no adjacent partner, the single near-school
                                                    // date is used as the begin date and the end date
                                                    // stays null.
                                                    educationContext.beginDatePhrase = adjacencyFilter.newEducationDateList[0].Phrase;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No date sits near a school, so the dates are
                                            // filtered by HasEducationDate instead.
                                            adjacencyFilter.newEducationDateList = dateContext.educationDateList.Where(item => dateContext.HasEducationDate(item)).ToList();
                                            if (adjacencyFilter.newEducationDateList != null && adjacencyFilter.newEducationDateList.Count > 0)
                                            {
                                                adjacencyFilter.newEducationDateList = adjacencyFilter.newEducationDateList.OrderBy(item => item.DateTime).ToList();
                                                educationContext.beginDatePhrase = adjacencyFilter.newEducationDateList[0].Phrase;
                                                // Only the first two adjacency-filtered dates are
                                                // used as begin and end. The end date is set only
                                                // when at least two of them passed HasEducationDate.
                                                endDatePhrase = adjacencyFilter.newEducationDateList.Count >= 2 ? adjacencyFilter.newEducationDateList[1].Phrase : null;
                                            }
                                        }
                                        // Last fallback: the earliest remaining date becomes the
                                        // begin date and the end date stays null.
                                        if (educationContext.beginDatePhrase == null)
                                        {
                                            educationContext.beginDatePhrase = dateContext.educationDateList[0].Phrase;
                                        }
                                    }
                                }
                            }
                            // Missing dates are stored as empty strings rather than null, which
                            // the filled-field tally below treats as unfilled.
                            eduInfo.EduInfo.StartingDate = educationContext.beginDatePhrase == null ? "" : educationContext.beginDatePhrase.Content;
                            eduInfo.EduInfo.EndingDate = endDatePhrase == null ? "" : endDatePhrase.Content;

                            educationContext.schoolPhrase = null;
                            if (educationContext.schoolPhraseList != null && educationContext.schoolPhraseList.Count > 0)
                            {
                                // Sorting by phrase index makes index 0 the first school candidate
                                // in that order. It is the default when nothing more specific is
                                // found.
                                educationContext.schoolPhraseList = educationContext.schoolPhraseList.OrderBy(item => PhraseSelectors.GetPhraseIndexOf(item)).ToList();
                                if (educationContext.schoolPhraseList.Count == 1)
                                {
                                    educationContext.schoolPhrase = educationContext.schoolPhraseList[0];
                                }
                                else
                                {
                                    if (educationContext.beginDatePhrase != null)
                                    {
                                        // With several candidates, a school phrase for which
                                        // IsBeginDatePhrase holds is preferred. This test needs a
                                        // begin date.
                                        educationContext.schoolPhrase = educationContext.schoolPhraseList.Find(item => educationContext.IsBeginDatePhrase(item));
                                    }
                                    if (educationContext.schoolPhrase == null && educationContext.beginDatePhrase != null)
                                    {
                                        // Otherwise the candidate with the smallest Space from the
                                        // begin date is chosen. OrderBy is stable, so on a tie the
                                        // candidate with the lower phrase index wins.
                                        var spacePairList = educationContext.schoolPhraseList.Select(item => educationContext.ToDistanceFromBeginDate(item)).ToList();
                                        if (spacePairList != null && spacePairList.Count > 0)
                                        {
                                            educationContext.schoolPhrase = spacePairList.OrderBy(item => item.Space).First().Phrase;
                                        }
                                    }
                                }
                                if (educationContext.schoolPhrase == null)
                                {
                                    // Used when there is no begin date, or when neither rule above
                                    // picked a phrase.
                                    educationContext.schoolPhrase = educationContext.schoolPhraseList[0];
                                }
                            }
                            eduInfo.EduInfo.School = educationContext.schoolPhrase == null ? "" : educationContext.schoolPhrase.Content;

                            educationContext.degreePhrase = null;
                            // Degree candidates are filtered by IsNotSchoolPhrase, so the degree
                            // choice depends on the school picked above.
                            var degreeList = ParagraphHelper.GetTargetPhrases(paragraph, ResourceStrings.StringLookup.Lookup(2420), ResourceStrings.StringLookup.Lookup(4232).Split(','), 2, 0.2, true);
                            if (degreeList != null && degreeList.Count > 0)
                            {
                                degreeList = degreeList.Where(item => educationContext.IsNotSchoolPhrase(item)).ToList();
                                if (degreeList != null && degreeList.Count > 0)
                                {
                                    if (degreeList.Count == 1)
                                    {
                                        educationContext.degreePhrase = degreeList[0];
                                    }
                                    else if (educationContext.schoolPhrase != null)
                                    {
                                        // With several degree candidates and a chosen school, the
                                        // one with the smallest Space from the school is taken.
                                        // Without a school, the first candidate in the order
                                        // returned by the search is used.
                                        var spacePairList = degreeList.Select(item => educationContext.ToDistanceFromSchool(item)).ToList();
                                        if (spacePairList != null && spacePairList.Count > 0)
                                        {
                                            spacePairList = spacePairList.OrderBy(item => item.Space).ToList();
                                            educationContext.degreePhrase = spacePairList.First().Phrase;
                                        }
                                    }
                                    if (educationContext.degreePhrase == null)
                                    {
                                        educationContext.degreePhrase = degreeList[0];
                                    }
                                }
                            }
                            eduInfo.EduInfo.Degree = educationContext.degreePhrase == null ? "" : educationContext.degreePhrase.Content;

                            Phrase majorPhrase = null;
                            var majorList = ParagraphHelper.GetTargetPhrases(paragraph, ResourceStrings.StringLookup.Lookup(2406), ResourceStrings.StringLookup.Lookup(4262).Split(','), 2, 0.2, true);
                            if (majorList != null && majorList.Count > 0)
                            {
                                // Major candidates are filtered by IsNotSchoolOrDegree, so the
                                // school and degree must be resolved before this step.
                                majorList = majorList.Where(item => educationContext.IsNotSchoolOrDegree(item)).ToList();
                                if (majorList != null && majorList.Count > 0)
                                {
                                    if (majorList.Count == 1)
                                    {
                                        majorPhrase = majorList[0];
                                    }
                                    else if (educationContext.schoolPhrase != null)
                                    {
                                        // Ties on Space go to the earlier candidate in search
                                        // order, because OrderBy keeps the original order for
                                        // equal keys.
                                        var spacePairList = majorList.Select(item => educationContext.ToDistanceFromSchoolAlt(item)).ToList();
                                        if (spacePairList != null && spacePairList.Count > 0)
                                        {
                                            spacePairList = spacePairList.OrderBy(item => item.Space).ToList();
                                            majorPhrase = spacePairList.First().Phrase;
                                        }
                                    }
                                    if (majorPhrase == null)
                                    {
                                        majorPhrase = majorList[0];
                                    }
                                }
                            }
                            eduInfo.EduInfo.Major = majorPhrase == null ? "" : majorPhrase.Content;

                            // School counts 2, while degree, major and any date count 1 each, and
                            // an entry needs at least 2. A school alone, or a degree plus a major,
                            // is kept. A lone date or a lone degree is dropped.
                            var filledTag = 0;
                            filledTag += string.IsNullOrWhiteSpace(eduInfo.EduInfo.Degree) ? 0 : 1;
                            filledTag += string.IsNullOrWhiteSpace(eduInfo.EduInfo.School) ? 0 : 2;
                            filledTag += string.IsNullOrWhiteSpace(eduInfo.EduInfo.Major) ? 0 : 1;
                            filledTag += string.IsNullOrWhiteSpace(eduInfo.EduInfo.StartingDate) && string.IsNullOrWhiteSpace(eduInfo.EduInfo.EndingDate) ? 0 : 1;
                            if (filledTag >= 2)
                            {
                                resume.Educations.Add(index++, eduInfo);
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Casts range to ParagraphRange, so any other type throws. Scans indices from MinIndex up
        /// to MaxIndex minus 1 and also reads i + 1, so phraseList needs at least MaxIndex + 1
        /// items. A later match for the same field overwrites an earlier one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EduInfoViewModel GetEducation(object range, List<Phrase> phraseList)
        {
            var schoolEdu = new EduInfoViewModel();
            schoolEdu.EduInfo = new RawEducation();
            schoolEdu.KeyEduInfo = new KeyEducation();
            for (var i = ((ParagraphRange)range).MinIndex; i < ((ParagraphRange)range).MaxIndex; i++)
            {
                // A pair matches when the phrase at i has the key field name and the phrase at i +
                // 1 has the matching value field name. The key phrase goes to KeyEduInfo and the
                // value phrase goes to EduInfo.
                if (phraseList[i].FieldName == ResourceStrings.StringLookup.Lookup(4276) && phraseList[i + 1].FieldName == ResourceStrings.StringLookup.Lookup(1982))
                {
                    schoolEdu.KeyEduInfo.KeySchool = phraseList[i].Content;
                    schoolEdu.EduInfo.School = phraseList[i + 1].Content;
                }
                else if (phraseList[i].FieldName == ResourceStrings.StringLookup.Lookup(4298) && phraseList[i + 1].FieldName == ResourceStrings.StringLookup.Lookup(2406))
                {
                    schoolEdu.KeyEduInfo.KeyMajor = phraseList[i].Content;
                    schoolEdu.EduInfo.Major = phraseList[i + 1].Content;
                }
                else if (phraseList[i].FieldName == ResourceStrings.StringLookup.Lookup(4318) && phraseList[i + 1].FieldName == ResourceStrings.StringLookup.Lookup(2420))
                {
                    schoolEdu.KeyEduInfo.KeyDegree = phraseList[i].Content;
                    schoolEdu.EduInfo.Degree = phraseList[i + 1].Content;
                }
            }
            // Fields with no matching pair in the range keep their default values.
            return schoolEdu;
        }
    }
}
