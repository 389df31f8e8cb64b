/*
 * Splits one paragraph's phrase range into consecutive sub-ranges, one per repeated entry, based
 * on where confidently labelled phrases fall inside it. The method first records the positions of
 * each supported field. It then picks an entry count from how often the title and detail labels
 * repeat, or failing that from any supported label, with item labels counted in pairs. When that
 * count is at least 2, each field whose hits split evenly into that many ordered groups of one or
 * two is assigned to entries, and the entries' first lines become boundaries. The boundaries
 * become inclusive index ranges, which are passed with the per-entry label maps to
 * DoDivideByPatternRangesAndDoTag; when no count is found, the whole range goes as a single range
 * with no maps.
 */
#define SECONDRSH
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ParagraphCommon;
using Daldezo.ResumeParse.PhraseMarker;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Common.Util;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    using ParagraphKeys = Daldezo.ResumeParse.NewResumeParser.ParagraphCommon.ParagraphKeys;
    internal partial class ResumeTreeMatch
    {
        /// <summary>
        /// 把段落划分过细的处理函数
        /// 发现词条分布有明显特征
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DK_DivideParagraphMainRange(ParagraphRange mainRange, List<string> surportFieldList, int divideThershold = 8, double probabilityThreshld = 0.5)
        {
            // Without a range or at least one field to look for there is nothing to divide, and
            // the method returns without touching the range.
            if (mainRange == null || surportFieldList == null || surportFieldList.Count == 0)
            {
                return;
            }
            // Spans shorter than the threshold are left whole.
            if (mainRange.MaxIndex - mainRange.MinIndex < divideThershold)
            {
                return;
            }
            // num ends up as the number of entries: -1 means no split, while 0 and 1 are interim
            // results that the fallback step below turns into -1 or a value of at least 2.
            int num = -1;
            // Only the item key is handed on as a pattern, together with the ranges built at the
            // end.
            string[] patterns = new string[] { SRKeys.Item };
            bool flag;
            List<string> list = new List<string>();
            List<int> list2 = new List<int>();
            List<List<int>> pindex = new List<List<int>>();
            // source keeps the supported fields among title, description and detail. source2 keeps
            // only description and detail, and ToList makes it a separate list, so it still holds
            // them after surportFieldList is cleared and replaced by it.
            List<string> source = surportFieldList.Where<string>(delegate (string foo)
            {
                return foo.Equals(DatumKeys.Title) || (foo.Equals(DatumKeys.Description) || foo.Equals(DatumKeys.Detail));
            }).ToList<string>();
            List<string> source2 = surportFieldList.Where<string>(foo => foo.Equals(DatumKeys.Description) || foo.Equals(DatumKeys.Detail)).ToList<string>();
            List<KeyValuePair<int, int>> source3 = new List<KeyValuePair<int, int>>();
            List<Dictionary<int, string>> list3 = null;
            // ipList maps each supported field to the ascending phrase indices where it was
            // recognised; fields must be distinct, because Add throws on a repeated key.
            Dictionary<string, List<int>> ipList = new Dictionary<string, List<int>>();
            using (List<string>.Enumerator enumerator = surportFieldList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string item = enumerator.Current;
                    ipList.Add(item, new List<int>());
                }
            }
            // Only phrases with a field probability strictly above the threshold count, so with
            // the default a probability of exactly 0.5 is ignored.
            for (int i = mainRange.MinIndex; i <= mainRange.MaxIndex; i++)
            {
                if (this.phraseList[i].FieldProbability > probabilityThreshld)
                {
                    string fieldName = this.phraseList[i].FieldName;
                    if (ipList.Keys.Contains(fieldName))
                    {
                        // Item hits are kept as pairs; an odd count means a pair is open and
                        // waiting for its closing hit.
                        if (fieldName == SRKeys.Item)
                        {
                            if (ipList[fieldName].Count % 2 == 1)
                            {
                                // A closing hit must come within two lines of the open one. For
                                // example, with a pair opened at 20, a hit at 22 closes it, while
                                // a hit at 23 drops 20 and opens a new pair at 23.
                                if (ipList[fieldName].Last<int>() + 3 <= i)
                                {
                                    ipList[fieldName].RemoveAt(ipList[fieldName].Count - 1);
                                }
                                ipList[fieldName].Add(i);
                            }
                            else
                            {
                                ipList[fieldName].Add(i);
                            }
                        }
                        else if (ipList[fieldName].Count < 1 || ipList[fieldName].Last<int>() + 1 < i)
                        {
                            ipList[fieldName].Add(i);
                        }
                    }
                }
            }
            // A pair still open at the end of the range is discarded, so the item count stays
            // even.
            if (ipList.Keys.Contains(SRKeys.Item) && ipList[SRKeys.Item].Count % 2 == 1)
            {
                ipList[SRKeys.Item].RemoveAt(ipList[SRKeys.Item].Count - 1);
            }
            // dictionary holds the hit count per field; for the item field this is twice the
            // number of pairs.
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            using (List<string>.Enumerator enumerator = surportFieldList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string foo = enumerator.Current;
                    dictionary.Add(foo, ipList[foo].Count);
                }
            }
            int tmpMaxIndex = -1;
            int tmpInt = 0;
            List<string> list5 = new List<string>();
            Dictionary<int, int> dictionary2 = new Dictionary<int, int>();
            // Builds a histogram of hit counts over title and detail only, since description is
            // excluded here; title 3 and detail 3 give {3: 2}. tmpMaxIndex tracks the latest last
            // hit among them.
            foreach (string item2 in source)
            {
                if (dictionary[item2] > 0 && !item2.Equals(DatumKeys.Description))
                {
                    tmpMaxIndex = ((tmpMaxIndex > ipList[item2].Last<int>()) ? tmpMaxIndex : ipList[item2].Last<int>());
                    list5.Add(item2);
                    tmpInt = dictionary[item2];
                    if (dictionary2.ContainsKey(tmpInt))
                    {
                        Dictionary<int, int> dictionary3 = dictionary2;
                        int key = tmpInt;
                        int num2 = dictionary3[key];
                        dictionary3[key] = num2 + 1;
                    }
                    else
                    {
                        dictionary2.Add(tmpInt, 1);
                    }
                }
            }
            // With no title or detail hits, num 0 hands the decision to the fallback below.
            if (dictionary2.Count == 0)
            {
                num = 0;
            }
            else
            {
                // The hit count shared by the most fields wins; title 4 and detail 4 give num 4.
                tmpInt = dictionary2.Max((KeyValuePair<int, int> foo) => foo.Value);
                source3 = dictionary2.Where((KeyValuePair<int, int> foo) => foo.Value == tmpInt).ToList<KeyValuePair<int, int>>();
                if (source3.Count == 1)
                {
                    num = source3[0].Key;
                }
                else
                {
                    // On a tie such as title 2 and detail 3, the first counted field whose count
                    // divides the description count is chosen, so a description count of 4 picks
                    // 2.
                    if (surportFieldList.Contains(DatumKeys.Description) && dictionary[DatumKeys.Description] > 0)
                    {
                        foreach (string item3 in list5)
                        {
                            if (dictionary[DatumKeys.Description] % dictionary[item3] == 0)
                            {
                                num = dictionary[item3];
                                break;
                            }
                        }
                    }
                    // If description gives no answer, the first counted field decides.
                    if (num < 0)
                    {
                        num = dictionary[list5[0]];
                    }
                }
            }
            // If the chosen count is 1, and the last title or detail hit is within five lines of
            // the start with at least as much range after it as before it (less one), the fallback
            // counts only description and detail. For example, in range 10–30 with the last hit at
            // 12: 2 < 5 and 18 ≥ 1.
            int num3 = 5;
            if (num == 1 && list5.Count > 0 && tmpMaxIndex > -1 && tmpMaxIndex - mainRange.MinIndex < num3 && mainRange.MaxIndex - tmpMaxIndex >= tmpMaxIndex - mainRange.MinIndex - 1)
            {
                surportFieldList.Clear();
                surportFieldList = source2;
            }
            // The fallback builds the histogram again over all supported fields, counting item
            // pairs instead of hits, so six item hits count as 3.
            if (num == 0 || num == 1)
            {
                dictionary2.Clear();
                list5.Clear();
                foreach (string item4 in surportFieldList)
                {
                    if (dictionary[item4] > 0)
                    {
                        if (item4 == SRKeys.Item)
                        {
                            tmpInt = dictionary[item4] / 2;
                        }
                        else
                        {
                            tmpInt = dictionary[item4];
                        }
                        if (dictionary2.ContainsKey(tmpInt))
                        {
                            Dictionary<int, int> dictionary4 = dictionary2;
                            int key = tmpInt;
                            int num2 = dictionary4[key];
                            dictionary4[key] = num2 + 1;
                        }
                        else
                        {
                            dictionary2.Add(tmpInt, 1);
                        }
                        list5.Add(item4);
                    }
                }
                if (dictionary2.Count > 0)
                {
                    tmpInt = dictionary2.Max((KeyValuePair<int, int> foo) => foo.Value);
                    source3.Clear();
                    source3 = dictionary2.Where((KeyValuePair<int, int> foo) => foo.Value == tmpInt).ToList<KeyValuePair<int, int>>();
                    if (source3.Count > 1)
                    {
                        // On a tie, the item pair count is preferred when it is among the most
                        // frequent; otherwise the first field in list order whose adjusted count
                        // is among them wins.
                        if (list5.Contains(SRKeys.Item) && dictionary2[dictionary[SRKeys.Item] / 2] == tmpInt)
                        {
                            num = dictionary[SRKeys.Item] / 2;
                        }
                        else
                        {
                            foreach (string item5 in list5)
                            {
                                int num4;
                                if (item5 == SRKeys.Item)
                                {
                                    num4 = 2;
                                }
                                else
                                {
                                    num4 = 1;
                                }
                                if (dictionary[item5] > 0 && dictionary2[dictionary[item5] / num4] == tmpInt)
                                {
                                    num = dictionary[item5] / num4;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        num = source3[0].Key;
                    }
                    // Fewer than two entries means no split.
                    if (num < 2)
                    {
                        num = -1;
                    }
                }
                else
                {
                    num = -1;
                }
            }

            // From here num is either -1 or at least 2. list3 and pindex get one slot per entry:
            // list3 maps phrase index to field, and pindex holds every index assigned to that
            // entry.
            if (num > 1)
            {
                list3 = new List<Dictionary<int, string>>();
                for (int i = 0; i < num; i++)
                {
                    list3.Add(new Dictionary<int, string>());
                    pindex.Add(new List<int>());
                }
                foreach (string foo2 in surportFieldList)
                {
                    // A field is used only if its hits split evenly into one or two per entry.
                    // With num 3, six item hits give each entry one pair, while seven or nine hits
                    // are skipped.
                    if (dictionary[foo2] > 0 && dictionary[foo2] % num == 0 && dictionary[foo2] / num < 3)
                    {
                        flag = false;
                        tmpInt = dictionary[foo2] / num;
                        // Hits are dealt out in order, so entry j takes the j-th block of tmpInt
                        // consecutive hits; title at 2, 9 and 16 with num 3 puts one index in each
                        // entry.
                        for (int j = 0; j < num; j++)
                        {
                            for (int k = 0; k < tmpInt; k++)
                            {
                                pindex[j].Add(ipList[foo2][k + tmpInt * j]);
                            }
                        }
                        // Entries must stay ordered, with every index in an entry below every
                        // index in the next. Indices from fields accepted earlier are part of this
                        // check, so a field whose hits would interleave with them is rejected.
                        for (int j = 0; j < num - 1; j++)
                        {
                            if (pindex[j].Max() >= pindex[j + 1].Min())
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                        {
                            // The rejected field's indices were appended last, so removing the
                            // trailing tmpInt items from each entry undoes exactly those.
                            for (int j = 0; j < num; j++)
                            {
                                pindex[j].RemoveRange(pindex[j].Count - tmpInt, tmpInt);
                            }
                        }
                        else
                        {
                            for (int j = 0; j < num; j++)
                            {
                                for (int k = 0; k < tmpInt; k++)
                                {
                                    // Each phrase has a single field name, so an index never comes
                                    // from two fields and this Add does not meet a repeated key.
                                    list3[j].Add(ipList[foo2][k + tmpInt * j], foo2);
                                }
                            }
                        }
                    }
                }
                {
                    // With more than 4 labels per entry, the first entry holding a gap of more
                    // than 4 lines between consecutive labels is checked. The fields on the smaller
                    // side of the gap are collected. If the larger side also uses only those
                    // fields, nothing is removed. If not, every field on the smaller side is
                    // removed from all entries, and only that first large gap is acted on.
                    int num5 = 4;
                    if (list3[0].Count > num5)
                    {
                        for (int j = 0; j < num; j++)
                        {
                            // The labels of entry j are sorted by index to find the largest gap
                            // between neighbours. lint is the position of the label just after
                            // that gap, and among equal gaps the first one wins. For keys 3, 4, 5,
                            // 6, 12 and 13 the gap is 6 with lint 4, and 4 > 6/2, so the tail {12,
                            // 13} is the smaller side.
                            var temp = list3[j].ToList();
                            temp.Sort((x, y) => (x.Key.CompareTo(y.Key)));
                            tmpInt = 0;
                            int kint = 0;
                            int lint = 0;
                            list5.Clear();
                            for (int k = 1; k < temp.Count; k++)
                            {
                                kint = temp[k].Key - temp[k - 1].Key;
                                if (kint > tmpInt)
                                {
                                    tmpInt = kint;
                                    lint = k;
                                }
                            }
                            if (tmpInt > num5)
                            {
                                bool flag2 = false;
                                if (lint > temp.Count / 2)
                                {
                                    for (int k = lint; k < temp.Count; k++)
                                    {
                                        if (!list5.Contains(temp[k].Value))
                                        {
                                            list5.Add(temp[k].Value);
                                        }
                                    }
                                    for (int k = 0; k < lint; k++)
                                    {
                                        if (!list5.Contains(temp[k].Value))
                                        {
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int k = 0; k < lint; k++)
                                    {
                                        if (!list5.Contains(temp[k].Value))
                                        {
                                            list5.Add(temp[k].Value);
                                        }
                                    }
                                    for (int k = lint; k < temp.Count; k++)
                                    {
                                        if (!list5.Contains(temp[k].Value))
                                        {
                                            flag2 = true;
                                            break;
                                        }
                                    }
                                }
                                if (!flag2)
                                {
                                    break;
                                }
                                List<int> list6 = new List<int>();
                                for (int k = 0; k < num; k++)
                                {
                                    list6.Clear();
                                    foreach (KeyValuePair<int, string> keyValuePair in list3[k])
                                    {
                                        if (list5.Contains(keyValuePair.Value))
                                        {
                                            list6.Add(keyValuePair.Key);
                                        }
                                    }
                                    foreach (int key in list6)
                                    {
                                        list3[k].Remove(key);
                                        pindex[k].Remove(key);
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // When the first entry starts right at the range start, each entry begins at
                    // its lowest label and the last entry ends at MaxIndex.
                    if (pindex[0].Min() - mainRange.MinIndex == 0)
                    {
                        for (int j = 0; j < num; j++)
                        {
                            list2.Add(pindex[j].Min());
                        }
                        list2.Add(mainRange.MaxIndex + 1);
                    }
                    else
                    {
                        // Otherwise, this counts the phrases before the first entry whose field
                        // differs from the one ParagraphKeyDic gives for this paragraph's name.
                        list.Clear();
                        for (int j = mainRange.MinIndex; j < pindex[0].Min(); j++)
                        {
                            if (this.phraseList[j].FieldName != ParagraphKeys.ParagraphKeyDic[mainRange.ParagraphName])
                            {
                                list.Add(this.phraseList[j].FieldName);
                            }
                        }
                        // If every phrase before the first entry carries that field, the first
                        // entry absorbs them by starting at MinIndex.
                        if (list.Count == 0)
                        {
                            list2.Add(mainRange.MinIndex);
                            for (int j = 1; j < num; j++)
                            {
                                list2.Add(pindex[j].Min());
                            }
                            list2.Add(mainRange.MaxIndex + 1);
                        }
                        else
                        {
                            // Otherwise each later entry is moved back by that many lines, so it
                            // gets a lead-in as long as the first entry's, but never onto or
                            // before the previous entry's last label. With 2 lead lines, an entry
                            // at 20 starts at 18 if the previous entry ends at 15, or at 20 if it
                            // ends at 19.
                            list2.Add(mainRange.MinIndex);
                            for (int j = 1; j < num; j++)
                            {
                                list2.Add((pindex[j].Min() - list.Count <= pindex[j - 1].Max()) ? (pindex[j - 1].Max() + 1) : (pindex[j].Min() - list.Count));
                            }
                            list2.Add(mainRange.MaxIndex + 1);
                        }
                    }
                }
            }
            // With no split, one boundary pair covers the whole range and list3 stays null.
            if (num < 0)
            {
                list2.Add(mainRange.MinIndex);
                list2.Add(mainRange.MaxIndex + 1);
            }
            // Consecutive boundaries become inclusive ranges, so 10, 17, 24 and 31 give 10–16,
            // 17–23 and 24–30.
            List<KeyValuePair<int, int>> list7 = new List<KeyValuePair<int, int>>();
            for (int j = 0; j < list2.Count - 1; j++)
            {
                list7.Add(new KeyValuePair<int, int>(list2[j], list2[j + 1] - 1));
            }
            DoDivideByPatternRangesAndDoTag(mainRange, list7, patterns, list3);
        }
    }
}
