/*
 * Builds work-experience entries from paragraph ranges that an earlier grammar match produced,
 * adding one view model per non-paragraph range to the caller's dictionary under the next integer
 * key. Ranges are grouped by the second element of their paragraph pattern. Each range is filled
 * in order: key/value pairs, then fixed-format start and end dates, then a date-range fallback,
 * then best-match resolution bounded by a configured line count. For some groups, a range whose
 * company or job title was found becomes a template, and its custom-field line offset is replayed
 * on the other ranges of that group. A final pass fills company names that are still null.
 */
#define DEBUG
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Configuration;
using System.Runtime.CompilerServices;
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using Daldezo.ResumeParse.PhraseMarker;


namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    partial class BackTrackingResumeBuilder
    {
        #region 工作經驗

        /// <summary>
        /// 由後台回朔文法去把項目組合出來
        /// </summary>
        /// <param name="workExpDic">已產生的工作經歷字典</param>
        /// <param name="group">文法比對結果集合</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DK_AssignWorkExperienceByPattern(
            Dictionary<int, WorkExperienceViewModel> workExpDic,    dynamic group, dynamic text)
        {
            int tmpInt;
            List<Phrase> pList = text.ToPhraseList();
            List<ParagraphRange> rangeList = group.GetRangeList();
            // Read from appSettings on every call and passed on to the best-match step as its
            // search bound. double.Parse throws when the setting is missing or not a number, so
            // the method fails before any model is created.
            double maxSearchRange = double.Parse(
                ConfigurationManager.AppSettings["maxParagraphLinesOfEachWorkExp"]);

            // Keyed by ParagraphPattern[1]. Ranges that share that element are treated as repeated
            // entries of one layout. The template passes further down rely on this to compare
            // sibling ranges.
            Dictionary<string, List<ParagraphRange>> groupedRange =
                new Dictionary<string, List<ParagraphRange>>();

            for (var i = 0; i < rangeList.Count; i++)
            {
                // Ranges in the Paragraph state are skipped entirely: they get no model and never
                // appear in any group.
                if (rangeList[i].State != RangeState.Paragraph)
                {
                    var pattern = (rangeList[i].ParagraphPattern[1]);
                    if (!groupedRange.ContainsKey(pattern))
                        groupedRange.Add(pattern, new List<ParagraphRange>());

                    groupedRange[pattern].Add(rangeList[i]);
                }
            }

            foreach (var patternGroup in groupedRange)
            {
                // The first dictionary key this group's models will receive. Keys are added as
                // Count + 1, so for a dictionary already holding keys 1..n the group takes n+1,
                // n+2 and so on, in the same order as patternGroup.Value. The later loops depend
                // on this: key i maps to patternGroup.Value[i - tmpInt].
                tmpInt = workExpDic.Count + 1;
                foreach (var currentRange in patternGroup.Value)
                {
                    #region create new model
                    var model = new WorkExperienceViewModel()
                    {
                        workExpInfo = new RawWorkExperience(),
                        workExpKey = new KeyWorkExperience()
                    };

                    // Links the range back to its model, so code holding only the range can reach
                    // the entry built from it.
                    currentRange.AttachedResumeObject = model;
                    workExpDic.Add(workExpDic.Count + 1, model);
                    #endregion

                    // Key/value pairs are applied first. This means the date loop below only fills
                    // dates this step left empty.
                    AssignWorkExperienceByKeyValuePair(model, currentRange, text);

                    //優先以固定格式的工作經歷指定內容, 
                    foreach (var valuePair in currentRange.PatternMappedPhrases)
                    {
                        // Phrases tagged StaticStartDate fill the start date first and the end
                        // date second, in the order PatternMappedPhrases yields them. A third such
                        // phrase is ignored once both dates are set. The phrase is marked Assigned
                        // with that tag, which keeps the fallback scans below from taking it.
                        var value = valuePair.Value;
                        if (value == "StaticStartDate")
                        {
                            if (String.IsNullOrEmpty(model.workExpInfo.StartingDate))
                            {
                                model.workExpInfo.StartingDate = pList[valuePair.Key].TrimContent;
                                pList[valuePair.Key].Assigned = true;
                                pList[valuePair.Key].AssignedField = valuePair.Value;
                            }
                            else if (String.IsNullOrEmpty(model.workExpInfo.EndingDate))
                            {
                                model.workExpInfo.EndingDate = pList[valuePair.Key].TrimContent;
                                pList[valuePair.Key].Assigned = true;
                                pList[valuePair.Key].AssignedField = valuePair.Value;
                            }
                        }
                    }

                    // Only a null start date triggers the date-range helper. An empty string set
                    // by an earlier step does not.
                    if (model.workExpInfo.StartingDate == null)
                    {
                        AssignDateRangeInSingleWorkExperience(model, currentRange, text);
                    }

                    try
                    {
                        AssignSingleWorkExperienceByBestMatchResolution(model, currentRange, text, maxSearchRange);
                    }
                    catch (Exception)
                    {
                        AssignSingleWorkExperienceByBestMatchResolution(model, currentRange, text, maxSearchRange);
                        throw;
                    }
                }

                //上面的匹配可能會回傳公司名稱是空值, 這表示沒有val_company或val_jobTitle, 這種情況在國外的resume很常見
                //那麼以格式來剪輯出公司名稱與Job title, 或者直接剪輯出公司名稱
                if (patternGroup.Value[0].ParagraphPattern[0] == GetResourceString(1782))
                {
                    Dictionary<int, ParagraphRange> companyNameMatchedDic = new Dictionary<int, ParagraphRange>();
                    Dictionary<int, ParagraphRange> companyNameNotMatchedDic = new Dictionary<int, ParagraphRange>();

                    // Splits the group's models into those with a company and those without, keyed
                    // by dictionary key and paired with their range through the offset i - tmpInt.
                    for (var i = tmpInt; i <= workExpDic.Count; i++)
                    {
                        if (!String.IsNullOrWhiteSpace(workExpDic[i].workExpInfo.Company))
                        {
                            companyNameMatchedDic.Add(i, patternGroup.Value[i - tmpInt]);
                        }
                        else
                        {
                            companyNameNotMatchedDic.Add(i, patternGroup.Value[i - tmpInt]);
                        }
                    }

                    // workExpDic.Count - tmpInt is the group size minus one. The test therefore
                    // requires at least one found company and at least one missing company. For
                    // example, with two earlier entries and a group of three, tmpInt is 3 and
                    // Count is 5, so 1 or 2 matched entries pass but 3 do not.
                    if (companyNameMatchedDic.Count > 0 && companyNameMatchedDic.Count <= workExpDic.Count-tmpInt)
                    {
                        // Only the first matched range is used as the template, even when several
                        // ranges found a company.
                        var pMappedData = companyNameMatchedDic.First();

                        var rangeMax = pMappedData.Value.MaxIndex;
                        var rangeMin = pMappedData.Value.MinIndex;
                        // These stay -1 when no label exists on that side of the custom-field
                        // line. The checks below use -1 to turn off that direction.
                        int seperatorPrelabel = -1, seperatorAftLabel = -1, CustomFieldReverseOffset = -1, CustomFieldForwardOffset = -1;

                        for (var i = rangeMin; i <= rangeMax; i++)
                        {
                            //必須是Assigned的CustomField才繼續往下進行
                            if (pList[i].Assigned && pList[i].AssignedField == "StaticCustomField")
                            {
                                string prelabel = null, aftLabel = null;
                                // Look for pattern-mapped phrases after the custom field line; the
                                // nearest one anchors the offset counted back from a label.
                                var tmpIndexWrapper = pMappedData.Value.PatternMappedPhrases
                                                                    .Where(pp => pp.Key > i);
                                
                                if (tmpIndexWrapper.Count() > 0)
                                {
                                    seperatorAftLabel = tmpIndexWrapper
                                                            .Min(pp => { return pp.Key; });
                                    
                                    aftLabel = pMappedData.Value.PatternMappedPhrases[seperatorAftLabel];
                                    // The distance back from the nearest later label to the
                                    // custom-field line. For example, a label at 14 and a custom
                                    // field at 12 give a reverse offset of 2.
                                    CustomFieldReverseOffset = seperatorAftLabel - i;
                                }

                                // Look for pattern-mapped phrases before the custom field line; the
                                // nearest one anchors the offset counted forward from a label.
                                tmpIndexWrapper = pMappedData.Value.PatternMappedPhrases
                                                                    .Where(pp => pp.Key < i);
                                
                                if (tmpIndexWrapper.Count() > 0)
                                {
                                    seperatorPrelabel = tmpIndexWrapper
                                                            .Max(pp => { return pp.Key; });
                                    
                                    prelabel = pMappedData.Value.PatternMappedPhrases[seperatorPrelabel];
                                    // The distance forward from the nearest earlier label. For
                                    // example, a label at 10 and a custom field at 12 give a
                                    // forward offset of 2.
                                    CustomFieldForwardOffset = i - seperatorPrelabel;
                                }

                                // Visits every model of this group (keys at or above tmpInt) and
                                // only fills those whose company is still blank. Each of those has
                                // an entry in companyNameNotMatchedDic, because the split above
                                // used the same blank test.
                                foreach (var data in
                                            workExpDic.Where(p => p.Key >= tmpInt))
                                {
                                    if (String.IsNullOrWhiteSpace(data.Value.workExpInfo.Company))
                                    {
                                        bool isAssigned = false;
                                        var unMatchedRangeMin = companyNameNotMatchedDic[data.Key].MinIndex;

                                        if (seperatorPrelabel > -1)
                                        {
                                            // Narrows the start of the unmatched range to the last
                                            // phrase mapped to the same label as the template's
                                            // earlier label. Max throws InvalidOperationException
                                            // if the range maps no phrase to that label.
                                            unMatchedRangeMin = companyNameNotMatchedDic[data.Key].PatternMappedPhrases
                                                                    .Where(pp => pp.Value == prelabel)
                                                                    .Max(pp => pp.Key);
                                        }

                                        var unmatchedRangeMax = companyNameNotMatchedDic[data.Key].MaxIndex;
                                        if (seperatorAftLabel > -1)
                                        {
                                            // Narrows the end of the unmatched range to the first
                                            // phrase mapped to the template's later label. Min
                                            // throws in the same way when that label is absent.
                                            unmatchedRangeMax = companyNameNotMatchedDic[data.Key].PatternMappedPhrases
                                                                    .Where(pp => pp.Value == aftLabel)
                                                                    .Min(pp => pp.Key);
                                        }

                                        if (!isAssigned && CustomFieldForwardOffset > -1 && unMatchedRangeMin + CustomFieldForwardOffset <= unmatchedRangeMax
                                            && !pList[unMatchedRangeMin + CustomFieldForwardOffset].Assigned)
                                        {
                                            isAssigned = true;
                                            data.Value.workExpInfo.Company = pList[unMatchedRangeMin + CustomFieldForwardOffset].TrimContent;
                                        }

                                        if (!isAssigned && CustomFieldReverseOffset > -1 && unmatchedRangeMax - CustomFieldReverseOffset >= unMatchedRangeMin
                                            && !pList[unmatchedRangeMax - CustomFieldReverseOffset].Assigned)
                                        {
                                            isAssigned = true;
                                            data.Value.workExpInfo.Company = pList[unmatchedRangeMax - CustomFieldReverseOffset].TrimContent;
                                        }

                                        // Last resort for the company. It scans the whole range,
                                        // not the narrowed window, for a company match. A match
                                        // that starts after the first character and before
                                        // character 25 gives a company equal to the line's prefix
                                        // up to the end of the match. For example, a match at
                                        // index 8 that is 3 characters long yields the first 11
                                        // characters.
                                        if (unMatchedRangeMin <= unmatchedRangeMax && !isAssigned)
                                        {
                                            string sketchOutCompany = null;

                                            //檢查每個匹配格文內是否有匹配CompanyAddressList, 第一個遇到的, 若位置在25字內則以此為公司名稱
                                            for (var k = companyNameNotMatchedDic[data.Key].MinIndex;
                                                    k <= companyNameNotMatchedDic[data.Key].MaxIndex;
                                                    k++)
                                            {
                                                sketchOutCompany = TextPhraseMarker.ContainCompany(pList[k].TrimContent);
                                                if (sketchOutCompany != null)
                                                {
                                                    var indexFound = pList[k].TrimContent.IndexOf(sketchOutCompany);
                                                    if (indexFound > 0 && indexFound < 25)
                                                    {
                                                        data.Value.workExpInfo.Company =
                                                            pList[k].TrimContent.Substring(0, indexFound + sketchOutCompany.Length);

                                                        isAssigned = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                break;
                            }
                        }//end for i
                    }

                    // The same two dictionaries are reused to split the group on job title instead
                    // of company.
                    companyNameMatchedDic.Clear();
                    companyNameNotMatchedDic.Clear();//reset container

                    // Pairs keys with ranges the same way as the company split, but the test is
                    // now whether a job title was found.
                    for (var i = tmpInt; i <= workExpDic.Count; i++)
                    {
                        if (!String.IsNullOrWhiteSpace(workExpDic[i].workExpInfo.JobTitle))
                        {
                            companyNameMatchedDic.Add(i, patternGroup.Value[i-tmpInt]);
                        }
                        else
                        {
                            companyNameNotMatchedDic.Add(i, patternGroup.Value[i - tmpInt]);
                        }
                    }

                    if (companyNameMatchedDic.Count > 0 && companyNameMatchedDic.Count <= workExpDic.Count - tmpInt)
                    {
                        var pMappedData = companyNameMatchedDic.First();

                        var rangeMax = pMappedData.Value.MaxIndex;
                        var rangeMin = pMappedData.Value.MinIndex;
                        int seperatorPrelabel = -1, seperatorAftLabel = -1, CustomFieldReverseOffset = -1, CustomFieldForwardOffset = -1;

                        for (var i = rangeMin; i <= rangeMax; i++)
                        {
                            //必須是Assigned的CustomField才繼續往下進行
                            if (pList[i].Assigned && pList[i].AssignedField == "StaticCustomField2")
                            {
                                string prelabel = null, aftLabel = null;
                                var tmpIndexWrapper = pMappedData.Value.PatternMappedPhrases
                                                                    .Where(pp => pp.Key > i);

                                if (tmpIndexWrapper.Count() > 0)
                                {
                                    seperatorAftLabel = tmpIndexWrapper
                                                            .Min(pp => { return pp.Key; });

                                    aftLabel = pMappedData.Value.PatternMappedPhrases[seperatorAftLabel];
                                    CustomFieldReverseOffset = seperatorAftLabel - i;
                                }

                                tmpIndexWrapper = pMappedData.Value.PatternMappedPhrases
                                                                    .Where(pp => pp.Key < i);

                                if (tmpIndexWrapper.Count() > 0)
                                {
                                    seperatorPrelabel = tmpIndexWrapper
                                                            .Max(pp => { return pp.Key; });

                                    prelabel = pMappedData.Value.PatternMappedPhrases[seperatorPrelabel];
                                    CustomFieldForwardOffset = i - seperatorPrelabel;
                                }

                                foreach (var data in
                                            workExpDic.Where(p => p.Key >= tmpInt))
                                {
                                    // Only models with a blank job title are filled. The window
                                    // narrowing and the offset tries below work the same way as in
                                    // the company pass.
                                    if (String.IsNullOrWhiteSpace(data.Value.workExpInfo.JobTitle))
                                    {
                                        bool isAssigned = false;
                                        var unMatchedRangeMin = companyNameNotMatchedDic[data.Key].MinIndex;

                                        if (seperatorPrelabel > -1)
                                        {
                                            unMatchedRangeMin = companyNameNotMatchedDic[data.Key].PatternMappedPhrases
                                                                    .Where(pp => pp.Value == prelabel)
                                                                    .Max(pp => pp.Key);
                                        }

                                        var unmatchedRangeMax = companyNameNotMatchedDic[data.Key].MaxIndex;
                                        if (seperatorAftLabel > -1)
                                        {
                                            unmatchedRangeMax = companyNameNotMatchedDic[data.Key].PatternMappedPhrases
                                                                    .Where(pp => pp.Value == aftLabel)
                                                                    .Min(pp => pp.Key);
                                        }

                                        if (!isAssigned && CustomFieldForwardOffset > -1 && unMatchedRangeMin + CustomFieldForwardOffset <= unmatchedRangeMax
                                            && !pList[unMatchedRangeMin + CustomFieldForwardOffset].Assigned)
                                        {
                                            isAssigned = true;
                                            data.Value.workExpInfo.JobTitle = pList[unMatchedRangeMin + CustomFieldForwardOffset].TrimContent;
                                        }

                                        if (!isAssigned && CustomFieldReverseOffset > -1 && unmatchedRangeMax - CustomFieldReverseOffset >= unMatchedRangeMin
                                            && !pList[unmatchedRangeMax - CustomFieldReverseOffset].Assigned)
                                        {
                                            isAssigned = true;
                                            data.Value.workExpInfo.JobTitle = pList[unmatchedRangeMax - CustomFieldReverseOffset].TrimContent;
                                        }

                                        // Job-title fallback: takes the first unassigned line from
                                        // the narrowed start to the narrowed end. No length or
                                        // pattern check is applied.
                                        if (unMatchedRangeMin <= unmatchedRangeMax && !isAssigned)
                                        {
                                            while (unMatchedRangeMin <= unmatchedRangeMax && !isAssigned)
                                            {
                                                if (!pList[unMatchedRangeMin].Assigned)
                                                {
                                                    data.Value.workExpInfo.JobTitle = pList[unMatchedRangeMin].TrimContent;
                                                    isAssigned = true;
                                                }
                                                unMatchedRangeMin++;
                                            }
                                        }
                                    }
                                }

                                break;
                            }
                        }//end for i
                    }
                }

                // tmpInt still holds the group's first key here, because the template passes used
                // their own loop variables. Incrementing it each iteration pairs each range with
                // its own model.
                foreach (var eachRange in patternGroup.Value)
                {
                    
                    //公司名稱斷路
                    if (workExpDic[tmpInt].workExpInfo.Company == null)
                    {
                        int i;
                        for (i = eachRange.MinIndex; i <= eachRange.MaxIndex; i++)
                        {
                            var companyList = TextPhraseMarker.ContainCompany(pList[i].TrimContent);
                            if (companyList != null)
                            {
                                var indexFound = pList[i].TrimContent.IndexOf(companyList);
                                // Unlike the template fallback, any match position after the first
                                // character is accepted, with no 25-character limit. The company
                                // is the line's prefix through the end of the match.
                                if (indexFound > 0)
                                {
                                    workExpDic[tmpInt].workExpInfo.Company =
                                            pList[i].TrimContent.Substring(0, indexFound + companyList.Length);
                                    break;
                                }
                            }
                        }

                        // i passes MaxIndex only when the search loop found no company and did not
                        // break. In that case the first unassigned line shorter than 25 characters
                        // is used. If no line qualifies, the company stays null.
                        if (i > eachRange.MaxIndex)
                        {
                            for (i = eachRange.MinIndex; i <= eachRange.MaxIndex; i++)
                            {
                                if (!pList[i].Assigned && pList[i].TrimContent.Length < 25)
                                {
                                    workExpDic[tmpInt].workExpInfo.Company = pList[i].TrimContent;
                                    break;
                                }
                            }
                        }
                    }

                    tmpInt++;
                }//end foreach
            }
        }

        /// <summary>
        /// Fills a model from key/value phrase pairs in the range. For each field name, it first
        /// collects one key line and its value line. It then writes both to the model and marks
        /// both phrases Assigned. A null model returns without any change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignWorkExperienceByKeyValuePair(dynamic model, dynamic range, dynamic text)
        {
            if (model == null)
                return;

            List<Phrase> pList = text.ToPhraseList();
            // The allowed field names come from the paragraph name of this range. A pair whose
            // field is not in that list is ignored.
            IList<string> specifyFieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)GetParagraphName2(range)];
            Dictionary<string, KeyValuePair<int, int>> tmpFieldIndexDic = new Dictionary<string, KeyValuePair<int, int>>();
            int valueLengthLimit = 25;

            for (var i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                var tmp = pList[i].KeyValuePairMappedField;
                // KeyValuePairMappedValue is the phrase index of the paired value. A negative
                // index means the key line has no value and is skipped.
                int valueIndex = pList[i].KeyValuePairMappedValue;

                if (valueIndex < 0)
                    continue;

                if (!specifyFieldList.Contains(tmp))
                    continue;

                // Values of 25 or more characters after trimming are rejected.
                if (pList[valueIndex].TrimContent.Trim().Length >= valueLengthLimit)
                    continue;

                // Only the first key line for a field is kept. Later repeats of the same field in
                // the range are ignored.
                if (tmpFieldIndexDic.ContainsKey(tmp))
                    continue;

                tmpFieldIndexDic.Add(tmp, new KeyValuePair<int, int>(i, valueIndex));
            }

            foreach (var key in tmpFieldIndexDic.Keys)
            {
                var i1 = tmpFieldIndexDic[key].Key;
                var i2 = tmpFieldIndexDic[key].Value;

                // A job title goes to both the key and raw parts, unless a key job title is
                // already set. The value phrase is tagged StaticCustomField2, which the job-title
                // template pass above searches for.
                if (key == "workExpInfo.JobTitle")
                {
                    if (model.workExpKey.JobTitle != null)
                        continue;

                    model.workExpKey.JobTitle = pList[i1].TrimContent;
                    model.workExpInfo.JobTitle = pList[i2].TrimContent;
                    pList[i1].Assigned = true;
                    pList[i1].AssignedField = key;
                    pList[i2].Assigned = true;
                    pList[i2].AssignedField = "StaticCustomField2";
                }
                else if (key == (string)GetResourceString(1878))
                {
                    if (GetKeyDirectReport(model.workExpKey) != null)
                        continue;

                    SetKeyDirectReport(model.workExpKey, pList[i1].TrimContent);
                    SetRawDirectReportTo(model.workExpInfo, pList[i2].TrimContent);
                    pList[i1].Assigned = true;
                    pList[i1].AssignedField = key;
                    pList[i2].Assigned = true;
                    pList[i2].AssignedField = "StaticCustomField2";
                }
                else if (key == "workExpInfo.CustomField1" || key == "workExpInfo.CustomField2")
                {
                    continue;
                }
                else if (KeyValuePairHelper.KeyMatchedFieldDic.ContainsKey(key)
                         && BackTrackingResumeBuildHelper.SetFieldContent(model, key, pList[i1].TrimContent, false))
                {
                    pList[i1].Assigned = true;
                    pList[i1].AssignedField = key;

                    //insert要額外指定
                    foreach (var field in KeyValuePairHelper.KeyMatchedFieldDic[key])
                    {
                        if (BackTrackingResumeBuildHelper.SetFieldContent(model, field, pList[i2].TrimContent, false))
                        {
                            pList[i2].Assigned = true;
                            pList[i2].AssignedField = field;
                            break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
