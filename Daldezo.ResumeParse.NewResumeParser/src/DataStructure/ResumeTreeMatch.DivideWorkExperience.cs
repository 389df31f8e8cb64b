/*
 * Splits one paragraph range of phrases into consecutive sub-ranges by counting how often each
 * supported field label recurs in the range, and takes a repeat count that several fields agree on
 * as the number of entries (the mode). It first records the phrase indices that count as hits for
 * each field. It then picks the mode, either from the main fields or, when the main labels sit as
 * a header block near the start, from the other fields only. When the mode is above 1, each
 * field's hits are dealt evenly into mode buckets, and only fields whose buckets stay in index
 * order are kept. The buckets' first hits become boundaries, which are moved back to cover each
 * entry's leading lines. The ranges, a two-slot dimensionality array and the per-bucket
 * index-to-field maps then go to DoDivideByPatternRangesAndDoTag.
 */
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.ParagraphCommon;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    using ParagraphKeys = Daldezo.ResumeParse.NewResumeParser.ParagraphCommon.ParagraphKeys;
    internal partial class ResumeTreeMatch
    {
        /// <summary>
        /// Reads the shared phraseList from mainRange.MinIndex to MaxIndex and reorders
        /// surportFieldList in place, main names first. Names in surportFieldList must be distinct,
        /// because each one becomes a dictionary key. On early returns the tagging step is not
        /// called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DK_DivideParagraphMainRange_Work(ParagraphRange mainRange, List<string> surportFieldList,
            int divideThershold = 8, double probabilityThreshld = 0.5)
        {
            // filter carries the working state of the whole method. mode is the chosen entry
            // count, modeDic maps each field name to its hit count, and tmpInt is a scratch value
            // reused for maxima, bucket sizes and candidate boundaries.
            ModeCountFilter filter = new ModeCountFilter();
            // With no range, or no field names to count, there is nothing to divide.
            if (mainRange == null || surportFieldList == null || surportFieldList.Count == 0)
            {
                return;
            }

            //1,判断纬度
            if (mainRange.MaxIndex - mainRange.MinIndex < divideThershold)
            {
                // The span is MaxIndex - MinIndex. With the default threshold of 8, a range from
                // 10 to 17 (span 7) stops here, while 10 to 18 goes on.
                return;
            }

            // -1 means no mode has been chosen yet. It stays -1 if no field ends up counted.
            filter.mode = -1;
            // Slot 0 starts as "maybe" and becomes "true" only when the buckets disagree on their
            // field order in step 5. Slot 1 holds the range start as text.
            string[] dimensionality = new string[2];
            dimensionality[0] = "maybe";
            dimensionality[1] = mainRange.MinIndex.ToString();

            // These counters are shared across steps. l and k also count the fields accepted in
            // the two grouping passes, and are later reused as positions.
            int i, j, k, l;
            {
                // Boundary list. The first entry is MinIndex, the last is MaxIndex + 1, and there
                // is one entry for each later bucket start in between.
                var divideResult = new List<int>();
                List<string> surport_InfoField = new List<string>();
                // The DelegateCache predicates split the names. mainFieldList drives the first
                // choice of mode, and dimensionalityStrList holds the remaining fields.
                List<string> mainFieldList = surportFieldList.Where(DelegateCache.Instance.ContainsPhrase).ToList();
                List<string> dimensionalityStrList = surportFieldList.Where(DelegateCache.Instance.LacksPhrase).ToList();
                // Rebuilds the caller's list with main fields first, so any later loop that takes
                // the first matching field prefers a main field.
                surportFieldList.Clear();
                surportFieldList.AddRange(mainFieldList);
                surportFieldList.AddRange(dimensionalityStrList);

                // Per-bucket hit indices for the two grouping passes. Position i of a result list
                // matches position i of the division list from the same pass.
                var firstResult = new List<List<int>>();
                var secondResult = new List<List<int>>();
                //list的下标一一对应
                List<Dictionary<int, string>> firstDivision = null;
                // Per-bucket maps from phrase index to field name. They stay null unless the mode
                // is above 1.
                List<Dictionary<int, string>> secondDivision = null;

                // Maps a hit count to how many fields reached it; for example, three fields that
                // each hit 4 times give {4: 3}.
                var modeDic = new Dictionary<int, int>();
                // Holds the modeDic entries kept by the filter predicate whenever a mode is chosen
                // from several counts.
                var divisionRanges = new List<KeyValuePair<int, int>>();

                //同样跑一遍，确定主纬度
                Dictionary<string, List<int>> surport_ExpField_RandomNosy_Dic = new Dictionary<string, List<int>>();
                // Every supported field starts with an empty hit list, so later lookups by these
                // names never miss.
                foreach (var exp in surportFieldList)
                {
                    surport_ExpField_RandomNosy_Dic.Add(exp, new List<int>());
                }
                //2.分组计算--遍历phraseList
                for (i = mainRange.MinIndex; i <= mainRange.MaxIndex; i++)
                {
                    //1).置信点优先匹配
                    if (phraseList[i].TimeRangeMappedEnd > 0)
                    {
                        // A phrase with a mapped time-range end counts only toward
                        // GlobalConst.教育经历, and it adds two indices: its own and the mapped end.
                        // Each time range therefore adds 2 to that count, which is why the count
                        // is halved wherever it is compared with other fields.
                        if (surport_ExpField_RandomNosy_Dic.ContainsKey(GlobalConst.教育经历))
                        {
                            surport_ExpField_RandomNosy_Dic[GlobalConst.教育经历].Add(i);
                            //2).Field相同的情况下，包含后续时间标记起始点的情况下，也认定为接下来的时间区间
                            surport_ExpField_RandomNosy_Dic[GlobalConst.教育经历].Add(phraseList[i].TimeRangeMappedEnd);
                        }
                        // A time-marked phrase is never counted under its own label, even when
                        // GlobalConst.教育经历 is not among the supported fields.
                        continue;
                    }

                    // This name may be remapped below to another field's key before the hit is
                    // recorded.
                    var fieldName = phraseList[i].FieldName;

                    // Only short phrases count as a field hit: under 25 characters, not starting a
                    // time range, and not labelled GlobalConst.教育经历.
                    if (phraseList[i].TimeRangeMappedStart < 0 &&
                        phraseList[i].Content.Length < 25
                        && !fieldName.Equals(GlobalConst.教育经历))
                    {
                        // Each case records at most one index per phrase. The shared gap rule adds
                        // i only when the key has no hit yet or its last hit is more than 2
                        // phrases back. After a hit at 5, phrase 7 is ignored and phrase 8 counts,
                        // so a label repeated on neighbouring lines counts once.
                        switch (fieldName)
                        {
                            // 工作经历 counts toward 项目经验, and only when
                            // RegexHelper.ISTrainingInstitution accepts the content.
                            case "工作经历":
                                fieldName = "项目经验";
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName)
                                    && (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                        surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i)
                                    && RegexHelper.ISTrainingInstitution(phraseList[i].Content))
                                {
                                    surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                }

                                break;
                            // 教育培训经历 counts toward 项目经验, and only when RegexHelper.ISSchool
                            // accepts the content.
                            case "教育培训经历":
                                fieldName = "项目经验";
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName)
                                    && (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                        surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i)
                                    && RegexHelper.ISSchool(phraseList[i].Content))
                                {
                                    surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                }

                                break;
                            // This label is counted under its own name, subject only to the gap
                            // rule.
                            case "项目经验":
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName)
                                    && (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                        surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i))
                                {
                                    surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                }

                                break;
                            // Counts toward 项目经验 when the content passes either the company check
                            // or the school check.
                            case "社会实践":
                                fieldName = "项目经验";
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName)
                                    && (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                        surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i) &&
                                    (RegexHelper.ISCompany(phraseList[i].Content) ||
                                     RegexHelper.ISSchool(phraseList[i].Content)))
                                {
                                    surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                }

                                break;
                            // Counts toward 机构类型 when RegexHelper.ISCompany accepts the content.
                            case "实习经历":
                                fieldName = "机构类型";
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName)
                                    && (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                        surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i) &&
                                    RegexHelper.ISCompany(phraseList[i].Content))
                                {
                                    surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                }

                                break;
                            // A phrase starting with 期望薪资 or 固定薪资 that has no currency match is
                            // skipped outright. Any other phrase counts only when
                            // RegexHelper.ISCurrency matches its trimmed text.
                            case "薪资待遇":
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName) &&
                                    (phraseList[i].TrimContent.StartsWith("期望薪资") ||
                                     phraseList[i].TrimContent.StartsWith("固定薪资")) &&
                                    !RegexHelper.ISCurrency(phraseList[i].TrimContent))
                                {
                                    break;
                                }

                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName) &&
                                    (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                     surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i) &&
                                    RegexHelper.ISCurrency(phraseList[i].TrimContent))
                                {
                                    surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                }

                                break;
                            // Only a phrase ending in "." or "。" counts, and it counts toward
                            // 机构类型. Other phrases with this label are ignored.
                            case "自我评价":
                                if (phraseList[i].Content.TrimEnd().EndsWith(".") ||
                                    phraseList[i].Content.TrimEnd().EndsWith("。"))
                                {
                                    fieldName = "机构类型";
                                    if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName)
                                        && (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                            surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i))
                                    {
                                        surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                    }

                                    break;
                                }

                                break;
                            // Counts toward 薪资待遇 when the untrimmed content passes the currency
                            // check.
                            case "语言能力":
                                fieldName = "薪资待遇";
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName)
                                    && (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                        surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i) &&
                                    RegexHelper.ISCurrency(phraseList[i].Content))
                                {
                                    surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                }

                                break;
                            // Any other label counts under its own name if it is a supported
                            // field. Labels outside the list are dropped.
                            default:
                                if (surport_ExpField_RandomNosy_Dic.ContainsKey(fieldName))
                                {
                                    if (surport_ExpField_RandomNosy_Dic[fieldName].Count < 1 ||
                                        surport_ExpField_RandomNosy_Dic[fieldName].Last() + 2 < i)
                                    {
                                        surport_ExpField_RandomNosy_Dic[fieldName].Add(i);
                                    }
                                }

                                break;
                        }
                    }
                }

                //3.判断模式
                filter.modeDic = new Dictionary<string, int>();
                // Stores the hit count of every supported field in filter.modeDic, which all later
                // steps read.
                foreach (var exp in surportFieldList)
                {
                    filter.modeDic.Add(exp, surport_ExpField_RandomNosy_Dic[exp].Count);
                }

                // lastIndex becomes the latest hit of any counted main field other than
                // GlobalConst.教育经历, or stays -1.
                var lastIndex = -1;
                filter.tmpInt = 0;
                //先进行过滤，去除可以忽略的字段名的影响，计算分组，如果大于1个分组，且教育经历的分区数>0、且分区数超过教育经历数，则采用从属关系 纬度,如果==1 按照标准配置走
                var innerPool = new List<string>();
                //主纬度
                foreach (var fieldName in mainFieldList)
                {
                    // GlobalConst.教育经历 is left out here because the time-range pairs double its
                    // count. Each other main field with hits adds its count to modeDic and joins
                    // innerPool.
                    if (filter.modeDic[fieldName] > 0 && !fieldName.Equals(GlobalConst.教育经历))
                    {
                        lastIndex = lastIndex > surport_ExpField_RandomNosy_Dic[fieldName].Last()
                            ? lastIndex
                            : surport_ExpField_RandomNosy_Dic[fieldName].Last();
                        filter.tmpInt = filter.modeDic[fieldName];
                        if (modeDic.ContainsKey(filter.tmpInt))
                        {
                            modeDic[filter.tmpInt]++;
                        }
                        else
                        {
                            modeDic.Add(filter.tmpInt, 1);
                        }

                        innerPool.Add(fieldName);
                    }
                }

                //只有教育经历进定死
                var resMode = -1;
                // No main field was hit, so the main fields give no usable count.
                if (modeDic.Count == 0)
                {
                    resMode = innerPool.Count > 0 ? 1 : 0;
                }
                else
                {
                    // tmpInt is the highest GetHitValue over the count entries. When exactly one
                    // entry passes HasModeValue, its count becomes resMode.
                    filter.tmpInt = modeDic.Max(t => DelegateCache.Instance.GetHitValue(t));
                    var tmpMaxList = modeDic.Where(filter.HasModeValue).ToList();
                    if (tmpMaxList.Count == 1)
                    {
                        resMode = tmpMaxList[0].Key;
                    }
                    else
                    {
                        // If more than one entry passes, a main field whose count divides the
                        // GlobalConst.教育经历 count evenly is preferred. For example, 教育经历 at 6 and a
                        // field at 3 give 6 % 3 == 0, so resMode becomes 3.
                        if (mainFieldList.Contains(GlobalConst.教育经历) &&
                            filter.modeDic[GlobalConst.教育经历] > 0)
                        {
                            foreach (var fieldName in innerPool)
                            {
                                if ((filter.modeDic[GlobalConst.教育经历] % filter.modeDic[fieldName] == 0) &&
                                    modeDic[filter.modeDic[fieldName]] == filter.tmpInt)
                                {
                                    resMode = filter.modeDic[fieldName];
                                    break;
                                }
                            }
                        }

                        // If no field passed that test, the count of the first main field in
                        // innerPool is used, in mainFieldList order.
                        if (resMode < 0)
                        {
                            resMode = filter.modeDic[innerPool[0]];
                        }
                    }
                }

                // A last main-field hit fewer than 5 phrases after the range start marks the main
                // labels as a header block.
                int maxSpaces = 5; //距离0的位置，如果在5个以内，就认为是标准的，反正主纬度都是0
                var isStardard = false;
                // A standard layout needs resMode 1, the last main hit close to the start, and at
                // least as much text after it as before it, less one. Example: range 10..30 with
                // lastIndex 12 gives 12 - 10 = 2 < 5 and 30 - 12 = 18 >= 1, so it is standard.
                if (resMode == 1 && innerPool.Count > 0 && lastIndex > -1 &&
                    lastIndex - mainRange.MinIndex < maxSpaces &&
                    mainRange.MaxIndex - lastIndex >= lastIndex - mainRange.MinIndex - 1)
                {
                    // In a standard layout only the non-main fields are counted again. Any
                    // GlobalConst.教育经历 count is halved, so 6 hits, which is 3 time ranges, count
                    // as 3.
                    modeDic.Clear();
                    innerPool.Clear();
                    isStardard = true;
                    foreach (var fieldName in dimensionalityStrList)
                    {
                        if (filter.modeDic[fieldName] > 0)
                        {
                            filter.tmpInt = fieldName == GlobalConst.教育经历
                                ? (filter.modeDic[fieldName] / 2)
                                : (filter.modeDic[fieldName]);
                            if (modeDic.ContainsKey(filter.tmpInt))
                            {
                                modeDic[filter.tmpInt]++;
                            }
                            else
                            {
                                modeDic.Add(filter.tmpInt, 1);
                            }

                            innerPool.Add(fieldName);
                        }
                    }

                    // The caller's list is emptied before the reassignment. From here on,
                    // surportFieldList refers to dimensionalityStrList.
                    surportFieldList.Clear();
                    surportFieldList = dimensionalityStrList;
                }
                else
                {
                    // Otherwise every supported field is counted again in the same way, main
                    // fields included.
                    modeDic.Clear();
                    innerPool.Clear();
                    foreach (var fieldName in surportFieldList)
                    {
                        if (filter.modeDic[fieldName] > 0)
                        {
                            filter.tmpInt = fieldName == GlobalConst.教育经历
                                ? (filter.modeDic[fieldName] / 2)
                                : (filter.modeDic[fieldName]);
                            if (modeDic.ContainsKey(filter.tmpInt))
                            {
                                modeDic[filter.tmpInt]++;
                            }
                            else
                            {
                                modeDic.Add(filter.tmpInt, 1);
                            }

                            innerPool.Add(fieldName);
                        }
                    }
                }

                //将resMode统一
                if (modeDic.Count > 0)
                {
                    // Picks the mode from the rebuilt counts. tmpInt is the highest
                    // GetWeightValue, and divisionRanges keeps the entries that HasModeValueAlt
                    // accepts.
                    filter.tmpInt = modeDic.Max(t => DelegateCache.Instance.GetWeightValue(t));
                    divisionRanges.Clear();
                    divisionRanges = modeDic.Where(filter.HasModeValueAlt).ToList();
                    if (divisionRanges.Count > 1)
                    {
                        // If more than one entry is kept, the halved GlobalConst.教育经历 count wins
                        // when its count entry equals tmpInt. Otherwise the first field passing
                        // HasModeCount whose count (halved for 教育经历) matches sets the mode.
                        if (innerPool.Contains(GlobalConst.教育经历) &&
                            modeDic[filter.modeDic[GlobalConst.教育经历] / 2] == filter.tmpInt)
                        {
                            filter.mode = filter.modeDic[GlobalConst.教育经历] / 2;
                        }
                        else
                        {
                            foreach (var fieldName in surportFieldList.Where(filter.HasModeCount))
                            {
                                var iii = fieldName == GlobalConst.教育经历 ? 2 : 1;
                                if (modeDic[filter.modeDic[fieldName] / iii] == filter.tmpInt)
                                {
                                    filter.mode = filter.modeDic[fieldName] / iii;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        filter.mode = divisionRanges[0].Key;
                    }
                }
                else
                {
                    // No field was counted. The mode stays -1, so the whole range becomes a single
                    // piece.
                    filter.mode = -1;
                }

                // A mode of 1 is doubted when GlobalConst.教育经历 has more than 3 hits, that is two
                // or more time ranges. In that case, if more than two fields pass
                // HasRepeatedCount, or fewer than three fields sit at count 1, count 1 is dropped
                // and the mode is chosen again.
                if (filter.mode == 1 && filter.modeDic.ContainsKey(GlobalConst.教育经历) &&
                    filter.modeDic[GlobalConst.教育经历] > 3)
                {
                    var modeList = filter.modeDic.Where(DelegateCache.Instance.HasRepeatedCount).ToList();
                    if (modeList.Count > 2 || modeDic[1] < 3)
                    {
                        modeDic.Remove(1);

                        // Same selection as above, now scored with GetScoreValue and filtered with
                        // HasModeMatch.
                        filter.tmpInt = modeDic.Max(oo => DelegateCache.Instance.GetScoreValue(oo));
                        divisionRanges.Clear();
                        divisionRanges = modeDic.Where(filter.HasModeMatch).ToList();
                        if (divisionRanges.Count > 1)
                        {
                            if (modeDic[filter.modeDic[GlobalConst.教育经历] / 2] == filter.tmpInt)
                            {
                                filter.mode = filter.modeDic[GlobalConst.教育经历] / 2;
                            }
                            else
                            {
                                foreach (var kv in modeList)
                                {
                                    // modeList comes from filter.modeDic, so kv.Key here is a
                                    // field name, halved for GlobalConst.教育经历 before the lookup.
                                    j = kv.Key == GlobalConst.教育经历 ? 2 : 1;
                                    if (modeDic[filter.modeDic[kv.Key] / j] == filter.tmpInt)
                                    {
                                        filter.mode = filter.modeDic[kv.Key] / j;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            filter.mode = divisionRanges[0].Key;
                        }
                    }
                }

                //4.分组
                if (filter.mode > 1)
                {
                    // Creates one bucket per entry in both grouping passes.
                    firstDivision = new List<Dictionary<int, string>>();
                    secondDivision = new List<Dictionary<int, string>>();
                    for (i = 0; i < filter.mode; i++)
                    {
                        firstDivision.Add(new Dictionary<int, string>());
                        secondDivision.Add(new Dictionary<int, string>());
                        firstResult.Add(new List<int>());
                        secondResult.Add(new List<int>());
                    }

                    //=================|从属验证的方式，线分区再排序，后获取主纬度的顺序作为主纬度的排序列表，并以此对其他纬度进行排序
                    surport_InfoField = surportFieldList.Where(filter.IsModeOrDoubleMode).ToList();

                    //2.遍历符合纬度的内容，先均分再排序
                    l = 0;
                    // Each field kept by IsModeOrDoubleMode deals its hits, in order, into mode
                    // buckets of count / mode each. With 6 hits and mode 3, bucket 0 gets hits
                    // 0–1, bucket 1 gets hits 2–3 and bucket 2 gets hits 4–5. With 7 hits and mode
                    // 3, the last hit is left unused.
                    foreach (var fieldName in surport_InfoField)
                    {
                        var cgOrder = false;
                        filter.tmpInt = filter.modeDic[fieldName] / filter.mode;
                        for (i = 0; i < filter.mode; i++)
                        {
                            for (j = 0; j < filter.tmpInt; j++)
                            {
                                firstResult[i].Add(surport_ExpField_RandomNosy_Dic[fieldName][j + filter.tmpInt * i]);
                            }
                        }

                        // The order check runs over all indices collected so far, not only this
                        // field's. If any bucket reaches past the start of the next one, this
                        // field breaks the entry order.
                        for (i = 0; i < filter.mode - 1; i++)
                        {
                            if (firstResult[i].Max() >= firstResult[i + 1].Min()) //=意味着最后一个和第一个相同
                            {
                                cgOrder = true;
                                break;
                            }
                        }

                        // Undoes this field's contribution. Its hits were appended last, so the
                        // final tmpInt items of every bucket are exactly its hits.
                        if (cgOrder)
                        {
                            for (i = 0; i < filter.mode; i++)
                            {
                                firstResult[i].RemoveRange(firstResult[i].Count - filter.tmpInt, filter.tmpInt);
                            }
                        }
                        else
                        {
                            // l counts the fields accepted in the first pass. Only accepted fields
                            // are written to the index-to-field maps.
                            l++;
                            for (i = 0; i < filter.mode; i++)
                            {
                                for (j = 0; j < filter.tmpInt; j++)
                                {
                                    firstDivision[i].Add(surport_ExpField_RandomNosy_Dic[fieldName][j + filter.tmpInt * i],
                                        fieldName);
                                }
                            }
                        }
                    }

                    //3.对第一个字段进行插入(使用最后一个字段填充)
                    surport_InfoField.Insert(0, surport_InfoField.Last());
                    // The list is now rotated so its last field comes first. Because earlier
                    // fields constrain later ones, this second pass can accept a different set of
                    // fields.
                    surport_InfoField.RemoveAt(surport_InfoField.Count - 1);
                    // k counts the fields accepted in the second pass.
                    k = 0;
                    //第二个基于第一个;第三个基于第二个
                    foreach (var fieldName in surport_InfoField)
                    {
                        var cgOrder = false;
                        filter.tmpInt = filter.modeDic[fieldName] / filter.mode;
                        for (i = 0; i < filter.mode; i++)
                        {
                            for (j = 0; j < filter.tmpInt; j++)
                            {
                                secondResult[i].Add(surport_ExpField_RandomNosy_Dic[fieldName][j + filter.tmpInt * i]);
                            }
                        }

                        for (i = 0; i < filter.mode - 1; i++)
                        {
                            if (secondResult[i].Max() >= secondResult[i + 1].Min()) //=意味着最后一个和第一个相同
                            {
                                cgOrder = true;
                                break;
                            }
                        }

                        if (cgOrder)
                        {
                            for (i = 0; i < filter.mode; i++)
                            {
                                secondResult[i].RemoveRange(secondResult[i].Count - filter.tmpInt, filter.tmpInt);
                            }
                        }
                        else
                        {
                            k++;
                            for (i = 0; i < filter.mode; i++)
                            {
                                for (j = 0; j < filter.tmpInt; j++)
                                {
                                    secondDivision[i].Add(surport_ExpField_RandomNosy_Dic[fieldName][j + filter.tmpInt * i],
                                        fieldName);
                                }
                            }
                        }
                    }

                    // The second pass replaces the first when it accepted at least as many fields,
                    // so a tie goes to the second pass.
                    if (k >= l)
                    {
                        firstDivision.Clear();
                        firstDivision = secondDivision;
                        firstResult.Clear();
                        firstResult = secondResult;
                    }

                    // With more than 4 tagged hits in bucket 0, the code looks for a large index
                    // gap inside a bucket, which would suggest that some field's hits belong to a
                    // different block.
                    if (firstDivision[0].Count > 4)
                    {
                        for (i = 0; i < filter.mode; i++)
                        {
                            var tmpSortList =
                                firstDivision[i]
                                    .ToList();
                            // After sorting with CompareIdOrder, tmpInt ends as the largest
                            // positive step between neighbouring keys, and l as the position just
                            // after it. Example: keys 10, 11, 12, 13, 20 give steps 1, 1, 1, 7, so
                            // tmpInt = 7 and l = 4.
                            tmpSortList.Sort(DelegateCache.Instance.CompareIdOrder);
                            filter.tmpInt = 0;
                            j = 0;
                            l = 0;
                            var modeKeyList = new List<string>();
                            for (k = 1; k < tmpSortList.Count; k++)
                            {
                                j = tmpSortList[k].Key - tmpSortList[k - 1].Key;
                                if (j > filter.tmpInt)
                                {
                                    filter.tmpInt = j;
                                    l = k;
                                }
                            }

                            // A gap of more than 4 phrases splits the bucket in two. modeKeyList
                            // collects the field names on the side that is not longer; with l = 4
                            // of 5 items, that is the tail from position 4.
                            if (filter.tmpInt > 4 /*默认=4个中断*/)
                            {
                                var cgModeType = false;
                                if (l > (tmpSortList.Count / 2))
                                {
                                    for (k = l; k < tmpSortList.Count; k++)
                                    {
                                        if (!modeKeyList.Contains(tmpSortList[k].Value))
                                        {
                                            modeKeyList.Add(tmpSortList[k].Value);
                                        }
                                    }

                                    for (k = 0; k < l; k++)
                                    {
                                        if (!modeKeyList.Contains(tmpSortList[k].Value))
                                        {
                                            cgModeType = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (k = 0; k < l; k++)
                                    {
                                        if (!modeKeyList.Contains(tmpSortList[k].Value))
                                        {
                                            modeKeyList.Add(tmpSortList[k].Value);
                                        }
                                    }

                                    for (k = l; k < tmpSortList.Count; k++)
                                    {
                                        if (!modeKeyList.Contains(tmpSortList[k].Value))
                                        {
                                            cgModeType = true;
                                            break;
                                        }
                                    }
                                }

                                // If every name on the longer side also appears on the shorter
                                // side, the gap is accepted. Leaving the loop here also skips all
                                // later buckets.
                                if (!cgModeType)
                                {
                                    break;
                                }

                                //修复纬度
                                var innerPool_int = new List<int>();
                                // Otherwise the shorter side's fields are removed from every
                                // bucket, from both the maps and the index lists. Only this first
                                // split bucket is handled.
                                for (j = 0; j < filter.mode; j++)
                                {
                                    innerPool_int.Clear();
                                    foreach (var tmpSortList_oo in firstDivision[j])
                                    {
                                        if (modeKeyList.Contains(tmpSortList_oo.Value))
                                        {
                                            innerPool_int.Add(tmpSortList_oo.Key);
                                        }
                                    }

                                    foreach (var inner in innerPool_int)
                                    {
                                        firstDivision[j].Remove(inner);
                                        firstResult[j].Remove(inner);
                                    }
                                }

                                break;
                            }
                        }
                    }

                    //5.分区
                    var fLastDivision = firstDivision[0].OrderBy(DelegateCache.Instance.GetKeyIndex)
                        .Select(DelegateCache.Instance.GetTextValue)
                        .ToList();
                    // Bucket 0's names, projected in GetKeyIndex order, are compared position by
                    // position with each later bucket's. The first mismatch sets dimensionality[0]
                    // to "true" and ends the comparison.
                    List<string> sLastDivision = null;
                    for (i = 1; i < filter.mode; i++)
                    {
                        sLastDivision = firstDivision[i]
                            .OrderBy(DelegateCache.Instance.GetIdentifier)
                            .Select(DelegateCache.Instance.GetLabelText)
                            .ToList();
                        for (j = 0; j < fLastDivision.Count; j++)
                        {
                            if (fLastDivision[j] != sLastDivision[j])
                            {
                                dimensionality[0] = "true";
                                break;
                            }
                        }

                        // j stops before the end only after a mismatch, and that also ends the
                        // outer loop.
                        if (j != fLastDivision.Count)
                        {
                            break;
                        }
                    }

                    /*判断头部是否可分*/
                    if (firstResult[0].Min() == mainRange.MinIndex ||
                        (firstResult[0].Count == 2 && firstDivision[0].ContainsValue(GlobalConst.教育经历)))
                    {
                        // When bucket 0 starts at the range start, or holds exactly two hits that
                        // include GlobalConst.教育经历, each later bucket's earliest hit is used as a
                        // boundary unchanged.
                        divideResult.Add(mainRange.MinIndex);
                        for (i = 1; i < filter.mode; i++)
                        {
                            divideResult.Add(firstResult[i].Min());
                        }

                        divideResult.Add(mainRange.MaxIndex + 1);
                    }
                    else
                    {
                        // Otherwise the code measures the lines before bucket 0's first hit. Their
                        // field names go into fLastDivision, starting after lastIndex in a
                        // standard layout.
                        fLastDivision.Clear();
                        if (isStardard)
                        {
                            for (l = lastIndex + 1; l < firstResult[0].Min(); l++)
                            {
                                fLastDivision.Add(phraseList[l].FieldName);
                            }
                        }
                        else
                        {
                            // The first phrase is counted only when its field differs from the
                            // paragraph's own key in ParagraphKeys.ParagraphKeyDic, so a section
                            // title is not treated as part of an entry.
                            if (mainRange.MinIndex < firstResult[0].Min() && phraseList[mainRange.MinIndex].FieldName !=
                                ParagraphKeys.ParagraphKeyDic[mainRange.ParagraphName])
                            {
                                fLastDivision.Add(phraseList[mainRange.MinIndex].FieldName);
                            }

                            for (l = mainRange.MinIndex + 1; l < firstResult[0].Min(); l++)
                            {
                                fLastDivision.Add(phraseList[l].FieldName);
                            }
                        }

                        // If there are no lines before bucket 0's first hit, the bucket starts are
                        // used as boundaries, as above.
                        if (fLastDivision.Count == 0)
                        {
                            divideResult.Add(mainRange.MinIndex);
                            for (i = 1; i < filter.mode; i++)
                            {
                                divideResult.Add(firstResult[i].Min());
                            }

                            divideResult.Add(mainRange.MaxIndex + 1);
                        }
                        else
                        {
                            divideResult.Add(mainRange.MinIndex);
                            for (i = 1; i < filter.mode; i++)
                            {
                                // Each later entry is assumed to have as many leading lines as
                                // entry 0, so its start moves back by that many phrases but stays
                                // past the previous bucket's last hit. Example: bucket min 20, 3
                                // leading lines and previous max 15 give 17; a previous max of 18
                                // gives 19.
                                filter.tmpInt = firstResult[i].Min() - fLastDivision.Count > firstResult[i - 1].Max()
                                    ? firstResult[i].Min() - fLastDivision.Count
                                    : firstResult[i - 1].Max() + 1; //不能与前一个字段类型进行重合
                                var ignore_default = false;
                                // If there is room before the candidate, a time mark on the phrase
                                // just before it pulls the start back: to that phrase's
                                // TimeRangeMappedStart if set, otherwise to the phrase itself.
                                // Failing that, a mapped time-range end two phrases before moves
                                // the start there.
                                if (filter.tmpInt - 1 > firstResult[i - 1].Max())
                                {
                                    //1).
                                    if (phraseList[filter.tmpInt - 1].TimeRangeMappedEnd > -1 ||
                                        phraseList[filter.tmpInt - 1].TimeRangeMappedStart > -1)
                                    {
                                        filter.tmpInt = phraseList[filter.tmpInt - 1].TimeRangeMappedStart > -1
                                            ? phraseList[filter.tmpInt - 1].TimeRangeMappedStart
                                            : filter.tmpInt - 1;
                                        ignore_default = true;
                                    }
                                    //2).
                                    else if (filter.tmpInt - 2 > firstResult[i - 1].Max() &&
                                             phraseList[filter.tmpInt - 2].TimeRangeMappedEnd > -1)
                                    {
                                        filter.tmpInt = filter.tmpInt - 2;
                                        ignore_default = true;
                                    }
                                }

                                /*soo 此处限定为时间的结束或开始*/
                                if (!ignore_default && phraseList[filter.tmpInt].TimeRangeMappedStart < 0 &&
                                    phraseList[filter.tmpInt].TimeRangeMappedEnd < 0)
                                {
                                    // Without a time anchor, the start moves forward over
                                    // GlobalConst.教育经历 or GlobalConst.Content phrases. It stops at
                                    // a time-marked phrase or at the bucket's first hit.
                                    while (filter.tmpInt < firstResult[i].Min() &&
                                           (phraseList[filter.tmpInt].FieldName.Contains(GlobalConst.教育经历) ||
                                            phraseList[filter.tmpInt].FieldName.Contains(GlobalConst.Content)))
                                    {
                                        if (phraseList[filter.tmpInt].TimeRangeMappedStart > -1 ||
                                            phraseList[filter.tmpInt].TimeRangeMappedEnd > -1)
                                        {
                                            break;
                                        }

                                        filter.tmpInt++;
                                    }
                                }

                                // The final clamp keeps each boundary past the previous bucket's
                                // last hit, so the boundaries strictly increase.
                                divideResult.Add(filter.tmpInt >= (firstResult[i - 1].Max() + 1) ? filter.tmpInt : firstResult[i - 1].Max() + 1);
                            }

                            // The closing boundary is one past the range end, so the last pair
                            // below ends at MaxIndex.
                            divideResult.Add(mainRange.MaxIndex + 1);
                        }
                    }
                }

                //6.计算模式——异常模式

                if (filter.mode <= 1)
                {
                    // When mode is at most 1, the whole range is one entry.
                    divideResult.Add(mainRange.MinIndex);
                    divideResult.Add(mainRange.MaxIndex + 1);
                }

                var thisPara = new List<KeyValuePair<int, int>>();
                // Boundaries become inclusive pairs; for example, 10, 17, 25, 31 give (10,16),
                // (17,24) and (25,30).
                for (i = 0; i < divideResult.Count - 1; i++)
                {
                    thisPara.Add(new KeyValuePair<int, int>(divideResult[i], divideResult[i + 1] - 1));
                }

                // firstDivision is still null here when the mode is 1 or below.
                DoDivideByPatternRangesAndDoTag(mainRange, thisPara, dimensionality, firstDivision);
            }
        }
    }
}
