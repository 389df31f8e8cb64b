/*
 * Turns paragraphs already marked as work history into numbered WorkExperienceViewModel entries on
 * an AnalyseRawResume, through two separate entry points. SetWorkExperiences does everything
 * inline: it cuts each paragraph after its end-date line, fills the raw and key models through
 * ParagraphHelper, derives start and end dates, gathers description phrases that follow the first
 * date, and keeps an entry only when enough fields are filled. SetWorkExperiencesNew leaves
 * per-paragraph extraction to GetWorkExperience, then runs a post-processing pass. That pass can
 * fill missing company names using phrase offsets learned from the entries where a company was
 * found. Both replace resume.WorkExperiences with a new dictionary keyed 0, 1, 2 and so on, in
 * output order.
 */
using Daldezo.ResumeParse.Common.Condition;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public partial class IterativeResumeBuilder
    {
        /// <summary>
        /// Paragraphs are changed in place, because their Lines lists are cut, so callers see the
        /// trimmed paragraphs afterwards. A paragraph is skipped when a title or company target
        /// phrase is found, when RemoveOtherFieldLeniency leaves no lines, or when the nameBoundary
        /// check applies; otherwise it is scored and then kept or dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetWorkExperiences(AnalyseRawResume resume, List<Paragraph> workExperienceParagraphs)
        {
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            // Replaced even when no paragraphs are given, so an empty or null input clears any
            // earlier work experiences.
            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            if ((workExperienceParagraphs != null) && (workExperienceParagraphs.Count > 0))
            {
                foreach (var paragraph in workExperienceParagraphs)
                {
                    // First line in list order holding any phrase tagged Schedule.EndingDate,
                    // compared case-insensitively.
                    var line = paragraph.Lines.Find(p => p.Phreses.Exists(o => string.Equals(o.FieldName, "Schedule.EndingDate", StringComparison.OrdinalIgnoreCase)));
                    if (line != null)
                    {
                        // Drops every line whose Index is past that line's Index: with the end
                        // date on Index 5, lines with Index 6 and later are removed. Paragraphs
                        // without an end-date line stay whole.
                        paragraph.Lines = paragraph.Lines.Where(l => l.Index <= line.Index).ToList();
                    }
                }

                // Field names of both work models; the description scan below uses this list to
                // reject phrases already tagged as a structured work field.
                var fieldNameList = ParagraphHelper.GetParagraphFieldNameList(typeof(RawWorkExperience), "RawWorkExperienceDetails");
                fieldNameList.AddRange(ParagraphHelper.GetParagraphFieldNameList(typeof(KeyWorkExperience), "KeyWorkExperienceDetails"));
                // The birth-date field name is taken out of the list, so the description scan
                // below leaves out work-field phrases but not birth-date phrases.
                fieldNameList = fieldNameList.Where(item => !item.Equals("BaseInfo.DateOfBirth", StringComparison.OrdinalIgnoreCase)).ToList();

                int i = 0;
                foreach (var paragraph in workExperienceParagraphs)
                {
                    // Both lookups use the same excluded-word list and thresholds; a non-empty
                    // result for either one skips this paragraph completely.
                    var titlePhrase = ParagraphHelper.GetTargetPhrases(paragraph, "EmploymentHistory.JobTitle", "姓名,证件号码,性别".Split(','), 1, 0.9, true);
                    var companyPhrase = ParagraphHelper.GetTargetPhrases(paragraph, "EmploymentHistory.Company", "姓名,证件号码,性别".Split(','), 1, 0.9, true);
                    if ((titlePhrase != null) && (titlePhrase.Count > 0))
                    {
                        continue;
                    }
                    if ((companyPhrase != null) && (companyPhrase.Count > 0))
                    {
                        continue;
                    }
                    // Extraction and the date lookup run on this reduced p, but the description
                    // scan further down walks paragraph itself, not p.
                    var p = ParagraphHelper.RemoveOtherFieldLeniency(paragraph);
                    if (p.Lines == null || p.Lines.Count == 0)
                    {
                        continue;
                    }

                    //坐标过滤
                    if (nameBoundary > 0)
                    {
                        // Compares the Index of this paragraph's last line and of the final
                        // paragraph's last line with nameBoundary. With boundary 40, indexes 35
                        // and 90 skip the paragraph, while 45 and 90 keep it.
                        var paraBegined = paragraph.Lines.Last().Index;
                        var pareEnded = workExperienceParagraphs[workExperienceParagraphs.Count - 1].Lines.Last().Index;
                        if ((paraBegined <= nameBoundary) && (pareEnded > nameBoundary))
                        {
                            continue;
                        }
                    }

                    var workExperienceViewModel = new WorkExperienceViewModel();
                    workExperienceViewModel.workExpInfo = new RawWorkExperience();
                    workExperienceViewModel.workExpKey = new KeyWorkExperience();

                    // set1 fills only the five listed RawWorkExperience properties, while set2
                    // passes null for the list. The entry goes on only if at least one call
                    // returns true.
                    bool set1 = ParagraphHelper.SetPropertyValue(workExperienceViewModel.workExpInfo, p, "Company,JobTitle,Schedule,Content,IndustryType".Split(',').ToList());
                    bool set2 = ParagraphHelper.SetPropertyValue(workExperienceViewModel.workExpKey, p, null);
                    // 这里对基础信息进行了一下过滤
                    if (set1 || set2)
                    {
                        List<Phrase> paragraphDates = ParagraphHelper.GetParagraphDatePhraseList(p);
                        var dates = new List<DateTime>();
                        if ((paragraphDates != null) && (paragraphDates.Count > 0))
                        {
                            // DateTime.Parse throws FormatException on a date phrase it cannot
                            // read. The dates keep the order of the phrase list, not date order.
                            dates = paragraphDates.Select(item => DateTime.Parse(item.Content)).ToList();
                            //过滤掉出生日期附近
                            if ((resume.PersonalInfomation != null)
                                 && (resume.PersonalInfomation.BaseInfo != null)
                                 && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.DateOfBirth))
                            {
                                DateTime dt;
                                if (DateTime.TryParse(resume.PersonalInfomation.BaseInfo.DateOfBirth, out dt))
                                {
                                    // Keeps only dates more than 14 years, counted as 365-day
                                    // years, after the birth date. 5,000 days after gives 13.7 and
                                    // is dropped, and 5,500 days gives about 15.1 and is kept.
                                    // Dates before the birth date give negative values and are
                                    // dropped too.
                                    dates = dates.Where(item => (item.Subtract(dt).TotalDays / 365 > 14)).ToList();
                                }
                            }
                        }
                        if ((dates != null) && (dates.Count > 0))
                        {
                            // Start is the first remaining date. End is the last one, or the fixed
                            // 至今 text when only one date is left. With no dates, both fields keep
                            // whatever SetPropertyValue put there.
                            workExperienceViewModel.workExpInfo.StartingDate = dates[0].ToShortDateString();
                            workExperienceViewModel.workExpInfo.EndingDate = dates.Count > 1 ? dates[dates.Count - 1].ToShortDateString() : "至今";
                        }
                        // 取一下工作描述

                        var find = false; // 已出现字段
                        var contentPhrases = new List<Phrase>();
                        // Collects description phrases from the lines after the first begin-date
                        // or end-date phrase. The break only ends the loop over the current line,
                        // so the other phrases on the date line are never checked and collection
                        // starts on the next line.
                        foreach (var line in paragraph.Lines)
                        {
                            foreach (var phrase in line.Phreses)
                            {
                                if (!find)
                                {
                                    if (phrase.FieldName.Equals("Schedule.BeginningDate", StringComparison.OrdinalIgnoreCase) ||
                                        phrase.FieldName.Equals("Schedule.EndingDate", StringComparison.OrdinalIgnoreCase))
                                    {
                                        find = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    // A phrase counts when its field name is not a work-model
                                    // field and one of the first three keys of its probability
                                    // dictionary is in descriptionFieldKeyList.
                                    if (!fieldNameList.Contains(phrase.FieldName))
                                    {
                                        var tmpKeys = phrase.FieldProbabilityDic.Keys.Take(3).ToList();
                                        if (tmpKeys.Exists(key => descriptionFieldKeyList.Contains(key)))
                                        {
                                            contentPhrases.Add(phrase);
                                        }
                                    }
                                }
                            }
                        }
                        if ((contentPhrases != null) && (contentPhrases.Count > 0))
                        {
                            // Phrase contents are joined in reading order, one per line, and
                            // overwrite any JobDescription set earlier.
                            workExperienceViewModel.workExpInfo.JobDescription = string.Join(Environment.NewLine, contentPhrases.Select(item => item.Content));
                        }

                        // Weighted completeness score: any date 1, company 2, job title 1,
                        // description 1, and more than 2 is needed. Company plus a date scores 3
                        // and is kept. Company alone scores 2 and is dropped. Title, date and
                        // description score 3 and are kept.
                        if (((string.IsNullOrWhiteSpace(workExperienceViewModel.workExpInfo.EndingDate) && string.IsNullOrWhiteSpace(workExperienceViewModel.workExpInfo.StartingDate) ? 0 : 1)
                            + (string.IsNullOrWhiteSpace(workExperienceViewModel.workExpInfo.Company) ? 0 : 2)
                            + (string.IsNullOrWhiteSpace(workExperienceViewModel.workExpInfo.JobTitle) ? 0 : 1)
                            + (string.IsNullOrWhiteSpace(workExperienceViewModel.workExpInfo.JobDescription) ? 0 : 1))
                            > 2)
                        {
                            // i only goes up when an entry is accepted, so the keys stay
                            // contiguous from 0.
                            resume.WorkExperiences.Add(i++, workExperienceViewModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-paragraph extraction is left to GetWorkExperience, with none of the trimming,
        /// scoring or birth-date filtering of SetWorkExperiences. Every paragraph that passes the
        /// title/company check yields an entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetWorkExperiencesNew(AnalyseRawResume resume, List<Paragraph> workExperienceParagraphs)
        {
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }

            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            if (workExperienceParagraphs == null || workExperienceParagraphs.Count <= 0)
            {
                return;
            }

            // Keyed by paragraph instance so post-processing can go back to each entry's phrases.
            // Dictionary.Add throws ArgumentException if the same paragraph object appears twice.
            var paragraphResultDic = new Dictionary<Paragraph, WorkExperienceViewModel>();
            foreach (var paragraph in workExperienceParagraphs)
            {
                var titlePhrase = ParagraphHelper.GetTargetPhrases(paragraph, "EmploymentHistory.JobTitle", "姓名,证件号码,性别".Split(','), 1, 0.9, true);
                var companyPhrase = ParagraphHelper.GetTargetPhrases(paragraph, "EmploymentHistory.Company", "姓名,证件号码,性别".Split(','), 1, 0.9, true);
                if ((titlePhrase != null) && (titlePhrase.Count > 0) || (companyPhrase != null) && (companyPhrase.Count > 0))
                {
                    continue;
                }

                var workExperienceViewModel = GetWorkExperience(paragraph);

                paragraphResultDic.Add(paragraph, workExperienceViewModel);
            }

            if (paragraphResultDic.Count <= 0)
            {
                return;
            }

            // Runs only after all paragraphs are collected, because company repair needs offsets
            // learned from the other entries.
            PostProcessWorkExperience(paragraphResultDic); // 简历数据后处理

            // Entries are copied in the dictionary's enumeration order, with keys from 0 upward.
            int i = 0;
            foreach (var pair in paragraphResultDic)
            {
                var workExperienceViewModel = pair.Value;
                resume.WorkExperiences.Add(i++, workExperienceViewModel);
            }
        }

        /// <summary>
        /// Runs company repair only when some entry lacks Company, then job-title repair when some
        /// entry lacks JobTitle. The one flag is reused for the second check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PostProcessWorkExperience(
            Dictionary<Paragraph, WorkExperienceViewModel> paragraphResultDic)
        {
            bool emptyCompany = false;
            foreach (var pair in paragraphResultDic)
            {
                if (string.IsNullOrEmpty(pair.Value.workExpInfo.Company))
                {
                    emptyCompany = true;
                }
            }

            if (emptyCompany)
            {
                PostProcessCompany(paragraphResultDic);
            }

            emptyCompany = false;
            foreach (var pair in paragraphResultDic)
            {
                if (string.IsNullOrEmpty(pair.Value.workExpInfo.JobTitle))
                {
                    emptyCompany = true;
                }
            }

            if (emptyCompany)
            {
                PostProcessJobTitle(paragraphResultDic);
            }
        }

        /// <summary>
        /// Fills empty Company values from the phrase found at a learned distance after an entry's
        /// first date phrase. The distances come from entries that already have both Company and
        /// EndingDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PostProcessCompany(Dictionary<Paragraph, WorkExperienceViewModel> paragraphResultDic)
        {
            // With a single entry there is no other entry to learn an offset from.
            if (paragraphResultDic.Count <= 1)
            {
                return;
            }

            //统计解析到的公司名和时间的间隔
            List<int> indexDetalList = new List<int>();
            foreach (var pair in paragraphResultDic)
            {
                if (!string.IsNullOrEmpty(pair.Value.workExpInfo.Company)
                    && !string.IsNullOrEmpty(pair.Value.workExpInfo.EndingDate))
                {
                    // These field names are compared case-sensitively, unlike the case-insensitive
                    // checks in SetWorkExperiences.
                    IEnumerable<Phrase> companyPhrases =
                        pair.Key.Lines.SelectMany(l => l.Phreses)
                        .Where(p => p.FieldName.Equals("EmploymentHistory.Company")
                            || p.FieldName.Equals("DetailedExperience.Company"));
                    IEnumerable<Phrase> datePhrases =
                        pair.Key.Lines.SelectMany(l => l.Phreses)
                        .Where(p => p.FieldName.Equals("Schedule.EndingDate")
                            || p.FieldName.Equals("Schedule.BeginningDate"));

                    if (companyPhrases.Count() > 0 && datePhrases.Count() > 0)
                    {
                        Phrase cp = companyPhrases.First();
                        Phrase tp = datePhrases.First();
                        // Distance in Index units from the first date phrase to the first company
                        // phrase. Only positive values, where the company comes after the date,
                        // are kept: a date at 12 and a company at 14 records 2.
                        int indexDetal = cp.Index - tp.Index;
                        if (indexDetal > 0)
                        {
                            indexDetalList.Add(indexDetal);
                        }
                    }
                }
            }
            // Without any learned offset, no empty company can be filled.
            if (indexDetalList.Count <= 0)
            {
                return;
            }

            foreach (var pair in paragraphResultDic)
            {
                if (string.IsNullOrEmpty(pair.Value.workExpInfo.Company))
                {
                    // Flattened phrase list of the paragraph; the learned offsets are added to
                    // positions in this list.
                    List<Phrase> phrases = new List<Phrase>(pair.Key.Lines.SelectMany(l => l.Phreses));
                    IEnumerable<Phrase> datePhrases = phrases.Where(p => p.FieldName.Equals("Schedule.EndingDate")
                         || p.FieldName.Equals("Schedule.BeginningDate"));
                    if (datePhrases.Count() > 0)
                    {
                        Phrase dp = datePhrases.First();
                        List<Phrase> companyPhrases = new List<Phrase>();
                        int idx = 0;
                        // Finds the position of the first date phrase; it is always found because
                        // dp was taken from this same list.
                        for (; idx < phrases.Count; idx++)
                        {
                            if (phrases[idx] == dp)
                            {
                                break;
                            }
                        }
                        //有个技巧：我们不在乎这个公司名有多长，只要这个公司名的开头部分靠近时间就行
                        foreach (var indexDetal in indexDetalList.Distinct())
                        {
                            // Each distinct offset gives at most one candidate. With the date at
                            // position 4, offsets 2 and 3, and eight phrases, positions 6 and 7
                            // are candidates. Offsets that run past the end are ignored.
                            if ((idx + indexDetal) < phrases.Count)
                            {
                                companyPhrases.Add(phrases[idx + indexDetal]);
                            }
                        }
                        if (companyPhrases.Count > 0)
                        {
                            // Picks the candidate whose last probability-dictionary entry has the
                            // highest value and uses its whole Content as the company name.
                            pair.Value.workExpInfo.Company = companyPhrases.OrderByDescending(p => p.FieldProbabilityDic.Last().Value).First().Content;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The body is empty, so entries without a JobTitle stay as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PostProcessJobTitle(Dictionary<Paragraph, WorkExperienceViewModel> paragraphResultDic)
        {
            //不处理
        }
    }
}
