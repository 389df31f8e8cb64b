/*
 * Turns scored phrase ranges into filled resume records: each Get method picks the entries of
 * linkedRangeList whose ParagraphName matches one section, hands them to SetPropertyValue, and
 * wraps the filled raw object in its view model. SetPropertyValue fills properties by reflection.
 * For each property's field name it picks the phrase with the highest probability from the ranges'
 * PhraseFieldMap and reads that phrase's text from phraseList by index. Phrases inside a range
 * that carry no field mapping become free text for the self-assessment and the job description.
 * GetMaxMatchGroup separately pairs phrases with fields greedily and reports a size-normalised
 * score.
 */
using Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.Service.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    /// <summary>
    /// 简历短语分配
    /// </summary>
    public partial class ResumeParagraphMatch
    {
        /// <summary>
        /// 获取基本信息
        /// </summary>
        /// <returns></returns>
        private BaseInfoViewModel GetPersonalInfomation()
        {
            BaseInfoViewModel infoModel = new BaseInfoViewModel();
            RawPersonalInformation baseRaw = new RawPersonalInformation();
            // All personal-information ranges go into one list, so their candidates compete
            // together for each property in the list overload of SetPropertyValue.
            List<PeakMatchRange> rangeList = new List<PeakMatchRange>(linkedRangeList.Where(t => t.ParagraphName == "PersonalInfomation").Select(t => t));
            SetPropertyValue(baseRaw, rangeList);

            infoModel.BaseInfo = baseRaw;
            return infoModel;
        }

        /// <summary>
        /// 附加信息
        /// </summary>
        /// <returns></returns>
        private AditionalInfomationViewModel GetAdditionalInfomation()
        {
            AditionalInfomationViewModel infoModel = new AditionalInfomationViewModel();
            RawAdditionalInformation raw = new RawAdditionalInformation();
            List<PeakMatchRange> rangeList = new List<PeakMatchRange>(linkedRangeList.Where(t => t.ParagraphName == "SelfAssessment").Select(t => t));

            StringBuilder sb = new StringBuilder();

            // Indexes run from MinIndex to MaxIndex inclusive and address phraseList directly. A
            // phrase is kept as free text only when PhraseFieldMap has no field for it. Ranges are
            // joined in list order, one line per phrase.
            foreach (PeakMatchRange range in rangeList)
            {
                for (int i = range.MinIndex; i <= range.MaxIndex; i++)
                {
                    if (!range.PhraseFieldMap.ContainsKey(i))
                    {
                        sb.AppendLine(phraseList[i].Content);
                    }
                }
            }
            raw.SelfAssessment = sb.ToString();

            // Runs after the free text is built; mapped phrases from all self-assessment ranges
            // fill the properties.
            SetPropertyValue(raw, rangeList);
            infoModel.AddInfo = raw;
            return infoModel;
        }


        /// <summary>
        /// 获取教育信息列表
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, EduInfoViewModel> GetEducations()
        {
            Dictionary<int, EduInfoViewModel> dic = new Dictionary<int, EduInfoViewModel>();
            int index = 0;

            // Each education range yields its own record, keyed 0, 1, 2 in the order the ranges
            // appear in linkedRangeList, and SetPropertyValue sees only that range's phrases.
            foreach (PeakMatchRange t in new List<PeakMatchRange>(linkedRangeList.Where(t => t.ParagraphName == "Education").Select(t => t)))
            {
                var eduViewModel = new EduInfoViewModel();
                var edu = new RawEducation();
                SetPropertyValue(edu, t);
                eduViewModel.EduInfo = edu ;
                dic.Add(index++, eduViewModel);
            }

            return dic;
        }


        /// <summary>
        /// 工作经历
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, WorkExperienceViewModel> GetWorkExperiences()
        {
            Dictionary<int, WorkExperienceViewModel> dic = new Dictionary<int, WorkExperienceViewModel>();
            int index = 0;

            foreach (var t in new List<PeakMatchRange>(linkedRangeList.Where(t => t.ParagraphName == "WorkExperience").Select(t => t)))
            {
                var workViewModel = new WorkExperienceViewModel();
                var work = new RawWorkExperience();
                SetPropertyValue(work, t);

                // This range's phrases without a field mapping become the job description, one
                // line each.
                StringBuilder sb = new StringBuilder();
                for (int i = t.MinIndex; i <= t.MaxIndex; i++)
                {
                    if (!t.PhraseFieldMap.ContainsKey(i))
                    {
                        sb.AppendLine(phraseList[i].Content);
                    }
                }

                work.JobDescription = sb.ToString();
                workViewModel.workExpInfo = work;
                dic.Add(index++, workViewModel);
            }
            return dic;
        }

        /// <summary>
        /// 为实体类赋值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="range"></param>
        public void SetPropertyValue(object obj, PeakMatchRange range)
        {

            // Regroups the range's phrase-to-field map by field, giving each field name a list of
            // (phrase index, probability) pairs. For example, phrases 3 → (X, 0.6) and 7 → (X,
            // 0.2) give X → [(3, 0.6), (7, 0.2)].
            Dictionary<string, List<KeyValuePair<int, double>>> fieldMatchDic = new Dictionary<string, List<KeyValuePair<int, double>>>();
            foreach (KeyValuePair<int, KeyValuePair<string, double>> fieldMap in range.PhraseFieldMap)
            {
                if (!fieldMatchDic.ContainsKey(fieldMap.Value.Key))
                {
                    fieldMatchDic.Add(fieldMap.Value.Key, new List<KeyValuePair<int, double>>());
                }
                fieldMatchDic[fieldMap.Value.Key].Add(new KeyValuePair<int, double>(fieldMap.Key, fieldMap.Value.Value));
            }

            foreach (var item in obj.GetType().GetProperties())
            {
                string fieldName = ReflectHelper.GetPropertyFieldName(item);
                // Properties whose field name is empty or whitespace, or has no candidates left,
                // are skipped.
                if (!string.IsNullOrWhiteSpace(fieldName) && fieldMatchDic.ContainsKey(fieldName) && fieldMatchDic[fieldName].Count > 0)
                {
                    // The highest probability wins, and on a tie OrderByDescending keeps the
                    // earlier-added pair; in the example phrase 3 is chosen.
                    var entry = fieldMatchDic[fieldName].OrderByDescending(t => t.Value).First();
                    // A best match of 0.1 or less leaves the property unchanged. The winner is
                    // removed, so a later property with the same field name takes the next-best
                    // phrase, phrase 7 in the example.
                    if (entry.Value > 0.1)
                    {
                        item.SetValue(obj, phraseList[entry.Key].Content, null);
                        fieldMatchDic[fieldName].Remove(entry);
                    }
                }
            }
        }

        /// <summary>
        /// 为实体类赋值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="rangeList"></param>
        public void SetPropertyValue(object obj, List<PeakMatchRange> rangeList)
        {

            // The selection works as in the single-range overload, but pairs from every range go
            // into one pool, so the best phrase for a field may come from any range in the list.
            Dictionary<string, List<KeyValuePair<int, double>>> fieldMatchDic = new Dictionary<string, List<KeyValuePair<int, double>>>();

            foreach (PeakMatchRange range in rangeList)
            {
                foreach (KeyValuePair<int, KeyValuePair<string, double>> fieldMap in range.PhraseFieldMap)
                {
                    if (!fieldMatchDic.ContainsKey(fieldMap.Value.Key))
                    {
                        fieldMatchDic.Add(fieldMap.Value.Key, new List<KeyValuePair<int, double>>());
                    }
                    fieldMatchDic[fieldMap.Value.Key].Add(new KeyValuePair<int, double>(fieldMap.Key, fieldMap.Value.Value));
                }
            }


            foreach (var item in obj.GetType().GetProperties())
            {
                string fieldName = ReflectHelper.GetPropertyFieldName(item);
                if (!string.IsNullOrWhiteSpace(fieldName) && fieldMatchDic.ContainsKey(fieldName) && fieldMatchDic[fieldName].Count > 0)
                {
                    var entry = fieldMatchDic[fieldName].OrderByDescending(t => t.Value).First();
                    if (entry.Value > 0.1)
                    {
                        item.SetValue(obj, phraseList[entry.Key].Content, null);
                        fieldMatchDic[fieldName].Remove(entry);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// 将字段转移概率最大化
        /// </summary>
        /// <param name="phraseList"></param>
        /// <param name="fieldList"></param>
        /// <returns></returns>
        private static Dictionary<int, KeyValuePair<string, double>> GetMaxMatchGroup(List<Phrase> phraseList, List<string> fieldList,out double matchMeasure)
        {
            // The phraseList parameter hides the field of the same name. For each phrase, by
            // position, this lists its probability for every field in fieldList, highest first.
            // FieldProbabilityDic must hold every field name, or the indexer throws
            // KeyNotFoundException.
            Dictionary<int, List<KeyValuePair<string, double>>> phraseFiledPairMapDic = new Dictionary<int, List<KeyValuePair<string, double>>>();

            int index = 0;
            foreach (Phrase phrase in phraseList)
            {
                List<KeyValuePair<string, double>> filedProbabilityPair = new List<KeyValuePair<string, double>>();

                foreach (string fieldName in fieldList)
                {
                    filedProbabilityPair.Add(new KeyValuePair<string, double>(fieldName, phrase.FieldProbabilityDic[fieldName]));
                }
                List<KeyValuePair<string, double>> orderedFilterdProbabilityPair = new List<KeyValuePair<string, double>>(filedProbabilityPair.OrderByDescending(t => t.Value));
                phraseFiledPairMapDic.Add(index++, orderedFilterdProbabilityPair);
            }

            Dictionary<int, KeyValuePair<string, double>> result = new Dictionary<int, KeyValuePair<string, double>>();
            matchMeasure = 0;
            HashSet<int> usedIndex = new HashSet<int>();
            List<string> innerFieldList = new List<string>(fieldList);
            int fixedCount = fieldList.Count();
            int phraseCount = phraseList.Count();
            // Each field goes to at most one phrase and each phrase to at most one field, so the
            // loop runs min(field count, phrase count) times.
            int numOfIterations = fixedCount < phraseCount ? fixedCount : phraseCount;
            for (int i = 0; i < numOfIterations; i++)
            {
                if (usedIndex.Count == phraseCount)
                {
                    break;
                }
                int idx = -1;
                KeyValuePair<string, double> maxEntry = new KeyValuePair<string, double>(string.Empty, -1);
                // Greedy step: among the unused phrases, take each one's best still-free field and
                // keep the overall maximum. The strict > lets the lowest phrase index win ties.
                for (int j = 0; j < phraseCount; j++)
                {
                    if (!usedIndex.Contains(j))
                    {
                        KeyValuePair<string, double> entry = phraseFiledPairMapDic[j].Where(t => innerFieldList.Contains(t.Key)).OrderByDescending(t => t.Value).First();
                        if (entry.Value > maxEntry.Value)
                        {
                            idx = j;
                            maxEntry = entry;
                        }
                    }
                }

                // The chosen phrase and field both leave the pool, and the result is keyed by the
                // phrase's position in phraseList.
                usedIndex.Add(idx);
                innerFieldList.Remove(maxEntry.Key);

                result.Add(idx, maxEntry);
                matchMeasure += maxEntry.Value;
            }
            // Scales the summed probabilities: with 2 fields, 4 phrases and picks 0.8 and 0.5, the
            // sum 1.3 becomes 1.3 × 10 / (2 × √4) = 3.25, so more phrases lower the score for the
            // same picks.
            matchMeasure *= 10/((double)fixedCount * Math.Sqrt((double)phraseCount));
            return result;
        }
    }
}
