/*
 * Splits a parsed resume paragraph that may hold several work experience entries into one
 * Paragraph per entry, and offers three separate public strategies for it. The first strategy
 * moves a cut point up from the bottom and uses the entry count that
 * ResumeBuilder.GetWorkExperience reports for each piece. It cuts where raising the cut one more
 * line would lower the total, then ReaveDown shifts lines across each cut while the combined count
 * holds. The second and third strategies locate date and company phrases, infer how dates sit
 * relative to company names, and slice the lines at the resulting boundary line indexes. The third
 * also trims the final entry at the heading of another section, and both drop the leading slice
 * unless MatchHelper classifies it as work experience.
 */
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.ResumeParser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    /// <summary>
    /// Stateless container: every member is static and the class has no fields, so all working
    /// state lives in locals and Paragraph copies.
    /// </summary>
    internal class WorkExperienceParagraphSubsectionHelper
    {
        /// <summary>
        /// Entry point of the count-driven strategy. It cleans the paragraph with
        /// ParagraphHelper.RemoveOtherFieldLeniency, splits it with Subsection, and runs ReaveDown
        /// only when there are at least two parts to rebalance. It returns at least one paragraph,
        /// and the fallback is the cleaned paragraph rather than the argument as passed.
        /// </summary>
        public static List<Paragraph> WorkExperienceParagraphSubsection(Paragraph paragraph)
        {
            paragraph = ParagraphHelper.RemoveOtherFieldLeniency(paragraph);
            var result = Subsection(paragraph);
            if (result != null && result.Count >= 2)
            {
                ReaveDown(result);
            }
            if (result == null || result.Count == 0)
            {
                result = new List<Paragraph>();
                result.Add(paragraph);
            }
            return result;
        }

        /// <summary>
        /// Recursive splitter that compares the entry count of the whole paragraph with the
        /// combined counts of a head/tail split, moving the cut upward one line at a time. The
        /// names are reversed: firstParagraph holds the tail (the last i lines) and lastParagraph
        /// holds the head.
        /// </summary>
        private static List<Paragraph> Subsection(Paragraph paragraph)
        {
            var paragraphList = new List<Paragraph>();
            int firstCount = 0;
            ResumeBuilder.GetWorkExperience(paragraph, out firstCount);
            // Zero or one detected entry leaves nothing to split, so the paragraph is returned
            // whole.
            if (firstCount <= 1)
            {
                paragraphList.Add(paragraph);
                return paragraphList;
            }

            for (int i = 1; i < paragraph.Lines.Count; i++)
            {
                var firstParagraph = paragraph.Copy();
                var lastParagraph = paragraph.Copy();

                firstParagraph.Lines = paragraph.Lines.Skip(paragraph.Lines.Count - i).ToList();
                lastParagraph.Lines = paragraph.Lines.Take(paragraph.Lines.Count - i).ToList();

                int lastCount = 0;
                ResumeBuilder.GetWorkExperience(lastParagraph, out lastCount);
                int firstCountItem = 0;
                ResumeBuilder.GetWorkExperience(firstParagraph, out firstCountItem);

                // firstCount holds the total of the previous split, or of the whole paragraph
                // before i = 1. The cut therefore stops at the first step where raising it one
                // more line loses an entry, and i = 1 only seeds that total.
                if (i > 1 && firstCount > lastCount + firstCountItem)
                {
                    firstParagraph.Lines = paragraph.Lines.Skip(paragraph.Lines.Count - i + 1).ToList();
                    lastParagraph.Lines = paragraph.Lines.Take(paragraph.Lines.Count - i + 1).ToList();
                    paragraphList.Add(lastParagraph);
                    paragraphList.AddRange(Subsection(firstParagraph));
                    break;
                }
                else
                {
                    // No entry was lost, so this split's total becomes the baseline for the next
                    // cut, one line higher.
                    firstCount = lastCount + firstCountItem;
                }
            }
            // Reached when the cut has climbed to just below the first line without any drop in
            // the total, so the paragraph stays whole.
            if (paragraphList.Count == 0)
            {
                paragraphList.Add(paragraph);
            }
            return paragraphList;
        }

        /// <summary>
        /// Adjusts each boundary between neighbouring parts, left to right, by trying to pull
        /// leading lines of the next part onto the end of the current one. Part i + 1 may already
        /// have lost lines to part i when it is paired with part i + 2.
        /// </summary>
        private static void ReaveDown(List<Paragraph> paragraphList)
        {
            if (paragraphList == null || paragraphList.Count <= 1)
            {
                return;
            }
            for (int i = 0; i < paragraphList.Count - 1; i++)
            {
                var lastParagraph = paragraphList[i].Copy();
                var firstParagraph = paragraphList[i + 1].Copy();

                // Combined entry count of this pair before any line is moved, used as the
                // baseline.
                int countLast = 0;
                int countFirst = 0;
                ResumeBuilder.GetWorkExperience(lastParagraph, out countLast);
                ResumeBuilder.GetWorkExperience(firstParagraph, out countFirst);

                // Trial moves are made on the Copy() results, and the real parts in the list are
                // changed only when a drop is found below.
                for (int j = 0; j < paragraphList[i + 1].Lines.Count; j++)
                {
                    lastParagraph.Lines.Add(firstParagraph.Lines[0]);
                    firstParagraph.Lines = firstParagraph.Lines.Skip(1).ToList();

                    int lastCountReave = 0;
                    int firstCountReave = 0;
                    ResumeBuilder.GetWorkExperience(lastParagraph, out lastCountReave);
                    ResumeBuilder.GetWorkExperience(firstParagraph, out firstCountReave);

                    // Lines are moved one at a time while the combined count does not drop, and at
                    // the first drop the j lines moved before it are committed. Example: if
                    // pulling one line keeps the total at 2 and pulling a second drops it to 1,
                    // then j = 1 and one line moves. A drop at j = 0 moves nothing, and if the
                    // total never drops the boundary stays where it was.
                    if (countLast + countFirst > lastCountReave + firstCountReave)
                    {
                        if (j > 0)
                        {
                            paragraphList[i].Lines.AddRange(paragraphList[i + 1].Lines.Take(j));
                            paragraphList[i + 1].Lines = paragraphList[i + 1].Lines.Skip(j).ToList();
                        }
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Boundary strategy built on pairs of a date phrase and a company phrase. A date is paired
        /// with a company on its own line, or failing that with one on the line directly above or
        /// below, and each list keeps at most one pair per company line.
        /// </summary>
        public static List<Paragraph> WorkExperienceParagraphSubsection2(Paragraph paragraph)
        {
            var ret = new List<Paragraph>();
            var datePhraseList = ParagraphHelper.GetDatePhrases(paragraph);
            var companyPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, FieldType.Company, FieldType.Company.Split(','), 1, 0.4, true);
            var jobTitlePhraseList = ParagraphHelper.GetTargetPhrases(paragraph, FieldType.JobTitle, "title".Split(','), 2, 0, true);

            var boundaryList = new List<int>();
            if (datePhraseList != null && companyPhraseList != null)
            {
                var datePhraseListDesc = new List<KeyValuePair<Phrase, Phrase>>();
                var datePhraseListAsc = new List<KeyValuePair<Phrase, Phrase>>();
                foreach (var datePhrase in datePhraseList)
                {
                    var p1 = companyPhraseList.Find(item => item.LineIndex == datePhrase.LineIndex);
                    if (p1 != null)
                    {
                        if (!datePhraseListDesc.Exists(item => item.Value.LineIndex == p1.LineIndex))
                        {
                            datePhraseListDesc.Add(new KeyValuePair<Phrase, Phrase>(datePhrase, p1));
                        }
                    }
                    else
                    {
                        var p2 = companyPhraseList.Find(item => (item.LineIndex != datePhrase.LineIndex) && Math.Abs(item.LineIndex - datePhrase.LineIndex) <= 1);
                        if (p2 != null && !datePhraseListAsc.Exists(item => item.Value.LineIndex == p2.LineIndex))
                        {
                            datePhraseListAsc.Add(new KeyValuePair<Phrase, Phrase>(datePhrase, p2));
                        }
                    }
                }
                // The larger of the same-line and adjacent-line pair lists is used, and on a tie
                // the adjacent-line list wins.
                var datePhraseMax = datePhraseListDesc;
                if (datePhraseListAsc.Count >= datePhraseListDesc.Count)
                {
                    datePhraseMax = datePhraseListAsc;
                }
                if (datePhraseMax.Count > 0)
                {
                    // Counts pairs whose date phrase precedes its company phrase by Index, to
                    // decide whether entries open with the date or with the company.
                    int downDirection = 0;
                    foreach (var kl in datePhraseMax)
                    {
                        if (kl.Key.Index < kl.Value.Index)
                        {
                            downDirection++;
                        }
                    }
                    // A strict majority of date-first pairs makes each date line the start of an
                    // entry. Otherwise, including a tie, only company-first pairs are kept and
                    // each company line starts an entry. Example: 3 date-first pairs out of 4 make
                    // those 3 date lines the boundaries.
                    if (downDirection > datePhraseMax.Count - downDirection)
                    {
                        datePhraseMax = datePhraseMax.Where(item => item.Key.Index < item.Value.Index).ToList();
                        boundaryList.AddRange(datePhraseMax.Select(item => item.Key.LineIndex));
                    }
                    else
                    {
                        datePhraseMax = datePhraseMax.Where(item => item.Key.Index > item.Value.Index).ToList();
                        boundaryList.AddRange(datePhraseMax.Select(item => item.Value.LineIndex));
                    }

                    // n boundaries give n + 1 parts: the lines before the first boundary, then
                    // each half-open range [boundary[i-1], boundary[i]), then everything from the
                    // last boundary on. The ranges assume ascending boundaries, so an out-of-order
                    // or repeated boundary yields an empty part.
                    for (int i = 0; i < boundaryList.Count; i++)
                    {
                        var sp = paragraph.Copy();
                        if (i == 0)
                        {
                            sp.Lines = sp.Lines.Where(item => item.Index < boundaryList[i]).ToList();
                        }
                        else
                        {
                            sp.Lines = sp.Lines.Where(item => (item.Index >= boundaryList[i - 1]) && (item.Index < boundaryList[i])).ToList();
                        }
                        ret.Add(sp);
                    }
                    var lastSp = paragraph.Copy();
                    lastSp.Lines = lastSp.Lines.Where(item => item.Index >= boundaryList.Last()).ToList();
                    ret.Add(lastSp);
                }
            }
            if (ret.Count <= 0)
            {
                ret.Add(paragraph);
            }


            // The first part is the text ahead of the first entry, and it is kept only if
            // MatchHelper.GetPhraseParagraphName names its phrases as work experience. This also
            // applies when no boundary was found, so the returned list can be empty.
            var line = new List<Phrase>();
            ret[0].Lines.ForEach(l => line.AddRange(l.Phreses));
            var type = MatchHelper.GetPhraseParagraphName(line, FieldType.WorkExperience);
            if (string.IsNullOrWhiteSpace(type) || !type.Equals(FieldType.WorkExperience, StringComparison.OrdinalIgnoreCase))
            {
                ret.Remove(ret[0]);
            }

            return ret;
        }

        /// <summary>
        /// Boundary strategy that learns the usual spacing between dates and company names from the
        /// phrases themselves, then trims the last entry where another section begins.
        /// </summary>
        public static List<Paragraph> WorkExperienceParagraphSubsection3(Paragraph paragraph)
        {
            var ret = new List<Paragraph>();
            var datePhraseList = ParagraphHelper.GetDatePhrases(paragraph);
            var companyPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, FieldType.Company, FieldType.Company.Split(','), 1, 0.4, true);

            var boundaryList = new List<int>();
            // Both phrase lists must be non-empty, otherwise the paragraph is kept whole.
            if (datePhraseList != null && datePhraseList.Count > 0 && companyPhraseList != null && companyPhraseList.Count > 0)
            {
                var lineIndexGapCountDic = new Dictionary<int, int>();
                #region 判断分割符与公司名称可能的行间距

                // Tallies Index gaps of at most 2 between consecutive date phrases, to find how
                // far a date typically sits from the next date phrase.
                for (int i = 0; i < datePhraseList.Count - 1; i++)
                {
                    int indexGap = datePhraseList[i + 1].Index - datePhraseList[i].Index;
                    if (indexGap <= 2)
                    {
                        if (!lineIndexGapCountDic.ContainsKey(indexGap))
                        {
                            lineIndexGapCountDic.Add(indexGap, 0);
                        }
                        lineIndexGapCountDic[indexGap]++;
                    }
                }
                int dateRightSpace = 0;
                if (lineIndexGapCountDic.Count > 0)
                {
                    // dateRightSpace is the single most frequent gap, and among several equally
                    // frequent gaps (but not all of them) the smallest wins. If every gap ties,
                    // including when only one gap value occurs, it stays 0. Example: gaps {1 seen
                    // 3 times, 2 seen once} give 1, while {1 seen twice, 2 seen twice} give 0.
                    int max = lineIndexGapCountDic.OrderByDescending(item => item.Value).First().Value;
                    var keyGapMaxCountList = lineIndexGapCountDic.Where(item => item.Value == max).ToList();
                    if (keyGapMaxCountList.Count == lineIndexGapCountDic.Count)
                    {
                        dateRightSpace = 0;
                    }
                    else if (keyGapMaxCountList.Count > 1)
                    {
                        dateRightSpace = keyGapMaxCountList.OrderBy(item => item.Key).First().Key;
                    }
                    else { dateRightSpace = keyGapMaxCountList[0].Key; }
                }
                #endregion
                #region 去除分割符重叠
                var rList = new List<int>();
                for (int i = 0; i < datePhraseList.Count - 1; i++)
                {
                    int indexGap = datePhraseList[i + 1].Index - datePhraseList[i].Index;
                    if (!rList.Contains(datePhraseList[i].LineIndex))
                    {
                        rList.Add(datePhraseList[i].LineIndex);
                        if (indexGap == dateRightSpace)
                        {
                            i++;
                            continue;
                        }
                    }
                }
                #endregion
                #region 获取公司名称和时间行间最大中距的行间距
                var dateLineIndexGapCountDic = new Dictionary<int, int>();
                var companyLineIndexGapCountDic = new Dictionary<int, int>();
                // For each company phrase, records the line distance to the nearest date before it
                // (the last in list order with a smaller Index) and to the first date after it,
                // and tallies each direction separately.
                for (int i = 0; i < companyPhraseList.Count; i++)
                {
                    var left = datePhraseList.Where(item => item.Index < companyPhraseList[i].Index).ToList();//时间在公司名称上方
                    if (left != null && left.Count > 0)
                    {
                        int indexGap = companyPhraseList[i].LineIndex - left.Last().LineIndex;
                        if (!dateLineIndexGapCountDic.ContainsKey(indexGap))
                        {
                            dateLineIndexGapCountDic.Add(indexGap, 0);
                        }
                        dateLineIndexGapCountDic[indexGap]++;
                    }
                    var right = datePhraseList.Where(item => item.Index > companyPhraseList[i].Index).ToList();//时间在公司名称下方
                    if (right != null && right.Count > 0)
                    {
                        int indexGap = right[0].LineIndex - companyPhraseList[i].LineIndex;
                        if (!companyLineIndexGapCountDic.ContainsKey(indexGap))
                        {
                            companyLineIndexGapCountDic.Add(indexGap, 0);
                        }
                        companyLineIndexGapCountDic[indexGap]++;
                    }
                }

                int maxDateLineCount = dateLineIndexGapCountDic.Count <= 0 ? 0 : dateLineIndexGapCountDic.Max(item => item.Value);
                int maxCompanyLineCount = companyLineIndexGapCountDic.Count <= 0 ? 0 : companyLineIndexGapCountDic.Max(item => item.Value);

                #endregion
                #region 以时间和公司名称的元素位置计算判断属于两者中谁的权重更大
                int dateAndCompanyRightSpace = 0;
                // Runs only if at least one direction produced a distance. The direction whose top
                // distance occurs more often wins, and a tie favours dates above companies. The
                // chosen spacing is the smallest distance with that top frequency.
                if (maxDateLineCount > 0 || maxCompanyLineCount > 0)
                {
                    bool isDownDirection = false;//时间是否在公司名称下方
                    if (maxDateLineCount < maxCompanyLineCount)
                    {
                        isDownDirection = true;//时间是否在公司名称下方
                        dateAndCompanyRightSpace = companyLineIndexGapCountDic.Where(item => item.Value == maxCompanyLineCount).Min(item => item.Key);
                    }
                    else
                    {
                        isDownDirection = false;//时间是否在公司名称下方
                        dateAndCompanyRightSpace = dateLineIndexGapCountDic.Where(item => item.Value == maxDateLineCount).Min(item => item.Key);
                    }

                    if (isDownDirection)
                    {
                        // Company-first layout: a company line starts an entry when some date
                        // phrase lies exactly that many lines below it.
                        foreach (var companyPhrase in companyPhraseList)
                        {
                            var datePhrase = datePhraseList.Find(item => item.LineIndex - companyPhrase.LineIndex == dateAndCompanyRightSpace);
                            if (datePhrase != null)
                            {
                                boundaryList.Add(companyPhrase.LineIndex);
                            }
                        }
                    }
                    else
                    {
                        foreach (var companyPhrase in companyPhraseList)
                        {
                            var datePhrase = datePhraseList.Find(item => companyPhrase.LineIndex - item.LineIndex == dateAndCompanyRightSpace);
                            if (datePhrase != null)
                            {
                                if (dateRightSpace > 0)
                                {
                                    var dp = datePhraseList.FirstOrDefault(item => datePhrase.Index - item.Index == dateRightSpace);
                                    if (dp != null)
                                    {
                                        boundaryList.Add(dp.LineIndex);
                                    }
                                    else
                                    {
                                        boundaryList.Add(datePhrase.LineIndex);
                                    }
                                }
                                else
                                {
                                    boundaryList.Add(datePhrase.LineIndex);
                                }
                            }
                        }
                    }
                }
                #endregion
                // Slicing works as in the second strategy: the lines before the first boundary,
                // half-open ranges between boundaries, then the rest.
                if (boundaryList.Count > 0)
                {
                    for (int i = 0; i < boundaryList.Count; i++)
                    {
                        var sp = paragraph.Copy();
                        if (i == 0)
                        {
                            sp.Lines = sp.Lines.Where(item => item.Index < boundaryList[i]).ToList();
                        }
                        else
                        {
                            sp.Lines = sp.Lines.Where(item => (item.Index >= boundaryList[i - 1]) && (item.Index < boundaryList[i])).ToList();
                        }
                        ret.Add(sp);
                    }
                    var lastSp = paragraph.Copy();
                    lastSp.Lines = lastSp.Lines.Where(item => item.Index >= boundaryList.Last()).ToList();
                    ret.Add(lastSp);
                }

            }
            if (ret.Count <= 0)
            {
                ret.Add(paragraph);
            }
            #region 剔除最后一个工作经历中落在下一个模块的工作经历

            // Finds where the last entry's own content starts: the later of the lines holding a
            // phrase whose text equals the extracted company or starting date, compared
            // case-insensitively.
            var last1Workexp = ResumeBuilder.GetWorkExperience(ret[ret.Count - 1]);
            var last1Paragraph = ret[ret.Count - 1];
            if (last1Workexp != null && last1Workexp.workExpInfo != null)
            {
                int beginLineIndex = 0;
                if (!string.IsNullOrWhiteSpace(last1Workexp.workExpInfo.Company))
                {
                    var last1WorkexpLine = last1Paragraph.Lines.FirstOrDefault(line => line.Phreses.Exists(p => p.Content.Equals(last1Workexp.workExpInfo.Company, StringComparison.OrdinalIgnoreCase)));
                    if (last1WorkexpLine != null)
                    {
                        beginLineIndex = last1WorkexpLine.Index;
                    }
                }

                if (!string.IsNullOrWhiteSpace(last1Workexp.workExpInfo.StartingDate))
                {
                    var last1WorkexpLine = last1Paragraph.Lines.FirstOrDefault(line => line.Phreses.Exists(p => p.Content.Equals(last1Workexp.workExpInfo.StartingDate, StringComparison.OrdinalIgnoreCase)));
                    if (last1WorkexpLine != null && last1WorkexpLine.Index > beginLineIndex)
                    {
                        beginLineIndex = last1WorkexpLine.Index;
                    }
                }

                // A start of 0 disables trimming, even when the match really is on the line with
                // Index 0. The first later line holding a phrase of another paragraph key with
                // FieldProbability of at least 0.8 is taken as the next section, and it and
                // everything below it are cut off. This changes the part in ret in place, and in
                // the fallback case that part is the paragraph passed in.
                if (beginLineIndex > 0)
                {
                    var pKeyList = ParagraphFieldHelper.ParagraphKeyList.Where(item => !item.Equals(FieldType.KeyWorkExperience, StringComparison.OrdinalIgnoreCase)).ToList();
                    var paragraphLine = last1Paragraph.Lines.FirstOrDefault(line => line.Index > beginLineIndex && line.Phreses.Exists(p => pKeyList.Contains(p.FieldName) && p.FieldProbability >= 0.8));
                    if (paragraphLine != null)
                    {
                        last1Paragraph.Lines = last1Paragraph.Lines.Where(line => line.Index < paragraphLine.Index).ToList();
                    }
                }
            }

            #endregion

            // Applies the same leading-part filter as the second strategy, so the list can come
            // back empty.
            var line1 = new List<Phrase>();
            ret[0].Lines.ForEach(l => line1.AddRange(l.Phreses));
            var type = MatchHelper.GetPhraseParagraphName(line1, FieldType.WorkExperience);
            if (string.IsNullOrWhiteSpace(type) || !type.Equals(FieldType.WorkExperience, StringComparison.OrdinalIgnoreCase))
            {
                ret.Remove(ret[0]);
            }

            return ret;
        }
    }
}
