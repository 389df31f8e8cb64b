/*
 * Divides each Education range in linkedRangeList into consecutive sub-ranges, one per repeated
 * item the phrases suggest. DivideEducation picks the Education ranges, keeps whole (when there
 * are several) those that follow a Cultural range and hold no date, reads two thresholds from
 * appSettings and calls DK_DivideParagraphMainRange_Edu for each remaining range. That method
 * records where supported fields occur in the shared phraseList and takes the occurrence count
 * shared by the most fields as the item count, switching to the number of time ranges when schools
 * or degrees sit between them. It then hands each item its share of those positions as anchors,
 * turns the anchors into cut points, and passes the inclusive sub-ranges and anchor maps to
 * DoDivideByPatternRangesAndDoTag.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.PhraseMarker;
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.ParagraphCommon;
using Daldezo.ResumeParse.Common.Util;


namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    using ParagraphKeys = Daldezo.ResumeParse.NewResumeParser.ParagraphCommon.ParagraphKeys;
    partial class ResumeTreeMatch
    {

        //对教育经历的大段的切分
        private void DivideEducation()
        {
            // PreProcessInternExperience runs first, before the Education ranges are collected;
            // the collected ranges are then divided one by one in list order.
            PreProcessInternExperience();

            #region 找出需要切分的Education大段

            List<LinkedListNode<ParagraphRange>> tmpRangeList = new List<LinkedListNode<ParagraphRange>>();
            for (var node = linkedRangeList.First; node != null; node = node.Next)
            {
                if (node.Value.ParagraphName == ParagraphNameDefinition.Education)
                    tmpRangeList.Add(node);
            }

            // With a single Education range nothing is filtered. With several, an Education range
            // directly after a Cultural range that has no date range is set to Paragraph state, so
            // it is kept whole.
            if (tmpRangeList.Count > 1)
            {
                //紧跟在Cultural大段后且没有日期区域的Education大段不再切分
                IEnumerable<LinkedListNode<ParagraphRange>> culturalNextList =
                    tmpRangeList.Where(n =>
                        n.Previous != null && n.Previous.Value.ParagraphName == ParagraphNameDefinition.Cultural);
                foreach (LinkedListNode<ParagraphRange> node in culturalNextList)
                {
                    if (node.Value.GetDateRanges(text.ToPhraseList(), true).Count == 0)
                    {
                        node.Value.State = RangeState.Paragraph;
                    }
                }

                List<LinkedListNode<ParagraphRange>> unprocessedList =
                    tmpRangeList.FindAll(n => n.Value.State != RangeState.Paragraph);
                // Only ranges not in Paragraph state are divided. If the filter left none, the
                // last range that follows a Cultural range is reset to UnProcessed and divided
                // anyway, so at least one Education range goes on; culturalNextList is a lazy
                // query and is evaluated again by each Last() call.
                if (unprocessedList.Count == 0)
                {
                    culturalNextList.Last().Value.State = RangeState.UnProcessed;
                    unprocessedList.Add(culturalNextList.Last());
                }
                tmpRangeList = unprocessedList;
            }

            #endregion

            // Field keys whose phrases may act as division anchors, in priority order; where
            // counts tie below, the first matching field in this order decides.
            List<string> supportFieldList = new List<string>()
            {
                ParagraphPhraseFieldKey.FieldKeyPosition,
                ParagraphPhraseFieldKey.FieldKeyOrganization,
                ParagraphPhraseFieldKey.FieldKeySubject,
                ParagraphPhraseFieldKey.FieldKeyDegree,
                ParagraphPhraseFieldKey.FieldKeyProject,
                ParagraphPhraseFieldKey.FieldKeyJobDescription,
                ParagraphPhraseFieldKey.FieldKeyCourse,
                ParagraphPhraseFieldKey.FieldTime
            };
            
            // A missing appSettings key converts to 0. These two values replace the method's own
            // defaults of 5 and 0.5 on every call made here.
            double probabilityThreshld = Convert.ToDouble(ConfigurationManager.AppSettings["PhraseDefaultProbability"]);

            int divideThershold = Convert.ToInt32(ConfigurationManager.AppSettings["DivideThreshold"]);

            // Each range is divided on its own. An exception from the first attempt leads to one
            // identical retry; an exception from the retry leaves DivideEducation.
            foreach (LinkedListNode<ParagraphRange> node in tmpRangeList)
            {
                try
                {
                    DK_DivideParagraphMainRange_Edu(node.Value, supportFieldList, divideThershold, probabilityThreshld);
                }
                catch (Exception)
                {
                    DK_DivideParagraphMainRange_Edu(node.Value, supportFieldList, divideThershold, probabilityThreshld);
                }
                
            }
        }

        //对某个大段的切分;List<string> supportFieldList 用来支持切分的 必须被切分开的文本段，按优先级排序
        private void DK_DivideParagraphMainRange_Edu(ParagraphRange mainRange, List<string> surportFieldList, int divideThershold = 5, double probabilityThreshld = 0.5)
        {
            // Null or empty input returns without dividing. Otherwise the method finds field
            // positions, infers the item count in strongFieldNumber, assigns anchors per item,
            // derives cut points and hands the resulting sub-ranges on.
            if (mainRange == null || surportFieldList == null || surportFieldList.Count == 0)
            {
                return;
            }
            // A range whose Max - Min is below divideThershold and that holds fewer than two date
            // ranges stays whole. Example: Min 10, Max 13, threshold 5 and one date: 13 - 10 = 3 <
            // 5, so the method returns.
            if ((mainRange.MaxIndex - mainRange.MinIndex < divideThershold) &&
                mainRange.GetDateRanges(phraseList, true).Count < 2)
            {
                return;
            }

            //直接观察得到 能够出现的 最大项数
            int strongFieldNumber = -1;

            //切分标记, 带上大段起始位置
            string[] special = new string[] { "", mainRange.MinIndex.ToString() };

            //能出现的 项数最大的那些文本段之 组合
            List<string> classicTagGroup = new List<string>();

            //"直接观察"里面需要的 暂时存储的变量
            List<List<int>> tmpIntList;

            List<string> tmpGrammarSupportList, tmpGrammarUnsupportList;
            List<Dictionary<int, string>> bestPosDicList = null;
            List<KeyValuePair<int, int>> tmpFieldCountList;
            List<int> indexTuples = new List<int>();

            // Positions of each supported field inside the range. For FieldTime the list holds
            // start and end indexes in pairs, so its count is twice the number of time ranges.
            Dictionary<string, List<int>> fieldMapIndexList = new Dictionary<string, List<int>>();
            //按 文本域名 记录 文本域出现的 数量
            Dictionary<string, int> fieldCounter;

            int temporaryMaxCount, bestSchoolIndex;
            temporaryMaxCount = -1;
            bestSchoolIndex = -1;

            List<string> tpFlist;
            Dictionary<int, int> fieldCountCounter;
            int tempInt;
            bool isOverlapped;
            string fieldName;

            tmpIntList = new List<List<int>>();
            // The support list is split into keys that contain FiledKeyBasic or equal
            // FiedlTimeGrammar, and all other keys; the second list replaces surportFieldList in
            // the special case below.
            tmpGrammarSupportList = surportFieldList.Where(op => op.Contains(ParagraphPhraseFieldKey.FiledKeyBasic) || op.Equals(ParagraphPhraseFieldKey.FiedlTimeGrammar)).ToList();
            tmpGrammarUnsupportList = surportFieldList.Where(op => !(op.Contains(ParagraphPhraseFieldKey.FiledKeyBasic) || op.Equals(ParagraphPhraseFieldKey.FiedlTimeGrammar))).ToList();
            tmpFieldCountList = new List<KeyValuePair<int, int>>();
            foreach (string field in surportFieldList)
            {
                fieldMapIndexList.Add(field, new List<int>());
            }
            //记录大段内各文本域出现的位置, 时间段记录起止位置
            for (int i = mainRange.MinIndex; i <= mainRange.MaxIndex; i++)
            {
                // A phrase with a positive TimeRangeMappedEnd starts a time range, and its start
                // and end are stored as a pair. Phrases with TimeRangeMappedStart of 0 or more lie
                // inside a range and are skipped below, so each time range is recorded once.
                if (phraseList[i].TimeRangeMappedEnd > 0)
                {
                    if (fieldMapIndexList.ContainsKey(ParagraphPhraseFieldKey.FieldTime))
                    {
                        fieldMapIndexList[ParagraphPhraseFieldKey.FieldTime].Add(i);
                        fieldMapIndexList[ParagraphPhraseFieldKey.FieldTime].Add(phraseList[i].TimeRangeMappedEnd);
                    }
                }
                else
                {
                    fieldName = phraseList[i].FieldName;
                    if (phraseList[i].TimeRangeMappedStart < 0 && !fieldName.Equals(ParagraphPhraseFieldKey.FieldTime))
                    {
                        // Course detail phrases count as Course occurrences.
                        if (fieldName == ParagraphPhraseFieldKey.FieldKeyCourseDetail)
                        {
                            fieldName = ParagraphPhraseFieldKey.FieldKeyCourse;
                        }
                        // Fields outside the support list, and phrases whose probability is below
                        // the threshold, are ignored.
                        if (fieldMapIndexList.ContainsKey(fieldName) && !(phraseList[i].FieldProbability < probabilityThreshld))
                        {
                            if (!fieldName.Equals(ParagraphPhraseFieldKey.FieldKeyCourse) || !fieldName.StartsWith(ParagraphPhraseFieldKey.FieldKeyCoursePrefix))
                            {
                                // Only the first phrase of a run of the same field is kept:
                                // Organization at 10, 11 and 14 gives 10 and 14, because 11
                                // directly follows 10.
                                if (fieldMapIndexList[fieldName].Count < 1 || fieldMapIndexList[fieldName].Last() + 1 < i)
                                {
                                    fieldMapIndexList[fieldName].Add(i);
                                }
                            }
                        }
                    }
                }
            }


            // Occurrence count per field; FieldTime counts two per time range here.
            fieldCounter = new Dictionary<string, int>();
            foreach (string field in surportFieldList)
            {
                fieldCounter.Add(field, fieldMapIndexList[field].Count);
            }

            #region 包含时间文本段项数最大的组合
            // For occurring grammar-supported fields other than Degree, fieldCountCounter maps an
            // occurrence count to how many fields share it, and temporaryMaxCount becomes a phrase
            // index: the latest last occurrence among them. Example: counts Position 3, Subject 3,
            // Course 2 give {3: 2, 2: 1}.
            temporaryMaxCount = -1;
            tempInt = 0;
            tpFlist = new List<string>();
            fieldCountCounter = new Dictionary<int, int>();

            foreach (string i in tmpGrammarSupportList)
            {
                if (fieldCounter[i] == 0 || i.Equals(ParagraphPhraseFieldKey.FieldKeyDegree)) continue;
                temporaryMaxCount = temporaryMaxCount > fieldMapIndexList[i].Last()
                    ? temporaryMaxCount
                    : fieldMapIndexList[i].Last();
                tpFlist.Add(i);
                tempInt = fieldCounter[i];
                if (fieldCountCounter.ContainsKey(tempInt))
                {
                    fieldCountCounter[tempInt]++;
                }
                else
                {
                    fieldCountCounter.Add(tempInt, 1);
                }
            }
            #endregion

            // The item count is the occurrence count shared by the most fields; {3: 2, 2: 1} gives
            // 3. No qualifying field gives 0.
            if (fieldCountCounter.Count == 0)
            {
                strongFieldNumber = 0;
            }
            else
            {
                tempInt = fieldCountCounter.Max(op => op.Value);
                tmpFieldCountList = fieldCountCounter.Where(op => op.Value == tempInt).ToList();

                if (tmpFieldCountList.Count == 1)
                {
                    strongFieldNumber = tmpFieldCountList[0].Key;
                }
                else
                {
                    // On a tie, the first field in tpFlist whose count divides the Degree count
                    // wins. Example: tied fields counting 3 then 2 with Degree 4: 4 % 3 is not 0
                    // but 4 % 2 is, so 2. Counts here are above 0, so the modulo never divides by
                    // zero. Failing that, the first field in tpFlist decides.
                    if (surportFieldList.Contains(ParagraphPhraseFieldKey.FieldKeyDegree)
                        && fieldCounter[ParagraphPhraseFieldKey.FieldKeyDegree] > 0)
                    {
                        foreach (string i in tpFlist)
                        {
                            if (fieldCounter[ParagraphPhraseFieldKey.FieldKeyDegree] % fieldCounter[i] == 0)
                            {
                                strongFieldNumber = fieldCounter[i];
                                break;
                            }
                        }
                    }
                    if (strongFieldNumber < 0)
                    {
                        strongFieldNumber = fieldCounter[tpFlist[0]];

                    }
                }

            }
            int nearDistance = 5;
            //时间文本段只出现一次且靠近大段开头时, 改用非时间文本段来切分
            bool isSpecialCase = false;
            // One item so far, and the latest grammar-field occurrence lies fewer than 5 phrases
            // past the range start while the rest of the range is at least as long as that head.
            // Example: Min 10, temporaryMaxCount 12, Max 30: 12 - 10 = 2 < 5 and 30 - 12 = 18 >=
            // 1. The count is then redone using only the non-grammar fields.
            if (((strongFieldNumber == 1)) && (tpFlist.Count > 0) && (temporaryMaxCount > -1)
                && (temporaryMaxCount - mainRange.MinIndex < nearDistance)
                && (mainRange.MaxIndex - temporaryMaxCount >= temporaryMaxCount - mainRange.MinIndex - 1))
            {
                isSpecialCase = true;
                surportFieldList = tmpGrammarUnsupportList;
            }
            // A count of 0 or 1 is recomputed over surportFieldList, now with FieldTime counted
            // once per time range (its index count halved).
            if ((strongFieldNumber == 0) || (strongFieldNumber == 1))
            {
                fieldCountCounter.Clear();
                tpFlist.Clear();
                foreach (string i in surportFieldList)
                {
                    if (fieldCounter[i] > 0)
                    {

                        if (i == ParagraphPhraseFieldKey.FieldTime)
                        {

                            tempInt = fieldCounter[i] / 2;
                        }
                        else
                        {
                            tempInt = fieldCounter[i];
                        }

                        if (fieldCountCounter.ContainsKey(tempInt))
                        {
                            fieldCountCounter[tempInt]++;
                        }
                        else
                        {
                            fieldCountCounter.Add(tempInt, 1);
                        }
                        tpFlist.Add(i);
                    }
                }
                if (fieldCountCounter.Count > 0)
                {
                    tempInt = fieldCountCounter.Max(op => op.Value);
                    tmpFieldCountList.Clear();
                    tmpFieldCountList = fieldCountCounter.Where(op => op.Value == tempInt).ToList();
                    // On a tie, the time-range count wins if its frequency is the maximum;
                    // otherwise the first field in tpFlist whose count has the maximum frequency.
                    // When no field occurs, -1 is set, which ends the method below.
                    if (tmpFieldCountList.Count > 1)
                    {
                        if (tpFlist.Contains(ParagraphPhraseFieldKey.FieldTime) && fieldCountCounter[fieldCounter[ParagraphPhraseFieldKey.FieldTime] / 2] == tempInt)
                        {
                            strongFieldNumber = fieldCounter[ParagraphPhraseFieldKey.FieldTime] / 2;
                        }
                        else
                        {
                            int divisor;
                            foreach (string i in tpFlist)
                            {
                                if (i == ParagraphPhraseFieldKey.FieldTime)
                                {
                                    divisor = 2;
                                }
                                else
                                {
                                    divisor = 1;
                                }

                                if (fieldCounter[i] > 0 && fieldCountCounter[fieldCounter[i]
                                    / divisor] == tempInt)
                                {
                                    strongFieldNumber = fieldCounter[i] / divisor;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        strongFieldNumber = tmpFieldCountList[0].Key;
                    }
                }
                else
                {
                    strongFieldNumber = -1;
                }
            }

            #region 只有一项时, 若时间段之间大多出现学校或学历, 则按时间段数切分
            // With one item and at least two time ranges (four indexes), the gap after each
            // range's end is checked for a school or degree: up to the next range's start, and for
            // the last range up to the range end unless the range ends there. If at least 0.3 of
            // the index count (0.6 of the range count) of gaps match, the item count becomes the
            // number of time ranges. Example: 3 ranges give 6 indexes, so 2 of at most 3 gaps must
            // match.
            if (strongFieldNumber == 1 && fieldMapIndexList.ContainsKey(ParagraphPhraseFieldKey.FieldTime) && fieldMapIndexList[ParagraphPhraseFieldKey.FieldTime].Count > 0)
            {
                List<int> tmpList = fieldMapIndexList[ParagraphPhraseFieldKey.FieldTime];//时间段起止位置
                if (tmpList.Count > 3)
                {
                    List<KeyValuePair<int, int>> tmpTuples = new List<KeyValuePair<int, int>>();



                    // Builds the pairs (end of range i, start of range i+1); only indexes strictly
                    // between the two are scanned.
                    for (int i = 0; i < tmpList.Count / 2 - 1; i++)
                    {
                        tmpTuples.Add(new KeyValuePair<int, int>(tmpList[2 * i + 1], tmpList[2 * (i + 1)]));
                    }
                    if (tmpList.Last() != mainRange.MaxIndex)
                    {
                        tmpTuples.Add(new KeyValuePair<int, int>(tmpList.Last(), mainRange.MaxIndex + 1));
                    }

                    tempInt = 0;
                    for (int i = 0; i < tmpTuples.Count; i++)
                    {
                        for (int j = tmpTuples[i].Key + 1; j < tmpTuples[i].Value; j++)
                        {
                            
                            // Each gap counts once, at its first school or degree match.
                            if (TextPhraseMarker.ContainSchool(phraseList[j].TrimContent) != null
                                || TextPhraseMarker.ContainDegree(phraseList[j].TrimContent) != null)
                            {
                                tempInt++;
                                break;
                            }
                        }
                    }
                    if (((0.3 * tmpList.Count) <= tempInt))
                    {
                        strongFieldNumber = tmpList.Count / 2;
                    }

                }
            }
            
            #endregion

            // Fewer than two items leaves nothing to divide, and the range stays as it is.
            if (strongFieldNumber < 2)
            {
                return;
            }
            else
            {
                // Each item gets an anchor map (position to field) and a position list; tmpIntList
                // gathers positions from all accepted fields together.
                bestPosDicList = new List<Dictionary<int, string>>();
                for (int i = 0; i < strongFieldNumber; i++)
                {
                    bestPosDicList.Add(new Dictionary<int, string>());
                    tmpIntList.Add(new List<int>());
                }

                //bestPositionDic 保存 每个值域    最佳位置 对应的 项数
                foreach (string i in surportFieldList)
                {
                    // A field serves as anchors only if its count splits evenly into one or two
                    // per item. Its positions are handed out in order, item j taking indexes j*q
                    // through j*q+q-1. Example: 2 items and FieldTime indexes 12, 13, 30, 31 give
                    // item 0 {12, 13} and item 1 {30, 31}.
                    if (fieldCounter[i] > 0 && fieldCounter[i] % strongFieldNumber == 0 && fieldCounter[i] / strongFieldNumber < 3)
                    {
                        isOverlapped = false;
                        tempInt = fieldCounter[i] / strongFieldNumber;
                        for (int j = 0; j < strongFieldNumber; j++)
                        {
                            for (int k = 0; k < tempInt; k++)
                                tmpIntList[j].Add(fieldMapIndexList[i][k + tempInt * j]);
                        }
                        // If any item's latest position reaches the next item's earliest, counting
                        // all fields added so far, this field's share is removed from every list
                        // and it is not recorded as anchors.
                        for (int j = 0; j < strongFieldNumber - 1; j++)
                        {
                            if (tmpIntList[j].Max() >= tmpIntList[j + 1].Min())
                            {
                                isOverlapped = true;
                                break;
                            }
                        }
                        if (isOverlapped)
                        {
                            for (int j = 0; j < strongFieldNumber; j++)
                            {
                                tmpIntList[j].RemoveRange(tmpIntList[j].Count - tempInt, tempInt);
                            }
                        }
                        else
                        {
                            for (int j = 0; j < strongFieldNumber; j++)
                            {
                                for (int k = 0; k < tempInt; k++)
                                    bestPosDicList[j].Add(fieldMapIndexList[i][k + tempInt * j], i);
                            }
                        }
                    }
                }

                //按最佳位置划分整个大段
                int maxValueThreshrold = 4;
                // When item 0 has more than four anchors, the first item whose sorted anchors show
                // a gap above four is examined. The field names on the smaller side of its widest
                // gap form classicTagGroup, and if the other side has a field outside that group,
                // those fields' anchors are dropped from every item. Only that one item is acted
                // on before the loop stops.
                if (bestPosDicList[0].Count > maxValueThreshrold)
                {
                    for (int i = 0; i < strongFieldNumber; i++)
                    {
                        List<KeyValuePair<int, string>> tuples = bestPosDicList[i].ToList();
                        tuples.Sort(
                            delegate (KeyValuePair<int, string> a, KeyValuePair<int, string> b)
                            {
                                return a.Key.CompareTo(b.Key);
                            });

                        tempInt = 0;
                        int tempMin = 0;
                        bestSchoolIndex = 0;
                        classicTagGroup.Clear();
                        // Finds the widest gap between neighbouring anchors; a later gap of the
                        // same width does not replace an earlier one. Example: anchors 10, 11, 12,
                        // 13, 20 give a gap of 7 at index 4.
                        for (int j = 1; j < tuples.Count; j++)
                        {
                            tempMin = tuples[j].Key - tuples[j - 1].Key;
                            if (tempMin > tempInt)
                            {
                                tempInt = tempMin;
                                bestSchoolIndex = j;
                            }
                        }
                        if (tempInt > maxValueThreshrold)
                        {

                            bool hasOtherField = false;
                            // With index 4 of 5 anchors, 4 > 2, so the tail side, holding only the
                            // anchor at 20, supplies the group.
                            if (bestSchoolIndex > tuples.Count / 2)
                            {
                                for (int j = bestSchoolIndex; j < tuples.Count; j++)
                                {
                                    if (!classicTagGroup.Contains(tuples[j].Value))
                                        classicTagGroup.Add(tuples[j].Value);
                                }
                                for (int j = 0; j < bestSchoolIndex; j++)
                                {
                                    if (!classicTagGroup.Contains(tuples[j].Value))
                                    {
                                        hasOtherField = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < bestSchoolIndex; j++)
                                {
                                    if (!classicTagGroup.Contains(tuples[j].Value))
                                        classicTagGroup.Add(tuples[j].Value);
                                }
                                for (int j = bestSchoolIndex; j < tuples.Count; j++)
                                {
                                    if (!classicTagGroup.Contains(tuples[j].Value))
                                    {
                                        hasOtherField = true;
                                        break;
                                    }
                                }
                            }
                            // If the other side holds only the group's fields, nothing is dropped.
                            if (!hasOtherField)
                            {
                                break;
                            }

                            List<int> removePositonList = new List<int>();
                            for (int j = 0; j < strongFieldNumber; j++)
                            {
                                removePositonList.Clear();
                                foreach (KeyValuePair<int, string> kv in bestPosDicList[j])
                                {
                                    if (classicTagGroup.Contains(kv.Value))
                                    {
                                        removePositonList.Add(kv.Key);
                                    }
                                }
                                foreach (int position in removePositonList)
                                {
                                    bestPosDicList[j].Remove(position);
                                    tmpIntList[j].Remove(position);
                                }
                            }
                            break;
                        }
                    }
                }

                // When item 0's first anchor is the range start, or item 0 has exactly two anchors
                // including a time one, the first item starts at the range start and each later
                // item at its earliest anchor. The closing bound is Max + 1, so the last sub-range
                // ends at Max.
                if ((tmpIntList[0].Min() == mainRange.MinIndex) ||
                    ((tmpIntList[0].Count == 2) && (bestPosDicList[0].ContainsValue(ParagraphPhraseFieldKey.FieldTime))))
                {
                    indexTuples.Add(mainRange.MinIndex);
                    for (int i = 1; i < strongFieldNumber; i++)
                    {
                        indexTuples.Add(tmpIntList[i].Min());
                    }
                    indexTuples.Add(mainRange.MaxIndex + 1);
                }
                else
                {
                    // Otherwise tpFlist collects the fields of the phrases ahead of item 0's first
                    // anchor, a lead-in every item is assumed to share. In the special case the
                    // lead-in starts after the early time text; otherwise it starts at the range
                    // start, leaving out a first phrase whose field is the paragraph's own key.
                    tpFlist.Clear();
                    if (isSpecialCase)
                    {
                        for (int i = temporaryMaxCount + 1; i < tmpIntList[0].Min(); i++)
                        {
                            tpFlist.Add(phraseList[i].FieldName);
                        }
                    }
                    else
                    {
                        if ((mainRange.MinIndex < tmpIntList[0].Min())
                            && (phraseList[mainRange.MinIndex].FieldName
                                != ParagraphKeys.ParagraphKeyDic[mainRange.ParagraphName]))
                        {
                            tpFlist.Add(phraseList[mainRange.MinIndex].FieldName);
                        }
                        for (int i = mainRange.MinIndex + 1; i < tmpIntList[0].Min(); i++)
                        {
                            tpFlist.Add(phraseList[i].FieldName);
                        }
                    }

                    // An empty lead-in gives the same cuts as the anchor-at-start case.
                    if (tpFlist.Count == 0)
                    {
                        indexTuples.Add(mainRange.MinIndex);
                        for (int i = 1; i < strongFieldNumber; i++)
                        {
                            indexTuples.Add(tmpIntList[i].Min());
                        }
                        indexTuples.Add(mainRange.MaxIndex + 1);
                    }
                    else
                    {
                        indexTuples.Add(mainRange.MinIndex);
                        for (int i = 1; i < strongFieldNumber; i++)
                        {

                            // Each later item's cut moves back by the lead-in length, unless that
                            // would land on or before the previous item's last anchor. Example:
                            // lead-in 2, item 1 anchors from 30, item 0 anchors up to 15: the cut
                            // is 28.
                            tempInt = (tmpIntList[i].Min() - tpFlist.Count > tmpIntList[i - 1].Max()) ? tmpIntList[i].Min() - tpFlist.Count : tmpIntList[i - 1].Max() + 1;
                            bool IsProcessedException = false;

                            #region 切分点前紧挨着时间标记时, 把切分点移到时间段开始处

                            // If the phrase just before the cut belongs to a time range, the cut
                            // moves to that range's start, or onto the phrase itself when it is
                            // the start. If instead the phrase two back starts a time range, the
                            // cut moves there.
                            if (tempInt - 1 > tmpIntList[i - 1].Max())
                            {
                                if (phraseList[tempInt - 1].TimeRangeMappedEnd > -1
                                    || phraseList[tempInt - 1].TimeRangeMappedStart > -1)
                                {

                                    if (phraseList[tempInt - 1].TimeRangeMappedStart > -1)
                                    {
                                        tempInt = phraseList[tempInt - 1].TimeRangeMappedStart;
                                    }
                                    else
                                    {
                                        tempInt = tempInt - 1;
                                    }
                                    IsProcessedException = true;
                                }
                                else if (tempInt - 2 > tmpIntList[i - 1].Max()
                                    && phraseList[tempInt - 2].TimeRangeMappedEnd > -1)
                                {
                                    tempInt = tempInt - 2;
                                    IsProcessedException = true;
                                }
                            }

                            #endregion

                            // Otherwise the cut moves forward over phrases whose field name
                            // contains '@' while it is still before the item's first anchor, or
                            // whose field name contains the FieldName key, stopping at any
                            // time-range phrase.
                            if (!IsProcessedException && phraseList[tempInt].TimeRangeMappedStart < 0
                                && phraseList[tempInt].TimeRangeMappedEnd < 0)
                            {
                                while (tempInt < tmpIntList[i].Min()
                                    && phraseList[tempInt].FieldName.Contains("@")
                                    || phraseList[tempInt].FieldName.Contains(ParagraphPhraseFieldKey.FieldName))
                                {
                                    if (phraseList[tempInt].TimeRangeMappedStart > -1
                                        || phraseList[tempInt].TimeRangeMappedEnd > -1)
                                    {
                                        break;
                                    }
                                    tempInt++;
                                }

                            }



                            // The clamp keeps every cut after the previous item's last anchor,
                            // since the time-range move can step back past it.
                            indexTuples.Add((tempInt > tmpIntList[i - 1].Max()) ? tempInt : (tmpIntList[i - 1].Max() + 1));
                        }
                        indexTuples.Add(mainRange.MaxIndex + 1);
                    }
                }
            }

            // Consecutive cuts become inclusive ranges: cuts 10, 28, 45 with Max 44 give (10, 27)
            // and (28, 44). The method only reaches this point with at least two items.
            List<KeyValuePair<int, int>> tmpRangeList = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < indexTuples.Count - 1; i++)
            {
                tmpRangeList.Add(new KeyValuePair<int, int>(indexTuples[i], indexTuples[i + 1] - 1));
            }

            // The sub-ranges, the marker array holding an empty string and the range start, and
            // the per-item anchor maps are passed on for tagging.
            DoDivideByPatternRangesAndDoTag(mainRange, tmpRangeList, special, bestPosDicList);

        }

    }
}
