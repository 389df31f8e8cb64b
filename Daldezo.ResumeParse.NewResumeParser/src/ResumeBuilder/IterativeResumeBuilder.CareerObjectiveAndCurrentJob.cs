/*
 * Turns parsed resume paragraphs into three result sections: one work-experience entry, the
 * career-objective section and the current-job section. Each method first builds empty view models
 * and lets ParagraphHelper.SetPropertyValue fill them from the paragraph, then applies its own
 * phrase-level rules on top. GetWorkExperience returns its model and reports through an out
 * counter how many of its fields it filled. The two Set methods replace the section on the resume
 * they are given. The methods share no state beyond the resume object passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using Daldezo.ResumeParse.Common.Util;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public partial class IterativeResumeBuilder
    {
        #region 工作经验
        //构建工作经验
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WorkExperienceViewModel GetWorkExperience(Paragraph paragraph, out int fieldValueCount)
        {
            // Counts filled fields: one for any date result and one for a company, so the result
            // ranges from 0 to 2.
            fieldValueCount = 0;
            var viewModel = new WorkExperienceViewModel();
            viewModel.workExpInfo = new RawWorkExperience();
            SetWorkExperienceKey(viewModel, new KeyWorkExperience());
            // The raw record gets the comma-split lookup list as the extra argument, while the key
            // record on the next line is filled from the same paragraph with no list.
            ParagraphHelper.SetPropertyValue(viewModel.workExpInfo, paragraph, ((string)LookupByIndex(4370)).Split(',').ToList());
            ParagraphHelper.SetPropertyValue(GetWorkExperienceKey(viewModel), paragraph, null);

            Phrase startDate = null;
            Phrase endDate = null;
            bool hasDate = false;

            var dates = ParagraphHelper.GetDatePhrases(paragraph);
            // With no dates, both dates are set to empty strings and the counter stays at zero.
            if (dates == null || dates.Count <= 0)
            {
                SetStartingDate(viewModel.workExpInfo, "");
                SetEndingDate(viewModel.workExpInfo, "");
            }
            else if (dates.Count < 2)
            {
                startDate = dates[0];
                SetStartingDate(viewModel.workExpInfo, GetPhraseContent(startDate));
                SetEndingDate(viewModel.workExpInfo, "");
                fieldValueCount++;
            }
            else
            {
                //寻找同一行或相邻的开始、结束时间
                for (int i = 0; i < dates.Count - 1; i++)
                {
                    startDate = dates[i];
                    endDate = dates[i + 1];
                    if (GetLineIndex(startDate) == GetLineIndex(endDate)
                        || GetPhraseIndex(endDate) - GetPhraseIndex(startDate) <= 3)
                    {
                        hasDate = true;
                        break;
                    }
                }

                //否则直接取前两个时间
                if (!hasDate)
                {
                    startDate = dates[0];
                    endDate = dates[1];
                }

                SetStartingDate(viewModel.workExpInfo, GetPhraseContent(startDate));
                SetEndingDate(viewModel.workExpInfo, GetPhraseContent(endDate));
                fieldValueCount++;
            }

            Phrase company = null;//公司名称
            var targets = ParagraphHelper.GetTargetPhrases(paragraph, (string)LookupByIndex(1814), ((string)LookupByIndex(1814)).Split(','), 1, 0.4, true);
            // Returning here still leaves any dates set above, and the counter reflects only them.
            if (targets == null || targets.Count <= 0)
            {
                return viewModel;
            }

            if (targets.Count >= 2 && startDate != null)
            {
                //获取和开始时间同一行或相邻行的目标
                foreach (var target in targets)
                {
                    if (GetLineIndex(target) == GetLineIndex(startDate)
                        || Math.Abs(GetLineIndex(target) - GetLineIndex(startDate)) <= 1)
                    {
                        company = target;
                        break;
                    }
                }
            }

            if (company == null)
            {
                //否则直接取第一个查找到的目标
                company = targets[0];
            }

            fieldValueCount++;
            SetCompany(viewModel.workExpInfo, GetPhraseContent(company));

            return viewModel;
        }
        #endregion

        #region 求职意向
        /// <summary>
        /// SetCareerObjective
        /// </summary>
        /// <param name="resume">resume</param>
        /// <param name="paragraph">paragraph</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCareerObjective(AnalyseRawResume resume, Paragraph paragraph)
        {
            // A new resume created here is local to the method, so the caller sees no change in
            // that case.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }

            // The section is replaced before the paragraph is validated, so an empty paragraph
            // still leaves fresh, empty objects on the resume.
            resume.CareerIntentions = new CareerIntensionViewModel();
            resume.CareerIntentions.RawCareerIntension = new RawCareerIntension();
            resume.CareerIntentions.KeyCareerIntension = new KeyCareerIntension();

            // 合法性检查。
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count == 0)
            {
                return;
            }

            // 解析方法。
            ParagraphHelper.SetPropertyValue(resume.CareerIntentions.RawCareerIntension, paragraph, null);
            ParagraphHelper.SetPropertyValue(resume.CareerIntentions.KeyCareerIntension, paragraph, null);

            // Flattens all lines into one phrase list so that a marker and the values after it are
            // matched even when they span lines.
            List<Phrase> phreses = new List<Phrase>();

            foreach (Line line in paragraph.Lines)
            {
                foreach (Phrase phrase in line.Phreses)
                {
                    phreses.Add(phrase);
                }
            }

            // 获取目标职位。
            for (int position = 0; position < phreses.Count - 1; position++)
            {
                if (!EqualsStringValue(LookupByIndex(3714), GetFieldName(phreses[position])))
                {
                    continue;
                }

                // 意向职位。
                List<Phrase> careerObjectivePositions = new List<Phrase>();
                // Collects the unbroken run of phrases tagged with either accepted field name
                // right after the marker. The first phrase with another tag ends the run.
                for (int realPosition = position + 1; realPosition < phreses.Count; realPosition++)
                {
                    if (IsSameText(GetFieldName(phreses[realPosition]), LookupByIndex(1832))
                        || IsSameText(GetFieldName(phreses[realPosition]), LookupByIndex(2308)))
                    {
                        careerObjectivePositions.Add(phreses[realPosition]);
                    }
                    else
                    {
                        break;
                    }
                }

                // 合法性检查，确保获取了职位名称。
                if (careerObjectivePositions.Count > 0)
                {
                    // Joins the run's display strings with a separator taken from the lookup
                    // table; the industry and location results use the same separator.
                    SetPosition(resume.CareerIntentions.RawCareerIntension, string.Join((string)LookupByIndex(3946), careerObjectivePositions.Select(p => p.DisplayString)));
                }
            }

            // 获取意向行业。
            for (int industry = 0; industry < phreses.Count; industry++)
            {
                if (!EqualsStringValue(LookupByIndex(3634), GetFieldName(phreses[industry])))
                {
                    continue;
                }

                List<Phrase> careerObjectiveIndustries = new List<Phrase>();
                // The run may reach the last phrase in the list, so an industry phrase in the
                // final position is collected. The location loop below has the same bound.
                for (int realIndustry = industry + 1; realIndustry < phreses.Count; realIndustry++)
                {
                    if (!IsSameText(GetFieldName(phreses[realIndustry]), LookupByIndex(2436)))
                    {
                        break;
                    }
                    careerObjectiveIndustries.Add(phreses[realIndustry]);
                }

                if (careerObjectiveIndustries.Count > 0)
                {
                    SetIndustry(resume.CareerIntentions.RawCareerIntension, string.Join((string)LookupByIndex(3946), careerObjectiveIndustries.Select(p => p.DisplayString)));
                }
            }

            // 获取意向地点。
            for (int location = 0; location < phreses.Count; location++)
            {
                if (!EqualsStringValue(LookupByIndex(3674), GetFieldName(phreses[location])))
                {
                    continue;
                }

                // 意向地点。
                List<Phrase> careerObjectiveLocations = new List<Phrase>();
                // Same run rule as for positions, but three field names are accepted for
                // locations.
                for (int realLocation = location + 1; realLocation < phreses.Count; realLocation++)
                {
                    if (IsSameText(GetFieldName(phreses[realLocation]), LookupByIndex(1240))
                        || IsSameText(GetFieldName(phreses[realLocation]), LookupByIndex(1998))
                        || IsSameText(GetFieldName(phreses[realLocation]), LookupByIndex(1314)))
                    {
                        careerObjectiveLocations.Add(phreses[realLocation]);
                    }
                    else
                    {
                        break;
                    }
                }

                if (careerObjectiveLocations.Count > 0)
                {
                    SetLocation(resume.CareerIntentions.RawCareerIntension, string.Join((string)LookupByIndex(3946), careerObjectiveLocations.Select(p => p.DisplayString)));
                }
            }

            // 判断是否包含期望薪资。
            bool hasSalary = false;
            // Only detects a salary marker; no salary value is extracted here.
            for (int salary = 0; salary < phreses.Count - 1; salary++)
            {
                if (EqualsStringValue(LookupByIndex(3754), GetFieldName(phreses[salary])))
                {
                    hasSalary = true;
                }
            }

            if (!hasSalary)
            {
                // Clears the desired salary only when no marker was found, keeping any value that
                // SetPropertyValue assigned.
                SetDesiredSalary(resume.CareerIntentions.RawCareerIntension, null);
            }

            // The currency is cleared unconditionally, whatever salary was found.
            SetDesiredSalaryCurrency(resume.CareerIntentions.RawCareerIntension, null);
        }
        #endregion

        #region 基本信息
        /// <summary>
        /// set current work
        /// </summary>
        /// <param name="resume">resume</param>
        /// <param name="paragraph">paragraph</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCurrentJob(AnalyseRawResume resume, Paragraph paragraph)
        {
            // resume must be non-null because it is dereferenced immediately, and any existing
            // current-job section is replaced.
            resume.CurrentWorkInfo = new CurrentJobViewModel();
            resume.CurrentWorkInfo.KeyCurrentWorkInfo = new KeyCurrentWorkInfo();
            resume.CurrentWorkInfo.RawCurrentWorkInfo = new RawCurrentWorkInfo();

            ParagraphHelper.SetPropertyValue(resume.CurrentWorkInfo.KeyCurrentWorkInfo, paragraph, null);
            ParagraphHelper.SetPropertyValue(resume.CurrentWorkInfo.RawCurrentWorkInfo, paragraph, null);

            // Fallback applied after SetPropertyValue: each of company, title and salary is read
            // by key pair only if still blank, so values already filled are never overwritten.
            if (IsBlank(GetCurrentCompany(resume.CurrentWorkInfo.RawCurrentWorkInfo))) {
                SetCurrentCompany(resume.CurrentWorkInfo.RawCurrentWorkInfo, ReadFieldValueByKey(paragraph, LookupByIndex(4448), LookupByIndex(4480)));
            }
            if (IsBlank(GetCurrentTitle(resume.CurrentWorkInfo.RawCurrentWorkInfo))) {
                SetCurrentTitle(resume.CurrentWorkInfo.RawCurrentWorkInfo, ReadFieldValueByKey(paragraph, LookupByIndex(4518), LookupByIndex(4546)));
            }
            if (IsBlank(GetCurrentSalary(resume.CurrentWorkInfo.RawCurrentWorkInfo))) {
                SetCurrentSalary(resume.CurrentWorkInfo.RawCurrentWorkInfo, ReadFieldValueByKey(paragraph, LookupByIndex(4580), LookupByIndex(4610)));
            }
        }
        #endregion

     }
}
