/*
 * Adds unstructured work experiences to the resume from the tree's paragraphs that have a
 * WorkExperience group with no recognized pattern, and does so only when exactly one paragraph
 * qualifies. Each non-paragraph range in those groups becomes a new work experience. Its fields
 * are filled in a fixed order: dates, key-value pairs, best-match resolution with a word limit
 * from app settings, then a company fallback. The steps share the phrase list's Assigned flags: an
 * earlier step marks phrases so that later steps can skip them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using Daldezo.ResumeParse.PhraseMarker;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.Common.Util;


namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    partial class BackTrackingResumeBuilder
    {
        /// <summary>
        /// 根据tree，把没有被识别到的的非结构化的工作经历放进resume里，
        /// 调用的时候，一定把tree范围内的resume的工作经历信息清空了，防止重复添加。
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="text"></param>
        /// <param name="tree"></param>
        private static void DK_AssignUnPatternedWorkExperience(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
        {
            // The dictionary is created lazily, so a resume with no earlier work experiences can
            // still take new entries.
            if (resume.WorkExperiences == null)
            {
                resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            }

            // Paragraphs are picked when their WorkExperience groups include one without a pattern.
            IEnumerable<ParagraphTreeMatch> pTree = tree.paragraphTreeMatchList.Where(p =>
                p.GetNonPatternRecognizedGroup("WorkExperience").Count > 0);

            // If no paragraph has an unpatterned WorkExperience group, the resume is left
            // unchanged apart from the dictionary created above.
            if (pTree.Count() == 0)
            {
                return;
            }

            // Only the single-paragraph case is handled. When two or more paragraphs qualify, the
            // method reaches the else branch and adds nothing.
            if (pTree.Count() == 1)
            {
                IList<ParagraphRangeGroup> patternRecognizedGroup = pTree.First().GetNonPatternRecognizedGroup("WorkExperience");
                if (patternRecognizedGroup == null) return;

                if (patternRecognizedGroup.Count == 0)
                {
                    return;
                }

                IList<Phrase> phraseList = text.ToPhraseList();

                // double.Parse throws if the WordLimitPerWE setting is missing or not numeric, so
                // no entries are added in that case.
                var num = double.Parse(ConfigurationManager.AppSettings["WordLimitPerWE"]);
                foreach (ParagraphRangeGroup recognizedGroup in patternRecognizedGroup)
                {
                    foreach (
                        ParagraphRange range in
                            recognizedGroup.GetRangeList().Where(R => R.State != RangeState.Paragraph))
                    {
                        // A range is skipped only when it is one phrase tagged Date. For example,
                        // MinIndex = MaxIndex = 7 with a Date tag is skipped, while a range from 7
                        // to 9 is always used.
                        if (range.MinIndex != range.MaxIndex ||
                            !phraseList[range.MinIndex].Tags.Contains("Date"))
                        {
                            WorkExperienceViewModel workExperience = new WorkExperienceViewModel();
                            workExperience.workExpInfo = new RawWorkExperience();
                            workExperience.workExpKey = new KeyWorkExperience();
                            // Keys are Count + 1, giving 1, 2, 3 when the dictionary starts empty.
                            // If the existing keys are not consecutive, for example {1, 3}, the
                            // new key 3 collides and Add throws.
                            resume.WorkExperiences.Add(resume.WorkExperiences.Count + 1, workExperience);

                            // Attaching the view model links the range to the entry being filled.
                            range.AttachedResumeObject = workExperience;
                            // Dates must be assigned before the company fallback below. It marks
                            // the date phrases Assigned, and the fallback skips assigned
                            // phrases.
                            AssignDateRangeInSingleWorkExperience(workExperience, range, text);
                            AssignWorkExperienceByKeyValuePair(workExperience, range, text);
                            try
                            {
                                // If this call throws, the catch calls it once more with the same
                                // arguments and then rethrows, so the first failure still
                                // propagates.
                                AssignSingleWorkExperienceByBestMatchResolution(workExperience, range, text, num);
                            }
                            catch (Exception)
                            {
                                AssignSingleWorkExperienceByBestMatchResolution(workExperience, range, text, num);
                                throw;
                            }
                            // The fallback runs only when none of the steps above set a company.
                            if (string.IsNullOrEmpty(workExperience.workExpInfo.Company))
                            {
                                int i;
                                for (i = range.MinIndex; i <= range.MaxIndex; i++)
                                {
                                    // ContainCompany returns an organisation name found in the
                                    // phrase content, or null when none is found.
                                    string OrganizationName = TextPhraseMarker.ContainCompany(phraseList[i].Content);
                                    if (OrganizationName != null)
                                    {
                                        var index = phraseList[i].Content.IndexOf(OrganizationName);
                                        // When found, the company is
                                        // the phrase text up to the end of the organisation name,
                                        // e.g. "Beijing ABC Ltd branch" with "ABC Ltd" gives
                                        // "Beijing ABC Ltd".
                                        if (index >= 0)
                                        {
                                            workExperience.workExpInfo.Company =
                                                phraseList[i].Content.Substring(0,
                                                    index + OrganizationName.Length);
                                            break;
                                        }
                                    }
                                }
                                // The loop ran past MaxIndex only when no break happened, meaning
                                // no phrase contained its organisation name.
                                if (i > range.MaxIndex)
                                {
                                    // Every unassigned, non-Date phrase shorter than 25 characters
                                    // overwrites Company, so the last such phrase wins. With
                                    // phrases 10 to 12 where 11 and 12 qualify, phrase 12 is used.
                                    // If no phrase qualifies, Company stays empty.
                                    for (i = range.MinIndex; i <= range.MaxIndex; i++)
                                    {
                                        if (!phraseList[i].Assigned &&
                        !phraseList[i].Tags.Contains("Date") && phraseList[i].Content.Length<25)
                                        {
                                            workExperience.workExpInfo.Company =
                                                phraseList[i].Content;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Only the first date pair found in the range is used. Its Key phrase becomes the start
        /// date and its Value phrase the end date, and both are marked as assigned Date phrases.
        /// When Key equals Value, the same phrase fills both dates.
        /// </summary>
        private static void AssignDateRangeInSingleWorkExperience(WorkExperienceViewModel model, ParagraphRange range, Text text)
        {
            List<Phrase> phraseList = text.ToPhraseList();
            List<KeyValuePair<int, int>> dateRangeList = range.GetDateRanges(phraseList, false);

            // A range with no date pair leaves both dates unset and marks no phrase.
            if (dateRangeList.Count == 0)
            {
                return;
            }

            model.workExpInfo.StartingDate = phraseList[dateRangeList[0].Key].TrimContent;
            phraseList[dateRangeList[0].Key].Assigned = true;
            phraseList[dateRangeList[0].Key].AssignedField = "Date";

            model.workExpInfo.EndingDate = phraseList[dateRangeList[0].Value].TrimContent;
            phraseList[dateRangeList[0].Value].Assigned = true;
            phraseList[dateRangeList[0].Value].AssignedField = "Date";
        }
    }
}
