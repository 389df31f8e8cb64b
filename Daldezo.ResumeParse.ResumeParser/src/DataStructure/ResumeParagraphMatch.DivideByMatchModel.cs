/*
 * Splits a confirmed main paragraph range, here the education paragraph, into one sub-range per
 * entry. DivideEducation finds the education match's single confirmed leaf range.
 * DivideEducationMainRange first tries fixed field patterns (Date, Date, School, then Date, Date,
 * Major). Failing that, it estimates how many entries the range holds from how often its fields
 * repeat, scores windows of phrases against those repeated fields, keeps the best non-overlapping
 * windows and cuts the range at their left edges. Each new range is carved off the end of the main
 * range, which shrinks in place, and is registered through AddRange, while RemoveRange takes a
 * leaf out of its group and splits the group when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.ResumeParser.ParagraphCommon;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.Service.Common;

namespace Daldezo.ResumeParse.ResumeParser.DataStructure
{
    public partial class ResumeParagraphMatch
    {
        /// <summary>
        /// Runs the same steps as the tail of DivideEducationMainRange: pick the best-scoring
        /// window per phrase index, keep non-overlapping ones, decide how many entries to cut and
        /// split mainRange at their left edges. avgFrequent is the estimated entry count from
        /// CalculateDuplicateFieldList, and its floor sets how many windows are taken.
        /// </summary>
        private void DoDivideByMatchModel(PeakMatchRange mainRange, List<string> rangeDuplicateFieldList, double avgFrequent)
        {
            // Keys are phrase indexes; each list holds the best windows found from various start
            // indexes that cover that phrase.
            var resDic = CalculateModelMatchMeasure(mainRange, rangeDuplicateFieldList);

            var maxSubParagraphDic = new Dictionary<int, SubParagraphMatchModel>();
            var maxSubParagraphModelList = new List<SubParagraphMatchModel>();

            // For every phrase keep only its highest-scoring covering window; one window often
            // covers several phrases, so the Contains check stops it being listed twice.
            foreach (var key in resDic.Keys)
            {
                if (resDic[key].Count > 0)
                {
                    maxSubParagraphDic[key] = resDic[key].OrderByDescending(t => t.MatchMeasure).First();
                    if (!maxSubParagraphModelList.Contains(maxSubParagraphDic[key]))
                    {
                        maxSubParagraphModelList.Add(maxSubParagraphDic[key]);
                    }

                }

            }
            // Greedy selection below depends on this descending order: stronger windows claim
            // their phrase indexes first.
            maxSubParagraphModelList = new List<SubParagraphMatchModel>(maxSubParagraphModelList.OrderByDescending(t => t.MatchMeasure));

            // Example: avgFrequent 2.97 gives 2 entries, and the ratio check below may raise it to
            // 3.
            int minIndexCount = (int)Math.Floor(avgFrequent);

            List<SubParagraphMatchModel> processedMatchModelList = new List<SubParagraphMatchModel>();
            // Phrase indexes already claimed by a kept window; a later window touching any of them
            // is dropped, so kept windows never overlap.
            HashSet<int> processedIndexList = new HashSet<int>();
            for (int i = 0; i < maxSubParagraphModelList.Count; i++)
            {
                var item = maxSubParagraphModelList[i];
                bool add = true;
                for (int j = item.LeftIndex; j <= item.RightIndex; j++)
                {
                    if (processedIndexList.Contains(j))
                    {
                        add = false;
                        break;
                    }
                }
                if (add)
                {
                    processedMatchModelList.Add(item);
                    for (int j = item.LeftIndex; j <= item.RightIndex; j++)
                    {
                        processedIndexList.Add(j);
                    }
                }
            }
            processedMatchModelList = new List<SubParagraphMatchModel>(processedMatchModelList.OrderByDescending(t => t.MatchMeasure));

            // If a window exists beyond the base count, it counts as one more entry when its
            // score, relative to the mean of the top minIndexCount scores, reaches the threshold.
            // Example: top two scores 0.9 and 0.8 give 0.85; a third scoring 0.8 gives a ratio of
            // about 0.94.
            if (processedMatchModelList.Count > minIndexCount)
            {
                double avg = processedMatchModelList.Take(minIndexCount).Select(t => t.MatchMeasure).Average();
                if (processedMatchModelList[minIndexCount].MatchMeasure / avg >= AlgorithmParameter.SubParagraph_LastMatchModel_Ratio_ThreshHold)
                {
                    minIndexCount++;
                }
            }

            // Caps the entry count at the number of windows actually kept.
            var takePhraseCount = minIndexCount < processedMatchModelList.Count ? minIndexCount : processedMatchModelList.Count;

            // Reordered by position so the cutting loop can walk from the rightmost window
            // leftwards.
            var takeSubParagraphModelList = new List<SubParagraphMatchModel>(processedMatchModelList.Take(takePhraseCount).OrderBy(t => t.LeftIndex));

            var addPeakRangeList = new List<PeakMatchRange>();
            // Walks right to left and stops before index 0, so the leftmost entry stays in
            // mainRange. Example: main 0..25 with lefts 2, 10, 18 yields 18..25, then 10..17, and
            // mainRange ends as 0..9.
            for (int i = takePhraseCount - 1; i > 0; i--)
            {
                PeakMatchRange range = new PeakMatchRange();
                range.MinIndex = takeSubParagraphModelList[i].LeftIndex;
                range.MaxIndex = mainRange.MaxIndex;
                // Shrinking mainRange here makes the next, further-left range end just before this
                // one starts.
                mainRange.MaxIndex = range.MinIndex - 1;
                range.ParagraphName = mainRange.ParagraphName;
                range.Peak = range.MinIndex;
                range.State = mainRange.State;
                addPeakRangeList.Add(range);
            }

            // Ranges were built right to left; they are registered in ascending start order.
            foreach (var item in addPeakRangeList.OrderBy(t => t.MinIndex))
            {
                AddRange(item);
            }
        }

        /// <summary>
        /// Returns quietly when there is no education match, no range group or no group with a
        /// confirmed leaf; throws when the first such group holds more than one leaf.
        /// </summary>
        private void DivideEducation()
        {
            var educationMatchSet = paragraphMatchList.Where(t => string.Equals(t.ParagraphName, ResumeParagraph.Education_Paragraph, StringComparison.OrdinalIgnoreCase));
            if (educationMatchSet.Count() == 0)
            {
                return;
            }

            ParagraphMatch educationMatch = educationMatchSet.First();
            if (educationMatch.RangeGroupList.Count == 0)
            {
                return;
            }

            // Only the first group that contains a confirmed leaf is divided.
            var hasConfirmedRangeGroupSet = educationMatch.RangeGroupList.Where(t => t.LeafRangeList.Any(r => r.State == RangeState.Confirmed));
            if (hasConfirmedRangeGroupSet.Count() == 0)
            {
                return;
            }

            var hasConfirmedRangeGroup = hasConfirmedRangeGroupSet.First();
            if (hasConfirmedRangeGroup.LeafRangeList.Count != 1)
            {
                throw new ArgumentException("主段 Range 数量有误");
            }

            DivideEducationMainRange(hasConfirmedRangeGroup.LeafRangeList[0]);
        }

        /// <summary>
        /// 把学习经历分开
        /// </summary>
        private void DivideEducationMainRange(PeakMatchRange mainRange)
        {
            // Both maps are computed here because FieldPhraseMap is read by every later step,
            // including the pattern search's fallback path.
            mainRange.CalculateMaxMapGroup(this.phraseList);
            mainRange.CalculatePhraseFieldMap(this.phraseList);

            //尝试寻找DateRangeDateSchool模式
            List<Phrase> newPhraseList = new List<Phrase>(this.phraseList.Where((Phrase p, int i) => (i >= mainRange.MinIndex) && (i <= mainRange.MaxIndex)));
            List<KeyValuePair<int, int>> matchRangeList = null;
            // Date appears twice, presumably as start and end dates of one entry; Major is matched
            // when present but not required.
            List<string> mustMatchedFieldList = new List<string>(new string[] { "Date", "Date", "School" });
            HashSet<string> optimalMatchedFieldSet = new HashSet<string>(new string[] { "Major" });
            string[] patternProbability = PatternReconizer.GetPattern(newPhraseList, mustMatchedFieldList, optimalMatchedFieldSet, mainRange.MinIndex, out matchRangeList);

            if (patternProbability == null)
            {
                // Second attempt swaps the roles: Major becomes required and School optional.
                mustMatchedFieldList = new List<string>(new string[] { "Date", "Date", "Major" });
                optimalMatchedFieldSet = new HashSet<string>(new string[] { "School" });
                patternProbability = PatternReconizer.GetPattern(newPhraseList, mustMatchedFieldList, optimalMatchedFieldSet, mainRange.MinIndex, out matchRangeList);
            }

            // A recognised pattern supplies the split ranges directly, and the frequency-based
            // path is skipped.
            if (patternProbability != null)
            {
                DoDivideByPatternRanges(mainRange, matchRangeList);
                return;
            }


            double avgFrequent = 0;
            // Null means no field repeats often enough to suggest several entries, so the range is
            // left whole.
            List<string> rangeDuplicateFieldList = CalculateDuplicateFieldList(mainRange, out avgFrequent);
            if (rangeDuplicateFieldList == null)
            {
                return;
            }

            // From here the steps match DoDivideByMatchModel; see its comments for the selection
            // and cutting rules.
            var resDic = CalculateModelMatchMeasure(mainRange, rangeDuplicateFieldList);

            var maxSubParagraphDic = new Dictionary<int, SubParagraphMatchModel>();
            var maxSubParagraphModelList = new List<SubParagraphMatchModel>();

            foreach (var key in resDic.Keys)
            {
                if (resDic[key].Count > 0)
                {
                    maxSubParagraphDic[key] = resDic[key].OrderByDescending(t => t.MatchMeasure).First();
                    if (!maxSubParagraphModelList.Contains(maxSubParagraphDic[key]))
                    {
                        maxSubParagraphModelList.Add(maxSubParagraphDic[key]);
                    }

                }

            }
            maxSubParagraphModelList = new List<SubParagraphMatchModel>(maxSubParagraphModelList.OrderByDescending(t => t.MatchMeasure));

            int minIndexCount = (int)Math.Floor(avgFrequent);

            List<SubParagraphMatchModel> processedMatchModelList = new List<SubParagraphMatchModel>();
            HashSet<int> processedIndexList = new HashSet<int>();
            for (int i = 0; i < maxSubParagraphModelList.Count; i++)
            {
                var item = maxSubParagraphModelList[i];
                bool add = true;
                for (int j = item.LeftIndex; j <= item.RightIndex; j++)
                {
                    if (processedIndexList.Contains(j))
                    {
                        add = false;
                        break;
                    }
                }
                if (add)
                {
                    processedMatchModelList.Add(item);
                    for (int j = item.LeftIndex; j <= item.RightIndex; j++)
                    {
                        processedIndexList.Add(j);
                    }
                }
            }
            processedMatchModelList = new List<SubParagraphMatchModel>(processedMatchModelList.OrderByDescending(t => t.MatchMeasure));

            if (processedMatchModelList.Count > minIndexCount)
            {
                double avg = processedMatchModelList.Take(minIndexCount).Select(t => t.MatchMeasure).Average();
                if (processedMatchModelList[minIndexCount].MatchMeasure / avg >= AlgorithmParameter.SubParagraph_LastMatchModel_Ratio_ThreshHold)
                {
                    minIndexCount++;
                }
            }

            var takePhraseCount = minIndexCount < processedMatchModelList.Count ? minIndexCount : processedMatchModelList.Count;

            var takeSubParagraphModelList = new List<SubParagraphMatchModel>(processedMatchModelList.Take(takePhraseCount).OrderBy(t => t.LeftIndex));

            var addPeakRangeList = new List<PeakMatchRange>();
            for (int i = takePhraseCount - 1; i > 0; i--)
            {
                PeakMatchRange range = new PeakMatchRange();
                range.MinIndex = takeSubParagraphModelList[i].LeftIndex;
                range.MaxIndex = mainRange.MaxIndex;
                mainRange.MaxIndex = range.MinIndex - 1;
                range.ParagraphName = mainRange.ParagraphName;
                range.Peak = range.MinIndex;
                range.State = mainRange.State;
                addPeakRangeList.Add(range);
            }

            foreach (var item in addPeakRangeList.OrderBy(t => t.MinIndex))
            {
                AddRange(item);
            }
        }

        /// <summary>
        /// 计算每个短语下标作为左边界，与相应能够最大匹配模式的结果
        /// </summary>
        /// <param name="mainRange">主段</param>
        /// <param name="matchFieldList">重复的字段列表</param>
        /// <returns></returns>
        private Dictionary<int, List<SubParagraphMatchModel>> CalculateModelMatchMeasure(PeakMatchRange mainRange, List<string> matchFieldList)
        {
            // For each start index in the range, scores windows of growing length against the
            // repeated fields, keeps the best one, and files it under every phrase index it
            // covers. DivideEducationMainRange and DoDivideByMatchModel then pick the best window
            // per phrase from the result.
            var fieldPhraseMap = mainRange.FieldPhraseMap;
            var indexMatchedDic = new Dictionary<int, double>();

            for (int index = mainRange.MinIndex; index <= mainRange.MaxIndex; index++)
            {
                indexMatchedDic[index] = 0;
            }

            //计算已经匹配的短语下标
            foreach (var field in matchFieldList)
            {
                if (fieldPhraseMap.ContainsKey(field))
                {
                    foreach (var pair in fieldPhraseMap[field])
                    {
                        if (indexMatchedDic.ContainsKey(pair.Key) && pair.Value >= AlgorithmParameter.FieldDuplicate_Confirm_Probability)
                        {
                            indexMatchedDic[pair.Key] = 1;
                        }
                    }
                }
            }

            // Maps each phrase index to the single field it was assigned, whatever its
            // probability; a phrase listed under two fields throws.
            var indexFieldDic = new Dictionary<int, string>();

            foreach (var field in matchFieldList.Distinct())
            {
                foreach (var pair in fieldPhraseMap[field])
                {
                    if (!indexFieldDic.ContainsKey(pair.Key))
                    {
                        indexFieldDic.Add(pair.Key, field);
                    }
                    else
                    {
                        throw new ArgumentException("一个短语不应被映射为多个字段");
                    }
                }
            }

            // Same entries rebuilt in ascending phrase order for CalculateMatchMeasure.
            var tmpIndexFieldDic = new Dictionary<int, string>();
            foreach (var pair in indexFieldDic.OrderBy(t => t.Key))
            {
                tmpIndexFieldDic.Add(pair.Key, pair.Value);
            }



            var resDic = new Dictionary<int, List<SubParagraphMatchModel>>();

            for (int i = mainRange.MinIndex; i <= mainRange.MaxIndex; i++)
            {
                var tmpResultModelList = new List<SubParagraphMatchModel>();
                // Window lengths run up to twice the number of repeated fields. Example: 4 fields
                // give windows of 1 to 8 phrases.
                for (int len = 0; len < matchFieldList.Count * 2; len++)
                {
                    var leftIndex = i;
                    // Near the end of the range the right edge is clipped, so several lengths can
                    // yield the same window.
                    var rightIndex = i + len <= mainRange.MaxIndex ? i + len : mainRange.MaxIndex;
                    var tmpModel = new SubParagraphMatchModel();
                    tmpModel.LeftIndex = leftIndex;
                    tmpModel.RightIndex = rightIndex;
                    tmpModel.MatchFieldList = matchFieldList;
                    tmpModel.CalculateMatchMeasure(tmpIndexFieldDic);
                    tmpResultModelList.Add(tmpModel);
                }

                // OrderByDescending is stable, so on equal scores the shortest window wins.
                var maxModel = tmpResultModelList.OrderByDescending(t => t.MatchMeasure).First();

                for (int ind = maxModel.LeftIndex; ind <= maxModel.RightIndex; ind++)
                {
                    if (!resDic.ContainsKey(ind))
                    {
                        resDic.Add(ind, new List<SubParagraphMatchModel>());
                    }
                    resDic[ind].Add(maxModel);
                }
            }

            return resDic;
        }

        private List<double> CalculateFieldDensityList(PeakMatchRange mainRange, List<string> duplicateFieldList)
        {
            var fieldPhraseMap = mainRange.FieldPhraseMap;
            var indexMatchedDic = new Dictionary<int, double>();
            foreach (var field in fieldPhraseMap)
            {
                foreach (var item in field.Value)
                {
                    if (item.Value >= AlgorithmParameter.FieldDuplicate_Confirm_Probability)
                    {
                        indexMatchedDic.Add(item.Key, item.Value);
                    }
                }
            }

            List<double> probabilityList = new List<double>();
            for (int i = mainRange.MinIndex; i <= mainRange.MaxIndex; i++)
            {
                if (indexMatchedDic.ContainsKey(i))
                {
                    probabilityList.Add(1);
                }
                else
                {
                    probabilityList.Add(0);
                }
            }
            probabilityList = LowPassFilter(LowPassFilter(probabilityList));
            return null;
        }

        /// <summary>
        /// Writes each list to directory\name.txt, one value per line, replacing any existing file;
        /// the first IOException is logged and the remaining lists are not written.
        /// </summary>
        static void OutputLists(Dictionary<string, List<double>> dic, string directory)
        {
            foreach (var name in dic.Keys)
            {
                string path = directory + "\\" + name + ".txt";
                var list = dic[name];
                try
                {
                    // Create a new file    
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    StreamWriter sw = new StreamWriter(new FileStream(path, FileMode.CreateNew));
                    foreach (var item in list)
                    {
                        sw.WriteLine(item);
                    }
                    sw.Close();
                }
                catch (IOException ex)
                {
                    LogHelper.AddLog(ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Five-point moving average; a neighbour outside the list is replaced by the centre value.
        /// Example: [1, 0, 0] at index 0 uses indexes 0, 0, 0, 1, 2 and gives 0.6.
        /// </summary>
        static List<double> LowPassFilter(List<double> probabilityList)
        {
            List<double> ret = new List<double>();
            for (int i = 0; i < probabilityList.Count; i++)
            {
                ret.Add((
                    probabilityList[i - 2 < 0 ? i : i - 2] +
                    probabilityList[i - 1 < 0 ? i : i - 1] +
                    probabilityList[i] +
                    probabilityList[i + 2 > probabilityList.Count ? i : i + 1] +
                    probabilityList[i + 3 > probabilityList.Count ? i : i + 2]) / 5
                );
            }
            return ret;
        }

        /// <summary>
        /// 返回主段里重复出现、出现频率接近平均频率的字段（每个字段按其在主段中出现的次数重复）
        /// </summary>
        private List<string> CalculateDuplicateFieldList(PeakMatchRange mainRange, out double avgFrequent)
        {
            var fieldPhraseMap = new Dictionary<string, List<KeyValuePair<int, double>>>();

            // The paragraph's own key field and any field whose name contains Other are excluded,
            // since they do not mark individual entries.
            string mainField = ParagraphKeys.ParagraphKeyDic[mainRange.ParagraphName];
            foreach (var item in mainRange.FieldPhraseMap)
            {
                if (item.Value.Count > 0 && !string.Equals(item.Key, mainField, StringComparison.OrdinalIgnoreCase) && !item.Key.Contains("Other"))
                {
                    fieldPhraseMap.Add(item.Key, item.Value);
                }
            }

            Dictionary<string, double> fieldFrequentDic = new Dictionary<string, double>();
            foreach (var field in fieldPhraseMap.Keys)
            {
                // Only phrases at or above the confirm probability count as occurrences.
                int count = fieldPhraseMap[field].Where(t => t.Value >= AlgorithmParameter.FieldDuplicate_Confirm_Probability).Count();
                if (count > 0)
                {
                    fieldFrequentDic.Add(field, count);
                }
            }
            // No confirmed field at all: report zero frequency and leave the range undivided.
            if (fieldFrequentDic.Count == 0)
            {
                avgFrequent = 0;
                return null;
            }
            else
            {
                Dictionary<string, double> ratioDic = new Dictionary<string, double>();
                foreach (var item in fieldFrequentDic)
                {
                    // Ratio is confirmed occurrences divided by how often the field appears in the
                    // range's FieldList, which estimates the number of entries. Example: 6
                    // confirmed Date phrases with Date listed twice gives 3.
                    ratioDic.Add(item.Key, item.Value / mainRange.FieldList.Where(t => string.Equals(t, item.Key)).Count());
                }

                avgFrequent = ratioDic.Select(t => t.Value).Average();
                Dictionary<string, double> freqFactorDic = new Dictionary<string, double>();
                // With more than two fields, the field deviating most from the mean is dropped if
                // it is off by more than 0.2, and the mean is recomputed. Example: ratios 3, 3,
                // 2.9, 1.5 average 2.6; the 1.5 field (off by 1.1) is dropped, and the mean
                // becomes about 2.97.
                if (fieldFrequentDic.Count() > 2)
                {
                    foreach (var item in ratioDic)
                    {
                        freqFactorDic.Add(item.Key, Math.Abs(item.Value - avgFrequent));
                    }
                    var max = freqFactorDic.OrderByDescending(t => t.Value).First();
                    if (max.Value > 0.2)
                    {
                        ratioDic.Remove(max.Key);
                        if (fieldFrequentDic.Count() > 4)
                        {
                            max = freqFactorDic.OrderByDescending(t => t.Value).Last();
                            if (max.Value > 0.2)
                            {
                                ratioDic.Remove(max.Key);
                            }
                        }
                        avgFrequent = ratioDic.Select(t => t.Value).Average();
                    }
                    freqFactorDic = new Dictionary<string, double>();
                }

                // Too few estimated entries to justify dividing.
                if (avgFrequent < AlgorithmParameter.Duplicate_ThreshHold_DivideSubParagraph)
                {
                    return null;
                }

                foreach (var item in ratioDic)
                {
                    freqFactorDic.Add(item.Key, Math.Abs(item.Value - avgFrequent));
                }

                // Keeps the fields closest to the mean: up to three, or all but one when more than
                // three remain.
                int takeCount = 3;
                if (freqFactorDic.Count > 3)
                {
                    takeCount = freqFactorDic.Count - 1;
                }

                var avf = new List<string>(freqFactorDic.OrderBy(t => t.Value).Take(takeCount).Select(t => t.Key));

                var res = new List<string>();
                foreach (var field in avf)
                {
                    int count = 0;
                    // Each kept field is repeated as often as it appears in FieldList, so the
                    // result mirrors one entry's field layout, e.g. Date, Date, School, Major.
                    while (count < mainRange.FieldList.Where(t => string.Equals(t, field)).Count())
                    {
                        res.Add(field);
                        count++;
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// 删除ParagraphMatch中的range
        /// </summary>
        private void RemoveRange(PeakMatchRange range)
        {
            // First throws if no paragraph match has this name or no group of it holds the range.
            PeakMatchRangeGroup parentGroup = paragraphMatchList.Where(t => string.Equals(t.ParagraphName, range.ParagraphName, StringComparison.OrdinalIgnoreCase)).First().RangeGroupList.Where(t => t.LeafRangeList.Contains(range)).First();
            // 如果是第一个或最后一个
            if (parentGroup.LeafRangeList.Last() == range || parentGroup.LeafRangeList.First() == range)
            {
                // 如果删掉之后，数量等于0，则还要删掉父亲
                parentGroup.LeafRangeList.Remove(range);
                range.Parent = null;
                if (parentGroup.LeafRangeList.Count == 0)
                {
                    RemoveRangeGroup(parentGroup);
                    return;
                }
                // Removing an edge leaf keeps the group intact, so only the linked range list is
                // rebuilt.
                this.linkedRangeList = getLinkedRangeList();
                return;
            }

            // 否则属于内部，删了它，要分裂
            List<PeakMatchRange> leftRangeList = new List<PeakMatchRange>(
                parentGroup.LeafRangeList.Where(r => r.MinIndex < range.MinIndex)
                );
            // Leaves are split by start index around the removed range, which itself falls in
            // neither list.
            List<PeakMatchRange> rightRangeList = new List<PeakMatchRange>(
                parentGroup.LeafRangeList.Where(r => r.MinIndex > range.MinIndex)
                );
            PeakMatchRangeGroup newLeftGroup = new PeakMatchRangeGroup(parentGroup.ParagraphName, leftRangeList);
            PeakMatchRangeGroup newRightGroup = new PeakMatchRangeGroup(parentGroup.ParagraphName, rightRangeList);

            // The old group is replaced by the two halves, left before right.
            RemoveRangeGroup(parentGroup);
            AddRangeGroup(newLeftGroup);
            AddRangeGroup(newRightGroup);
        }

    }
}
