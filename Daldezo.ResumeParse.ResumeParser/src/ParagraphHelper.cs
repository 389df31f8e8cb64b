/*
 * Locates resume sections in a parsed text of lines and phrases, where each phrase carries a
 * FieldProbabilityDic of field scores, then prunes, splits and reads values from them. The main
 * path scores lines in GetParagraph, cuts the scores into runs, and merges and widens the runs
 * through PeakValueUnite and BoundaryCompute. The RemoveOther* helpers then prune lines with
 * VerdictLineInParagraph, Subsection splits a section into records, and GetTextFieldValue,
 * GetFieldValueByKey and SetPropertyValue pull values out. Every member is static and the only
 * shared state is the regex; several helpers change the given paragraph's lines or phrases in
 * place and return the same object. Many filters treat the first entries of a phrase's dictionary
 * as its leading fields.
 */
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.Service.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// 段落帮助类
    /// </summary>
    public class ParagraphHelper
    {
        /// <summary>
        /// Matches runs of non-word characters, underscores and '|'. Subsection drops a phrase when
        /// the first match covers its whole content, meaning the phrase holds only punctuation,
        /// spaces or underscores.
        /// </summary>
        static Regex regex = new Regex(@"([\W|_])+");
        /// <summary>
        /// 根据字段概率找段落，不完善
        /// </summary>
        /// <param name="text"></param>
        /// <param name="paragraphKey"></param>
        /// <param name="paragraphType"></param>
        /// <param name="paragraphName"></param>
        /// <returns></returns>
        public static Paragraph GetParagraph(Text text, string paragraphKey, Type paragraphType, string paragraphName)
        {
            // Finds a section by its heading phrase. The start is the line holding the most
            // confident phrase labelled paragraphKey (above 0.8), and the section ends just before
            // the next line that holds any known section key above 0.8. The key list comes from
            // the fields of KeyResume under the name paragraphKey. Returns null when the text is
            // empty or no heading is found.
            List<string> paragraphKeyList = GetParagraphFieldNameList(typeof(KeyResume), "paragraphKey");
            Paragraph paragraph = new Paragraph(paragraphName, paragraphType);
            paragraph.FieldList = GetParagraphFieldNameList(paragraphType, paragraphName);
            if (text != null && text.Lines != null && text.Lines.Count > 0)
            {
                //第一行的索引
                var fLine = text.Lines.Select(line => new { line.Index, Phrese = line.Phreses.Find(p => p.FieldProbability > 0.8 && p.FieldName.Equals(paragraphKey, StringComparison.OrdinalIgnoreCase)) }).Where(item => item.Phrese != null)
                        .ToList();

                if (fLine != null && fLine.Count > 0)
                {
                    // OrderByDescending is stable, so among equally confident headings the
                    // earliest line in the list wins.
                    var fLine2 = fLine.OrderByDescending(item => item.Phrese.FieldProbability).FirstOrDefault();
                    if (fLine2 != null)
                    {
                        //判断是否有下一个段落
                        var nLine = text.Lines.Find(line => line.Index > fLine2.Index && line.Phreses.Exists(p => p.FieldProbability > 0.8 && paragraphKeyList.Contains(p.FieldName)));
                        if (nLine != null && nLine.Phreses != null && nLine.Phreses.Count > 0)
                        {
                            paragraph.Lines = text.Lines.Where(line => line.Index >= fLine2.Index && line.Index < nLine.Index).ToList();
                            return paragraph;
                        }
                        else
                        {

                            // With no later section key, the section runs to the last line of the
                            // text.
                            paragraph.Lines = text.Lines.Where(line => line.Index >= fLine2.Index).ToList();
                            return paragraph;
                        }
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// 获取段落
        /// </summary>
        /// <param name="text"></param>
        /// <param name="paragraphType"></param>
        /// <param name="paragraphName"></param>
        /// <param name="space"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static Paragraph GetParagraph(Text text, Type paragraphType, string paragraphName, int space = 2, int length = 0)
        {
            // Scores every line by how well its phrases fit the section's fields, cuts the score
            // sequence into runs at or above 0.5, and hands those runs to the six-argument
            // PeakValueUnite. That method keeps the widest run plus nearby or long ones and
            // refines each edge. space and length pass straight through to it. When no run is
            // found, Lines ends up null.
            Paragraph paragraph = new Paragraph(paragraphName, paragraphType);
            List<string> fieldList = GetParagraphFieldNameList(paragraphType, paragraphName);
            //工作经历增加DescriptionInfomation标记
            if (paragraphName.Equals("WorkExperience", StringComparison.OrdinalIgnoreCase))
            {
                // Work experience also scores the DescriptionInfomation sub-fields, so lines of
                // job description can reach the threshold as well.
                if (ParagraphFieldHelper.SubParagraphFieldListDic.ContainsKey("DescriptionInfomation"))
                {
                    fieldList.AddRange(ParagraphFieldHelper.SubParagraphFieldListDic["DescriptionInfomation"]);
                }
            }
            paragraph.FieldList = fieldList;
            // Date probabilities do not count toward a line's score; only the section's other
            // fields do.
            List<string> pluralFieldList = fieldList.Where(l => !l.Equals("Date", StringComparison.OrdinalIgnoreCase)).ToList();//标记非复数标记
            if (fieldList != null && fieldList.Count > 0)
            {
                //算段落概率
                Dictionary<int, double> lineProbabilityDic = new Dictionary<int, double>();
                foreach (Line line in text.Lines)
                {
                    if (!lineProbabilityDic.ContainsKey(line.Index))
                    {
                        List<double> list = new List<double>();
                        foreach (Phrase phrase in line.Phreses)
                        {
                            // Reads FieldProbabilityDic by key for each scoring field, so every
                            // phrase is expected to carry an entry for each of them.
                            list.Add(pluralFieldList.Select(item => phrase.FieldProbabilityDic[item]).Max());
                        }

                        lineProbabilityDic.Add(line.Index, list.Max());
                    }
                }
                //指定边界判断
                var minProbability = 0.5;
                int forwardBoundary = 0;
                int offsideBoundary = 0;
                int flag = 0;
                List<int[]> boundaryList = new List<int[]>();
                // Each pass scans from flag for one run. The start is the first line scoring at
                // least 0.5; the end is the first later line that scores below 0.5 together with
                // the line after it, or else the last line. Example: scores 0.1, 0.7, 0.8, 0.2,
                // 0.3, 0.9, 0.6 give [1,3] on the first pass, and the next pass starts at 3 and
                // gives [5,6].
                while (true)
                {
                    // Entries are read by position as dictionary keys, so the loop assumes line
                    // indexes run from 0 to Count-1.
                    for (int i = flag; i < lineProbabilityDic.Count; i++)
                    {
                        if (forwardBoundary == 0 && i < lineProbabilityDic.Count && lineProbabilityDic[i] >= minProbability)
                        {
                            forwardBoundary = i;
                        }
                        // The i < Count-2 limit keeps i+1 inside the dictionary; near the end, the
                        // last-line case below closes the run instead. The recorded end is the
                        // first low line, not the last high one.
                        if (offsideBoundary == 0 && forwardBoundary > 0 && i < lineProbabilityDic.Count - 2 && lineProbabilityDic[i] < minProbability && lineProbabilityDic[i + 1] < minProbability)
                        {
                            offsideBoundary = i;
                            break;
                        }
                        if (i == lineProbabilityDic.Count - 1)
                        {
                            offsideBoundary = i;
                        }
                    }
                    // Stops when the found start lies after the end, so no inverted run is stored.
                    if (forwardBoundary > offsideBoundary)
                    {
                        break;
                    }
                    if (forwardBoundary > 0)
                    {
                        boundaryList.Add(new int[2] { forwardBoundary, offsideBoundary });
                    }
                    // The next pass starts at this run's end, a low-scoring line, so that line
                    // cannot open the next run.
                    flag = offsideBoundary;
                    // Reaching the last line ends the scan. When no run is found, the inner loop
                    // still sets the end to the last line, so that case also stops here.
                    if (offsideBoundary >= lineProbabilityDic.Count - 1)
                    {
                        break;
                    }
                    forwardBoundary = 0;
                    offsideBoundary = 0;
                }
                paragraph.Lines = PeakValueUnite(boundaryList, lineProbabilityDic, minProbability, text, space, length);
            }
            return paragraph;
        }

        /// <summary>
        /// 新获取段落
        /// </summary>
        /// <param name="text"></param>
        /// <param name="paragraphType"></param>
        /// <param name="paragraphName"></param>
        /// <param name="space"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static Paragraph GetParagraphNew(Text text, Type paragraphType, string paragraphName, int space = 2, int length = 0)
        {
            // Keeps, in text order, every line that VerdictLineInParagraph accepts for the
            // section's fields, with no run or gap logic.
            Paragraph paragraph = new Paragraph(paragraphName, paragraphType);
            List<string> fieldList = GetParagraphFieldNameList(paragraphType, paragraphName);
            paragraph.FieldList = fieldList;
            foreach (var line in text.Lines)
            {
                if (VerdictLineInParagraph(line, fieldList))
                {
                    paragraph.Lines.Add(line);
                }
            }
            return paragraph;
        }

        /// <summary>
        /// 根据索引边界计算出上下索引边界，用于行合并
        /// </summary>
        /// <param name="lineProbabilityDic"></param>
        /// <param name="boundary"></param>
        /// <param name="count"></param>
        /// <param name="minProbability"></param>
        /// <returns></returns>
        private static int BoundaryCompute(Dictionary<int, double> lineProbabilityDic, int boundary, int count, double minProbability)
        {
            // Refines a run edge by smoothing. It gathers the scores of up to count lines at and
            // below boundary and up to count lines at and above it (five lines for count 3), then
            // averages each inner line with its two neighbours. It returns the first line where
            // the average crosses minProbability, taking the earlier line of the pair. With no
            // crossing, the edge stays where it was.
            Dictionary<int, double> probabilityList = new Dictionary<int, double>();
            int flag = boundary;
            for (int i = 0; i < count; i++)
            {
                if (flag < 0)
                {
                    break;
                }
                if (!probabilityList.ContainsKey(flag))
                {
                    probabilityList.Add(flag, lineProbabilityDic[flag]);
                }
                flag--;
            }
            flag = boundary;
            for (int i = 0; i < count; i++)
            {
                // Both walks stop at the ends of the score range, so near the first or last line
                // the window is shorter and fewer averages exist.
                if (flag >= lineProbabilityDic.Count)
                {
                    break;
                }
                if (!probabilityList.ContainsKey(flag))
                {
                    probabilityList.Add(flag, lineProbabilityDic[flag]);
                }
                flag++;
            }
            var boundaryList = probabilityList.OrderBy(item => item.Key).ToList();
            Dictionary<int, double> computeList = new Dictionary<int, double>();
            for (int i = 1; i < boundaryList.Count - 1; i++)
            {
                computeList.Add(boundaryList[i].Key, (boundaryList[i - 1].Value + boundaryList[i].Value + boundaryList[i + 1].Value) / 3);
            }
            var computeList2 = computeList.ToList();
            for (int i = 0; i < computeList2.Count - 1; i++)
            {
                if ((computeList2[i].Value >= minProbability && computeList2[i + 1].Value < minProbability)
                    || (computeList2[i].Value < minProbability && computeList2[i + 1].Value >= minProbability))
                {
                    // The earlier key of the pair is returned whether the average rises or falls.
                    // A start edge therefore moves to the line before the rise, and an end edge to
                    // the last line before the drop.
                    return computeList2[i].Key;
                }
            }
            return boundary;
        }

        /// <summary>
        /// 峰值合并并剔除
        /// </summary>
        /// <param name="boundaryList"></param>
        /// <param name="lineProbabilityDic"></param>
        /// <param name="minProbability"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private static List<Line> PeakValueUniteAndThrow(List<int[]> boundaryList, Dictionary<int, double> lineProbabilityDic, double minProbability, Text text)
        {
            // Merges runs into one block around the widest run and returns the text lines of that
            // block only. Each edge is refined by BoundaryCompute and widened by one line. With no
            // runs, both edges start at 0.
            int forwardBoundary = 0;
            int offsideBoundary = 0;
            if (boundaryList.Count > 1)
            {
                // Width is end minus start; on a tie the first run of the greatest width wins.
                var maxBoundary = boundaryList.Max(item => item[1] - item[0]);
                var maxIndex = 0;
                for (int i = 0; i < boundaryList.Count; i++)
                {
                    if (boundaryList[i][1] - boundaryList[i][0] == maxBoundary)
                    {
                        maxIndex = i;
                        break;
                    }
                }
                // Walks back through positions maxIndex-1 down to 1. A run is absorbed when its
                // end lies within three lines of the block's current start, so each absorbed run
                // lets further runs chain in. The widest run's array is changed in place, so the
                // caller's list sees the merged bounds.
                for (int i = maxIndex - 1; i > 0; i--)
                {
                    if (boundaryList[maxIndex][0] - boundaryList[i][1] <= 3)
                    {
                        boundaryList[maxIndex][0] = boundaryList[i][0];
                    }
                }
                // Later runs are absorbed when their start lies within three lines of the current
                // end, again chaining from the updated end.
                for (int i = maxIndex + 1; i < boundaryList.Count; i++)
                {
                    if (boundaryList[i][0] - boundaryList[maxIndex][1] <= 3)
                    {
                        boundaryList[maxIndex][1] = boundaryList[i][1];
                    }
                }
                forwardBoundary = boundaryList[maxIndex][0];
                offsideBoundary = boundaryList[maxIndex][1];
            }
            else if (boundaryList.Count > 0)
            {
                forwardBoundary = boundaryList[0][0];
                offsideBoundary = boundaryList[0][1];
            }
            //计算出边界
            var forwardBoundary2 = BoundaryCompute(lineProbabilityDic, forwardBoundary, 3, minProbability);
            var offsideBoundary2 = BoundaryCompute(lineProbabilityDic, offsideBoundary, 3, minProbability);
            //分割段落
            return text.Lines.Where(line => line.Index >= forwardBoundary2 - 1 && line.Index <= offsideBoundary2 + 1).ToList();
        }

        /// <summary>
        /// 峰值合并并剔除
        /// </summary>
        /// <param name="boundaryList"></param>
        /// <param name="lineProbabilityDic"></param>
        /// <param name="minProbability"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private static List<Line> PeakValueUnite(List<int[]> boundaryList, Dictionary<int, double> lineProbabilityDic, double minProbability, Text text)
        {
            // Keeps every run instead of choosing one. Each run is refined with BoundaryCompute,
            // widened by one line on each side, and its lines appended in run order. Any Index
            // already taken where runs overlap is skipped.
            List<Line> lineList = new List<Line>();
            int forwardBoundary = 0;
            int offsideBoundary = 0;
            foreach (var item in boundaryList)
            {
                forwardBoundary = item[0];
                offsideBoundary = item[1];
                //计算出边界
                var forwardBoundary2 = BoundaryCompute(lineProbabilityDic, forwardBoundary, 3, minProbability);
                var offsideBoundary2 = BoundaryCompute(lineProbabilityDic, offsideBoundary, 3, minProbability);
                //分割段落
                foreach (var line in text.Lines.Where(line => line.Index >= forwardBoundary2 - 1 && line.Index <= offsideBoundary2 + 1).ToList())
                {
                    if (!lineList.Exists(l => l.Index == line.Index))
                    {
                        lineList.Add(line);
                    }
                }
            }
            return lineList;
        }

        /// <summary>
        /// 峰值合并2
        /// </summary>
        /// <param name="boundaryList"></param>
        /// <param name="lineProbabilityDic"></param>
        /// <param name="minProbability"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private static List<Line> PeakValueUnite(List<int[]> boundaryList, Dictionary<int, double> lineProbabilityDic, double minProbability, Text text, int space, int length)
        {
            // No runs means no lines, so the caller stores null as the section's Lines.
            if (boundaryList == null || boundaryList.Count <= 0)
            {
                return null;
            }
            List<Line> lineList = new List<Line>();
            int forwardBoundary = 0;
            int offsideBoundary = 0;
            // The widest run anchors the section; on a tie the earliest run wins.
            var maxBoundary = boundaryList.Max(item => item[1] - item[0]);
            var maxIndex = 0;
            for (int i = 0; i < boundaryList.Count; i++)
            {
                if (boundaryList[i][1] - boundaryList[i][0] == maxBoundary)
                {
                    maxIndex = i;
                    break;
                }
            }
            // A non-positive length defaults to half the widest run's width, rounded down: a width
            // of 10 gives 5.
            if (length <= 0)
            {
                length = (boundaryList[maxIndex][1] - boundaryList[maxIndex][0]) / 2;
            }
            List<int[]> bList = new List<int[]>();
            bList.Add(boundaryList[maxIndex]);
            // Earlier runs join, nearest first, when they are at least length wide or when their
            // end lies within space lines of the lowest start kept so far, so a chain of close
            // runs can join one by one. Example: runs [1,3] and [5,12] with space 2: the widest is
            // [5,12] and length is 3; [1,3] is narrower, but 5-3=2, so it joins.
            for (int i = maxIndex - 1; i >= 0; i--)
            {
                if (boundaryList[i][1] - boundaryList[i][0] >= length)
                {
                    bList.Add(boundaryList[i]);
                }
                else if (bList.Select(item => item[0]).Min() - boundaryList[i][1] <= space)
                {
                    bList.Add(boundaryList[i]);
                }
            }
            // Kept runs are sorted by start before later runs are added. The gap check below uses
            // the highest end among all runs kept so far.
            bList = bList.OrderBy(item => item[0]).ToList();
            for (int i = maxIndex + 1; i < boundaryList.Count; i++)
            {
                // Later runs need a width of only length-1, one line less than earlier runs need,
                // or a start within space lines of the highest kept end.
                if (boundaryList[i][1] - boundaryList[i][0] >= length - 1)
                {
                    bList.Add(boundaryList[i]);
                }
                else if (boundaryList[i][0] - bList.Select(item => item[1]).Max() <= space)
                {
                    bList.Add(boundaryList[i]);
                }
            }
            // Each kept run is refined and widened as in the four-argument overload. Lines are
            // added once by Index, so overlapping runs do not repeat lines; order follows run
            // order, then line order.
            foreach (var item in bList)
            {
                forwardBoundary = item[0];
                offsideBoundary = item[1];
                //计算出边界
                var forwardBoundary2 = BoundaryCompute(lineProbabilityDic, forwardBoundary, 3, minProbability);
                var offsideBoundary2 = BoundaryCompute(lineProbabilityDic, offsideBoundary, 3, minProbability);
                //分割段落
                foreach (var line in text.Lines.Where(line => line.Index >= forwardBoundary2 - 1 && line.Index <= offsideBoundary2 + 1).ToList())
                {
                    if (!lineList.Exists(l => l.Index == line.Index))
                    {
                        lineList.Add(line);
                    }
                }
            }
            return lineList;
        }

        /// <summary>
        /// 根据属性设置对象。返回是否使用属性
        /// </summary>
        /// <param name="obj">要设置的对象</param>
        /// <param name="paragraph">段落对象</param>
        /// <param name="pluralFieldList">复数字段列表</param>
        /// <returns></returns>
        public static bool SetPropertyValue(object obj, Paragraph paragraph, List<string> pluralFieldList = null)
        {
            // Fills each public property of obj that ReflectHelper maps to a field name with that
            // field's text from the paragraph, set as a string, so mapped properties must accept
            // string values. Returns true when at least one property got a non-blank value.
            // Properties with no value keep what they had.
            bool isPropertyUsed = false;
            //获取对象所有属性
            foreach (PropertyInfo sub_propertyInfo in obj.GetType().GetProperties())
            {
                string fieldName = ReflectHelper.GetPropertyFieldName(sub_propertyInfo);
                if (!string.IsNullOrWhiteSpace(fieldName))
                {
                    string value = "";
                    // Only whether pluralFieldList has entries matters here: any non-empty list
                    // switches every property to multi-value lookup, and the list's contents play
                    // no part.
                    if (pluralFieldList != null && pluralFieldList.Count > 0)
                    {
                        value = ParagraphHelper.GetTextFieldValue(paragraph, fieldName, true);
                    }
                    else
                    {
                        value = ParagraphHelper.GetTextFieldValue(paragraph, fieldName);
                    }
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        isPropertyUsed = true;
                        sub_propertyInfo.SetValue(obj, value, null);
                    }
                }
            }
            return isPropertyUsed;
        }

        /// <summary>
        /// 段落里面某字段值
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="fieldName"></param>
        /// <param name="plural">是否多值</param>
        /// <returns></returns>
        public static string GetTextFieldValue(Paragraph paragraph, string fieldName, bool plural = false)
        {
            // Returns null for an empty paragraph, a blank field name or no match.
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0 && !string.IsNullOrWhiteSpace(fieldName))
            {
                if (plural)
                {
                    // Multi-value mode flattens all phrases above 0.2 confidence across lines, in
                    // order. It keeps each phrase whose top field is fieldName, plus any single
                    // phrase sandwiched between two such phrases, even across a line break.
                    // Example: fields A, B, A in a row, looked up for A, keep all three. Results
                    // are joined with newlines.
                    List<KeyValuePair<int, Phrase>> phraseList0 = new List<KeyValuePair<int, Phrase>>();
                    foreach (var line in paragraph.Lines)
                    {
                        foreach (var p in line.Phreses)
                        {
                            if (p.FieldProbability > 0.2)
                            {
                                phraseList0.Add(new KeyValuePair<int, Phrase>(line.Index, p));
                            }
                        }
                    }
                    List<Phrase> phraseList = new List<Phrase>();
                    for (int i = 0; i < phraseList0.Count; i++)
                    {
                        if (phraseList0[i].Value.FieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            phraseList.Add(phraseList0[i].Value);
                        }
                        else if (i > 0 && i < phraseList0.Count - 1)
                        {
                            if (phraseList0[i - 1].Value.FieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase)
                        && phraseList0[i + 1].Value.FieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                            {
                                phraseList.Add(phraseList0[i].Value);
                            }
                        }
                    }
                    if (phraseList != null && phraseList.Count > 0)
                    {
                        return string.Join(Environment.NewLine, phraseList.Select(item => item.Content));
                    }
                }
                else
                {
                    // Single-value mode accepts a phrase when fieldName is among the first three
                    // entries of its FieldProbabilityDic. It returns the content of the phrase
                    // with the highest probability for that field, so a phrase where the field
                    // ranks second or third can still win.
                    var phraseList = paragraph.Lines.SelectMany(line => line.Phreses.Where(p => p.FieldProbabilityDic.Keys.Take(3).ToList().Exists(key => key.Equals(fieldName, StringComparison.OrdinalIgnoreCase)))).ToList();
                    if (phraseList != null && phraseList.Count > 0)
                    {
                        // This lookup is by exact key while the filter above ignores case, so
                        // fieldName must match the dictionary key's casing.
                        return phraseList.OrderByDescending(item => item.FieldProbabilityDic[fieldName]).First().Content;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取字段所有词组
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="fieldName"></param>
        /// <param name="minFieldProbability"></param>
        /// <returns></returns>
        public static List<Phrase> GetFieldPhraseList(Paragraph paragraph, string fieldName, double minFieldProbability = 0.1)
        {
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0 && !string.IsNullOrWhiteSpace(fieldName))
            {
                // Matches on the phrase's current top field only (FieldName, ignoring case) with
                // FieldProbability at least minFieldProbability, most confident first. Returns
                // null for an empty paragraph or blank name, and an empty list when nothing
                // matches.
                return paragraph.Lines.SelectMany(line => line.Phreses.Where(p => p.FieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase) && p.FieldProbability >= minFieldProbability)).OrderByDescending(p => p.FieldProbability).ToList();
            }
            return null;
        }

        /// <summary>
        /// 获取字段所有词组
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="fieldName"></param>
        /// <param name="top"></param>
        /// <param name="minFieldProbability"></param>
        /// <returns></returns>
        public static List<Phrase> GetFieldPhraseList(Paragraph paragraph, string fieldName, int top, double minFieldProbability = 0.1)
        {
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0 && !string.IsNullOrWhiteSpace(fieldName))
            {
                // Looser than the overload above: a phrase matches when fieldName is among its
                // first top dictionary entries with at least minFieldProbability there. Results
                // are sorted by that field's probability, highest first.
                return paragraph.Lines.SelectMany(line => line.Phreses.Where(p => p.FieldProbabilityDic.Take(top).ToList().Exists(item => item.Key.Equals(fieldName, StringComparison.OrdinalIgnoreCase) && item.Value >= minFieldProbability))).OrderByDescending(p => p.FieldProbabilityDic[fieldName]).ToList();
            }
            return null;
        }

        /// <summary>
        /// 获取字段所有词组
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="fieldName"></param>
        /// <param name="top"></param>
        /// <param name="minFieldProbability"></param>
        /// <returns></returns>
        public static List<Phrase> GetTargetPhrases(Paragraph paragraph, string fieldName, int top, double minFieldProbability = 0.1)
        {
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0 && !string.IsNullOrWhiteSpace(fieldName))
            {
                // Same filter and ordering as the GetFieldPhraseList overload that takes top.
                return paragraph.Lines.SelectMany(line => line.Phreses.Where(p => p.FieldProbabilityDic.Take(top).ToList().Exists(item => item.Key.Equals(fieldName, StringComparison.OrdinalIgnoreCase) && item.Value >= minFieldProbability))).OrderByDescending(p => p.FieldProbabilityDic[fieldName]).ToList();
            }
            return null;
        }

        /// <summary>
        /// 获取字段所有词组
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="fieldName"></param>
        /// <param name="equal"></param>
        /// <returns></returns>
        public static List<Phrase> GetTargetPhrasesFromTags(Paragraph paragraph, string fieldName, bool equal = false)
        {
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0 && !string.IsNullOrWhiteSpace(fieldName))
            {
                List<Phrase> list = new List<Phrase>();
                // With equal set, a tag must match fieldName exactly, ignoring case. Otherwise the
                // tag only has to contain it, so "_date" picks up any tag with that text inside.
                // Returns null for an empty paragraph or blank name.
                if (equal)
                {
                    list = paragraph.Lines.SelectMany(line => line.Phreses.Where(p => p.Tags.Exists(t => t.Equals(fieldName, StringComparison.OrdinalIgnoreCase)))).ToList();
                }
                else
                {
                    list = paragraph.Lines.SelectMany(line => line.Phreses.Where(p => p.Tags.Exists(t => t.ToUpper().Contains(fieldName.ToUpper())))).ToList();
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// 获取段落里面词组列表
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        public static List<Phrase> GetParagraphDatePhraseList(Paragraph paragraph)
        {
            //获取段落时间字段词组
            List<Phrase> dateFieldphraseList = GetFieldPhraseList(paragraph, "Date");
            // Collects date candidates from two sources: phrases whose top field is Date, and
            // phrases with a tag containing "_date" or "_time". Tagged phrases are added only if
            // not already present. Each candidate is parsed with DateTimeConverter.ParseDate;
            // results equal to default(DateTime) are dropped, and the rest come back earliest
            // first. Returns null when nothing parses.
            List<Phrase> datePhraseList = new List<Phrase>();
            //获取段落DatePhrase
            List<Phrase> datelist = GetTargetPhrasesFromTags(paragraph, "_date");
            List<Phrase> timelist = GetTargetPhrasesFromTags(paragraph, "_time");
            if (datelist != null)
            {
                datePhraseList.AddRange(datelist);
            }
            if (timelist != null)
            {
                datePhraseList.AddRange(timelist);
            }
            if (datePhraseList != null && datePhraseList.Count > 0)
            {
                if (dateFieldphraseList == null)
                {
                    dateFieldphraseList = new List<Phrase>();
                }
                foreach (Phrase item in datePhraseList)
                {
                    if (!dateFieldphraseList.Contains(item))
                    {
                        dateFieldphraseList.Add(item);
                    }
                }
            }
            if (dateFieldphraseList != null && dateFieldphraseList.Count > 0)
            {
                //将词组转换为有时间属性的对象
                var list = dateFieldphraseList.Select(item => new { phrase = item, dateTime = DateTimeConverter.ParseDate(item.Content) }).ToList();
                //筛选掉不匹配的词组
                list = list.Where(item => item.dateTime != default(DateTime) && item.phrase != null).ToList();
                if (list != null && list.Count > 0)
                {
                    // OrderBy is stable, so phrases with the same date keep their collection
                    // order: Date-field phrases first, then tagged ones.
                    return list.OrderBy(item => item.dateTime).Select(item => item.phrase).ToList();
                }
            }
            return null;
        }


        /// <summary>
        /// 真正获取段落里面词组列表
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        public static List<Phrase> GetDatePhrases(Paragraph paragraph)
        {
            // Unlike the parse-based list, this keeps position order. It returns phrases with Date
            // among their top two fields (probability at least 0.1) and phrases with a tag
            // containing "_date" or "_time", merged by Index.
            return GetTargetPhrases(paragraph, "Date", "_date,_time".Split(','), 2);
        }

        /// <summary>
        /// 获取段落里面词组列表
        /// </summary>
        /// <param name="paragraph">原始段落对象</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="tags">特征值</param>
        /// <param name="top">前几</param>
        /// <param name="minFieldProbability">最小值概率</param>
        /// <param name="equal">与特征值是否相等</param>
        /// <returns></returns>
        public static List<Phrase> GetTargetPhrases(Paragraph paragraph, string fieldName, IEnumerable<string> tags, int top, double minFieldProbability = 0.1, bool equal = false)
        {
            // Merges phrases found by field probability with those found by each tag, keeping the
            // first phrase seen for each Index, and returns them ordered by Index.
            List<Phrase> phraseList = new List<Phrase>();
            //词组里面的字段匹配
            var fieldPhraseList = GetTargetPhrases(paragraph, fieldName, top, minFieldProbability);
            // addList skips null inputs and drops phrases whose Index is already in phraseList, so
            // field matches come first and earlier tags win over later ones. Within one incoming
            // list, phrases with the same Index are not checked against each other.
            Action<List<Phrase>> addList = (List<Phrase> list) =>
            {
                if (list != null && list.Count > 0)
                {
                    list = list.Where(item => !phraseList.Exists(l => l.Index == item.Index)).ToList();
                }
                if (list != null)
                {
                    phraseList.AddRange(list);
                }
            };
            addList(fieldPhraseList);
            foreach (var tag in tags)
            {
                //获取特征词组
                var list2 = GetTargetPhrasesFromTags(paragraph, tag, equal);
                addList(list2);
            }
            return phraseList.OrderBy(item => item.Index).ToList();
        }


        /// <summary>
        /// 删除段落中不属于段落的字段
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        public static Paragraph RemoveOtherField(Paragraph paragraph)
        {
            // Drops each line that VerdictLineInParagraph rejects when the lines at Index-1 and
            // Index+1 in the paragraph are rejected too, so an unmatched line survives next to a
            // matching one. A missing neighbour counts as rejected. Lines are collected first and
            // removed after the scan, because a List cannot change while foreach walks it.
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count >= 0)
            {
                var list = new List<Line>();
                foreach (var line in paragraph.Lines)
                {
                    if (!VerdictLineInParagraph(line, paragraph.FieldList)
                        && !VerdictLineInParagraph(paragraph.Lines.Find(l => l.Index == line.Index - 1), paragraph.FieldList)
                        && !VerdictLineInParagraph(paragraph.Lines.Find(l => l.Index == line.Index + 1), paragraph.FieldList))
                    {
                        list.Add(line);
                    }

                }
                foreach (var line in list)
                {
                    paragraph.Lines.Remove(line);
                }
            }
            return paragraph;
        }

        /// <summary>
        /// 删除段落中不属于段落的字段，宽松
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        public static Paragraph RemoveOtherFieldLeniency(Paragraph paragraph)
        {
            // Trims only the ends: the leading lines before the first accepted line and the
            // trailing lines after the last accepted one. The middle is left untouched. The first
            // scan walks in list order, the second by descending Index.
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count >= 0)
            {
                var list = new List<Line>();
                var list2 = new List<Line>();
                foreach (var line in paragraph.Lines)
                {
                    if (VerdictLineInParagraph(line, paragraph.FieldList))
                    {
                        break;
                    }
                    else
                    {
                        list.Add(line);
                    }
                }
                foreach (var line in paragraph.Lines.OrderByDescending(l => l.Index))
                {
                    if (VerdictLineInParagraph(line, paragraph.FieldList))
                    {
                        break;
                    }
                    else
                    {
                        list2.Add(line);
                    }

                }
                if (list.Count > 1)
                {
                    list.RemoveAt(list.Count - 1);
                    foreach (var line in list)
                    {
                        paragraph.Lines.Remove(line);
                    }
                }
                if (list2.Count > 1)
                {
                    list2.RemoveAt(list2.Count - 1);
                    foreach (var line in list2)
                    {
                        paragraph.Lines.Remove(line);
                    }
                }
            }
            return paragraph;
        }

        /// <summary>
        /// 删除段落中不属于段落的字段概率
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        public static Paragraph RemoveOtherParagraphProbability(Paragraph paragraph, List<string> paragraphFieldList = null)
        {
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0)
            {
                // Edits phrases in place, stripping probabilities for fields outside the section
                // list. When no list is given, that list is paragraph.FieldList.
                List<string> removeFieldNameList = new List<string>();
                if (paragraphFieldList == null)
                {
                    paragraphFieldList = paragraph.FieldList;
                }
                foreach (var line in paragraph.Lines)
                {
                    foreach (var phrase in line.Phreses)
                    {
                        // The removal list is built once, from the first phrase seen, and then
                        // applied to that phrase and every later one. After the removal, the
                        // phrase's field becomes the first remaining dictionary entry. This relies
                        // on the dictionary keeping descending probability order.
                        if (removeFieldNameList.Count <= 0)
                        {
                            removeFieldNameList = phrase.FieldProbabilityDic.Keys.Where(item => !paragraphFieldList.Contains(item)).ToList();
                        }
                        foreach (var item in removeFieldNameList)
                        {
                            phrase.FieldProbabilityDic.Remove(item);
                        }
                        // FieldName and FieldProbability are overwritten, so later calls that
                        // filter on FieldName, such as GetFieldPhraseList, see the new label.
                        var first = phrase.FieldProbabilityDic.First();
                        phrase.FieldName = first.Key;
                        phrase.FieldProbability = first.Value;
                    }
                }
            }
            return paragraph;
        }

        /// <summary>
        /// 根据段落字段概率决定行是否属于段落
        /// </summary>
        /// <param name="line"></param>
        /// <param name="paragraphFieldList"></param>
        /// <returns></returns>
        public static bool VerdictLineInParagraph(Line line, List<string> paragraphFieldList)
        {
            // A null line, or a null or empty field list, gives false.
            if (line == null || paragraphFieldList == null || paragraphFieldList.Count <= 0)
            {
                return false;
            }
            // A line counts as part of the section when all of its phrases have Date among their
            // first three fields. This also holds for a line with no phrases, since 0 >= 0.
            var dateList = line.Phreses.Where(p => p.FieldProbabilityDic.Take(3).ToList().Exists(item => item.Key.Equals("Date", StringComparison.OrdinalIgnoreCase))).ToList();
            if (dateList != null && dateList.Count >= line.Phreses.Count)
            {
                return true;
            }
            List<Phrase> fPhraseList = new List<Phrase>();
            var fList = paragraphFieldList.Where(item => !item.Equals("Date", StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var item in line.Phreses)
            {
                // Names are compared case-sensitively against the non-Date section fields, across
                // each phrase's first three entries.
                if (item.FieldProbabilityDic.Take(3).ToList().Exists(item2 => fList.Contains(item2.Key)))
                {
                    fPhraseList.Add(item);
                }
            }
            if (fPhraseList.Count > 0)
            {
                // Otherwise at least one phrase must show a section field, and those phrases must
                // make up at least half of the non-date phrases. Example: 5 phrases, 1 date-like
                // and 2 matching: 2*2=4 >= 5-1=4, so true. A phrase can count on both sides.
                if ((fPhraseList.Count * 2) >= (line.Phreses.Count - ((dateList == null) ? 0 : dateList.Count)))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 不属于段落字段截取
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="containContentList"></param>
        /// <returns></returns>
        public static Paragraph RemoveOtherFieldByContainContent(Paragraph paragraph, List<string> containContentList)
        {
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count >= 0)
            {
                // Removes every line where any phrase's content contains any listed string
                // (ordinal, case-sensitive substring). The matches are copied with ToList before
                // removal, because the list cannot change while the query reads it.
                foreach (var line in paragraph.Lines.Where(line => line.Phreses.Exists(p => containContentList.Exists(content => p.Content.Contains(content)))).ToList())
                {
                    paragraph.Lines.Remove(line);
                }
            }
            return paragraph;
        }

        /// <summary>
        /// 根据字段截取
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="containFieldList"></param>
        /// <returns></returns>
        public static Paragraph RemoveOtherFieldByContainField(Paragraph paragraph, List<string> containFieldList)
        {
            if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count >= 0)
            {
                // Removes every line with a phrase whose current FieldName exactly equals a listed
                // name. Only the top label is checked, not lower-ranked fields.
                foreach (var line in paragraph.Lines.Where(line => line.Phreses.Exists(p => containFieldList.Contains(p.FieldName))).ToList())
                {
                    paragraph.Lines.Remove(line);
                }
            }
            return paragraph;
        }


        /// <summary>
        /// 给定一个段落分几个段落
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="space"></param>
        /// <param name="keyFieldNameList"></param>
        /// <returns></returns>
        public static List<Paragraph> Subsection(Paragraph paragraph, int space, IEnumerable<string> keyFieldNameList)
        {
            // Splits in two stages: first at line gaps of at least space, then each piece into
            // records. Work experience goes to WorkExperienceParagraphSubsectionHelper and other
            // sections are split by repeated fields. Returns null for an empty paragraph; pieces
            // whose second stage yields nothing are dropped.
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count <= 0)
            {
                return null;
            }
            List<Paragraph> paragraphList = new List<Paragraph>();
            //根据行间距分段
            List<Paragraph> spaceParagraphList = Subsection(paragraph, space);
            // For WorkExperience and Education, the gap-split pieces are also written to debug
            // files by OutPutParagraph.
            if (paragraph.Name.Equals("WorkExperience", StringComparison.OrdinalIgnoreCase))
            {
                OutPutParagraph(spaceParagraphList, "WorkExperienceList.txt");
            }
            if (paragraph.Name.Equals("Education", StringComparison.OrdinalIgnoreCase))
            {
                OutPutParagraph(spaceParagraphList, "EducationList.txt");
            }
            foreach (var paragraph2 in spaceParagraphList)
            {
                List<Paragraph> paragraphList2 = new List<Paragraph>();
                // Pieces keep the parent's Name, so this choice is the same for every piece.
                if (paragraph2.Name.Equals("WorkExperience", StringComparison.OrdinalIgnoreCase))
                {
                    paragraphList2 = WorkExperienceParagraphSubsectionHelper.WorkExperienceParagraphSubsection3(paragraph2);
                }
                else
                {
                    paragraphList2 = Subsection(paragraph2, keyFieldNameList);
                }
                if (paragraphList2 != null && paragraphList2.Count > 0)
                {
                    paragraphList.AddRange(paragraphList2);
                }
            }
            return paragraphList;
        }

        /// <summary>
        /// 给定一个段落分几个段落
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="space"></param>
        /// <returns></returns>
        private static List<Paragraph> Subsection(Paragraph paragraph, int space)
        {
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count <= 0)
            {
                return null;
            }
            // Starts a new piece whenever the next line's Index is at least space above the
            // current one. Example with space 2: indexes 3, 4, 6, 7 give [3,4] and [6,7]; with
            // space 1, every line ends up alone. Lines are taken in list order, so a step down in
            // Index never splits. Empty pieces are filtered out, and all pieces share the parent's
            // FieldList.
            List<Paragraph> paragraphList = new List<Paragraph>();
            paragraphList.Add(new Paragraph(paragraph.Name, paragraph.Type) { FieldList = paragraph.FieldList, Lines = new List<Line>() });
            for (int i = 0; i < paragraph.Lines.Count; i++)
            {
                var nowLine = paragraph.Lines[i];
                paragraphList[paragraphList.Count - 1].Lines.Add(nowLine);
                if (i < paragraph.Lines.Count - 1)
                {
                    int index1 = nowLine.Index; int index2 = paragraph.Lines[i + 1].Index;
                    var count = index2 - index1;
                    if (count >= space)
                    {
                        paragraphList.Add(new Paragraph(paragraph.Name, paragraph.Type) { FieldList = paragraph.FieldList, Lines = new List<Line>() });
                    }
                }
            }
            return paragraphList.Where(item => item.Lines.Count > 0).ToList();
        }

        /// <summary>
        /// 给定一个段落分几个段落
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="keyFieldNameList"></param>
        /// <returns></returns>
        public static List<Paragraph> Subsection(Paragraph paragraph, IEnumerable<string> keyFieldNameList = null)
        {
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count <= 0)
            {
                return null;
            }
            List<Paragraph> paragraphList = new List<Paragraph>();
            //取出所有的词组出现行和词组
            List<Line> allLines = paragraph.Lines;
            // Works on phrases flattened across lines, each paired with its line Index, so record
            // breaks are found at phrase level and then mapped back to lines.
            var phraseList = allLines.SelectMany(line => line.Phreses.Select(p => new { p = p, Index = line.Index })).ToList();
            //剔除掉无用
            phraseList = phraseList.Where(l => !regex.Match(l.p.Content).Value.Equals(l.p.Content) && l.p.Content.Trim().Length > 1).ToList();
            //判断相临词组的字段是否一样
            List<int> boundaryList = new List<int>();
            for (int i = 1; i < phraseList.Count; i++)
            {
                // A break is a point where the field changes and the new field has already
                // appeared since the last break. Such a repeated field is taken as the start of
                // the next record. Example: Company, Title, Date, Company breaks at the second
                // Company.
                if (!phraseList[i].p.FieldName.Equals(phraseList[i - 1].p.FieldName, StringComparison.OrdinalIgnoreCase))
                {
                    // flag holds a phrase position, so Skip and Take look at phrases from the last
                    // break up to just before this one.
                    var flag = boundaryList.Count == 0 ? 0 : boundaryList[boundaryList.Count - 1];
                    //当前字段已存在于以往字段区间
                    if (phraseList.Skip(flag).Take(i - flag).ToList().Exists(a => a.p.FieldName.Equals(phraseList[i].p.FieldName)))
                    {
                        // With no key list, every repeat breaks. With keys, only a repeated key
                        // field does: always if there is one key, otherwise only when another key
                        // field sits on the same line or on the line with the next Index.
                        if (keyFieldNameList == null)
                        {
                            boundaryList.Add(i);
                        }
                        else if (keyFieldNameList.Contains(phraseList[i].p.FieldName))
                        {
                            if (keyFieldNameList.Count() == 1)
                            {
                                boundaryList.Add(i);
                            }
                            else if (allLines.Find(l => l.Index == phraseList[i].Index).Phreses.Exists(p => !p.FieldName.Equals(phraseList[i].p.FieldName) && keyFieldNameList.Contains(p.FieldName)))
                            {
                                boundaryList.Add(i);
                            }
                            else
                            {
                                //同行无关键字，则往下查找一行是否有关键字
                                Line line = allLines.Find(l => l.Index == phraseList[i].Index + 1);
                                if (line != null && line.Phreses.Exists(p => !p.FieldName.Equals(phraseList[i].p.FieldName) && keyFieldNameList.Contains(p.FieldName)))
                                {
                                    boundaryList.Add(i);
                                }
                            }
                        }
                    }
                }
            }
            //通过边界进行分割
            int lineBoundary = 0;
            // Each break closes a piece ending just before the break phrase's line; the line
            // holding that phrase opens the next piece. lineBoundary starts at 0 as an absolute
            // Index. This overload keeps empty pieces, so two breaks on one line produce an empty
            // paragraph.
            foreach (var boundary in boundaryList)
            {
                Paragraph p = new Paragraph(paragraph.Name, paragraph.Type) { FieldList = paragraph.FieldList };
                p.Lines = paragraph.Lines.Where(line => line.Index >= lineBoundary && line.Index < phraseList[boundary].Index).ToList();
                paragraphList.Add(p);
                lineBoundary = phraseList[boundary].Index;
            }
            Paragraph p2 = new Paragraph(paragraph.Name, paragraph.Type) { FieldList = paragraph.FieldList };
            p2.Lines = paragraph.Lines.Where(line => line.Index >= lineBoundary).ToList();

            // The tail from the last break always forms a final piece, so a paragraph with no
            // breaks comes back as a single piece.
            paragraphList.Add(p2);
            return paragraphList;
        }

        /// <summary>
        /// 判断段落是否存在内容里面
        /// </summary>
        /// <param name="text"></param>
        /// <param name="containContentList"></param>
        /// <param name="paragraph"></param>
        /// <param name="space"></param>
        /// <returns></returns>
        public static bool IdentifyByContainContent(Text text, Paragraph paragraph, List<string> containContentList, int space = 1)
        {
            if (text != null && text.Lines != null && text.Lines.Count > 0
                && containContentList != null && containContentList.Count > 0
                && paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0)
            {
                List<Line> phrase = new List<Line>();
                foreach (Line item in paragraph.Lines)
                {
                    // The Exists test keeps each text line once, even when the windows of
                    // neighbouring paragraph lines overlap.
                    phrase.AddRange(text.Lines.Where(l => Math.Abs(l.Index - item.Index) <= space && !phrase.Exists(l2 => l2.Index == l.Index)));
                }
                foreach (var content in containContentList)
                {
                    if (phrase.Exists(line => line != null && line.Phreses != null && line.Phreses.Count > 0 && line.Phreses.Exists(p => p.Content.Contains(content))))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断段落是否不存在内容里面
        /// </summary>
        /// <param name="text"></param>
        /// <param name="notContainContentList"></param>
        /// <param name="paragraph"></param>
        /// <param name="space"></param>
        /// <returns></returns>
        public static bool IdentifyByNotContainContent(Text text, Paragraph paragraph, List<string> notContainContentList, int space = 1)
        {
            if (text != null && text.Lines != null && text.Lines.Count > 0
                && notContainContentList != null && notContainContentList.Count > 0
                && paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0)
            {
                List<Line> phrase = new List<Line>();
                foreach (Line item in paragraph.Lines)
                {
                    // This window looks only backwards: from space lines above each paragraph line
                    // down to the line itself, not below it.
                    phrase.AddRange(text.Lines.Where(l => item.Index - l.Index <= space && item.Index - l.Index >= 0 && !phrase.Exists(l2 => l2.Index == l.Index)));
                }
                if (phrase.Count > 0)
                {
                    foreach (var content in notContainContentList)
                    {
                        if (phrase.Exists(line => line != null && line.Phreses != null && line.Phreses.Count > 0 && line.Phreses.Exists(p => p.Content.Contains(content))))
                        {
                            return false;
                        }
                    }
                }
                // True when no listed string is found. Any null or empty input gives false,
                // including an empty exclusion list.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断段落是否存在字段
        /// </summary>
        /// <param name="text"></param>
        /// <param name="containFieldList"></param>
        /// <param name="paragraph"></param>
        /// <param name="space"></param>
        /// <returns></returns>
        public static bool IdentifyByContainField(Text text, Paragraph paragraph, List<string> containFieldList, int space = 1)
        {
            // Uses the same window as IdentifyByContainContent, but tests each phrase's current
            // FieldName for an exact, case-sensitive match.
            if (text != null && text.Lines != null && text.Lines.Count > 0
                && containFieldList != null && containFieldList.Count > 0
                && paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0)
            {
                List<Line> phrase = new List<Line>();
                foreach (Line item in paragraph.Lines)
                {
                    phrase.AddRange(text.Lines.Where(l => Math.Abs(l.Index - item.Index) <= space && !phrase.Exists(l2 => l2.Index == l.Index)));
                }
                foreach (var field in containFieldList)
                {
                    if (phrase.Exists(line => line != null && line.Phreses != null && line.Phreses.Count > 0 && line.Phreses.Exists(p => p.FieldName.Equals(field))))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断段落是否不存在字段
        /// </summary>
        /// <param name="text"></param>
        /// <param name="notContainFieldList"></param>
        /// <param name="paragraph"></param>
        /// <param name="space"></param>
        /// <returns></returns>
        public static bool IdentifyByNotContainField(Text text, Paragraph paragraph, List<string> notContainFieldList, int space = 1)
        {
            // Unlike the content version, this window reaches space lines both above and below.
            // Returns false when a listed field is found or any input is empty.
            if (text != null && text.Lines != null && text.Lines.Count > 0
                && notContainFieldList != null && notContainFieldList.Count > 0
                && paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0)
            {
                List<Line> phrase = new List<Line>();
                foreach (Line item in paragraph.Lines)
                {
                    phrase.AddRange(text.Lines.Where(l => Math.Abs(l.Index - item.Index) <= space && !phrase.Exists(l2 => l2.Index == l.Index)));
                }
                foreach (var field in notContainFieldList)
                {
                    if (phrase.Exists(line => line != null && line.Phreses != null && line.Phreses.Count > 0 && line.Phreses.Exists(p => p.FieldName.Equals(field))))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// 获取段落字段列表
        /// </summary>
        /// <param name="paragraphType"></param>
        /// <param name="paragraphName"></param>
        /// <returns></returns>
        public static List<string> GetParagraphFieldNameList(Type paragraphType, string paragraphName)
        {
            // Flattens the field-name lists that ReflectHelper.GetAllField returns for the type
            // and name into one list without duplicates (case-sensitive), in first-seen order.
            // Returns null when nothing comes back; GetParagraph stores the result as
            // paragraph.FieldList.
            var dic = ReflectHelper.GetAllField(paragraphType, paragraphName);
            if (dic == null || dic.Count <= 0)
            {
                return null;
            }
            List<string> fieldList = new List<string>();

            foreach (var item in dic)
            {
                if (item.Value != null && item.Value.Count > 0)
                {
                    foreach (var field in item.Value)
                    {
                        if (!fieldList.Contains(field))
                        {
                            fieldList.Add(field);
                        }
                    }
                }
            }
            return fieldList;
        }
        /// <summary>
        /// 获取词组
        /// </summary>
        /// <param name="paragraph">段落对象</param>
        /// <param name="fieldKey">词组标识</param>
        /// <param name="fieldKeyKey">词组标识标识</param>
        /// <returns></returns>
        public static string GetFieldValueByKey(Paragraph paragraph, string fieldKey, string fieldKeyKey)
        {
            // Tries three ways in turn to read the value for fieldKey, where fieldKeyKey is the
            // field of a label phrase: first the phrase right after a label, then the best phrase
            // labelled fieldKey, then the phrase with the highest fieldKey probability. An empty
            // paragraph or a failed search gives an empty string.
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count <= 0)
            {
                return "";
            }
            // Only lines holding a confident label (above 0.8) are searched, but within them every
            // label phrase is used, whatever its own probability.
            var lines = paragraph.Lines.Where(l => l.Phreses.Exists(p => p.FieldName.Equals(fieldKeyKey, StringComparison.OrdinalIgnoreCase) && p.FieldProbability > 0.8)).ToList();
            if (lines != null && lines.Count > 0)
            {
                List<Phrase> list2 = new List<Phrase>();
                foreach (var line in lines)
                {
                    for (int i = 0; i < line.Phreses.Count; i++)
                    {
                        // The value is the phrase right after the label on the same line, unless
                        // that phrase's field name contains KEY in any case, which marks it as
                        // another label.
                        if (line.Phreses[i].FieldName.Equals(fieldKeyKey, StringComparison.OrdinalIgnoreCase) && i < line.Phreses.Count - 1 && !line.Phreses[i + 1].FieldName.ToUpper().Contains("KEY"))
                        {
                            list2.Add(line.Phreses[i + 1]);
                        }
                    }
                }
                if (list2.Count > 0)
                {
                    // Only the most confident candidate is checked. If fieldKey is not among its
                    // first three fields, the search falls through to the second way without
                    // trying other candidates.
                    var phrase = list2.OrderByDescending(p => p.FieldProbability).First();
                    if (phrase.FieldProbabilityDic.Take(3).ToList().Exists(item => item.Key.Equals(fieldKey, StringComparison.OrdinalIgnoreCase)))
                    {
                        return phrase.Content;
                    }
                }
            }
            // Second way: on each line, the first phrase whose FieldName is exactly fieldKey
            // (case-sensitive) with probability above 0.5; the best of these is returned.
            var list = paragraph.Lines.Select(l => l.Phreses.Find(p => p.FieldName.Equals(fieldKey) && p.FieldProbability > 0.5)).Where(item => item != null).ToList();
            if (list != null && list.Count > 0)
            {
                return list.OrderByDescending(p => p.FieldProbability).First().Content;
            }
            //没找到标记降低识别概率找一下
            List<KeyValuePair<string, double>> wordPhraseFieldList = new List<KeyValuePair<string, double>>();
            foreach (var line in paragraph.Lines)
            {
                foreach (var p in line.Phreses)
                {
                    wordPhraseFieldList.Add(new KeyValuePair<string, double>(p.Content, p.FieldProbabilityDic.ContainsKey(fieldKey) ? p.FieldProbabilityDic[fieldKey] : 0));
                }
            }
            // Third way: the highest fieldKey probability over all phrases, with missing entries
            // counting as 0. Ties go to the first phrase in line order, and a best value of 0.1 or
            // less gives up.
            var item2 = wordPhraseFieldList.OrderByDescending(item => item.Value).First();
            if (item2.Value > 0.1)
            {
                return item2.Key;
            }
            return "";
        }

        /// <summary>
        /// 通过标记获取赋值
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="fieldKey"></param>
        /// <param name="fieldKeyKey"></param>
        /// <returns></returns>
        public static string GetPersonalInfomationFieldValueByKey(Paragraph paragraph, string fieldKey, string fieldKeyKey)
        {
            // Accepts a label-value pair only when a colon, ASCII or full-width, stands between
            // them in the raw line text. Returns null, not an empty string, when no pair
            // qualifies.
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count <= 0)
            {
                return "";
            }
            var lines = paragraph.Lines.Where(l => l.Phreses.Exists(p => p.FieldName.Equals(fieldKeyKey, StringComparison.OrdinalIgnoreCase) && p.FieldProbability > 0.8)).ToList();
            foreach (var line in lines)
            {
                // Stops one short of the last phrase, so i+1 always names a value phrase; the
                // first qualifying pair in line order wins.
                for (int i = 0; i < line.Phreses.Count - 1; i++)
                {
                    if (line.Phreses[i].FieldName.Equals(fieldKeyKey, StringComparison.OrdinalIgnoreCase) && line.Phreses[i].FieldProbability > 0.8)
                    {
                        var tag = line.Phreses[i];
                        var value = line.Phreses[i + 1];
                        // Positions use the first occurrence of each text in the line. Example: in
                        // the line "Phone: 123", label "Phone" gives x=5 and value "123" gives
                        // y=7; the gap ": " holds a colon, so "123" is returned.
                        int x = line.Content.IndexOf(tag.Content)+tag.Content.Length;
                        int y = line.Content.IndexOf(value.Content);
                        // A value found at or before the label's end fails this test, as does a
                        // value touching the label with no gap.
                        if (y > x)
                        {
                            string c = line.Content.Substring(x, y - x);
                            if (c.Contains(":") || c.Contains("："))
                            {
                                return value.Content;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据和另一个字段的距离获取一个字段
        /// </summary>
        /// <param name="paragraph"></param>
        /// <param name="fieldKey"></param>
        /// <param name="closerFieldKey"></param>
        /// <returns></returns>
        public static Phrase GetFieldValueByCloserField(Paragraph paragraph, string fieldKey, string closerFieldKey)
        {
            // Picks one confident (at least 0.8) fieldKey phrase. With several, it takes the one
            // on the line nearest the most confident closerFieldKey phrase. Returns null when
            // there are several and no closerFieldKey phrase exists.
            var fList = GetFieldPhraseList(paragraph, fieldKey, 0.8);
            if (fList.Count == 1)
            {
                return fList[0];
            }
            else if (fList.Count > 1)
            {
                //筛选出有name的行
                var lines = paragraph.Lines.Where(line => line.Phreses.Exists(p => fList.Exists(item => item.Content.Equals(p.Content, StringComparison.OrdinalIgnoreCase)))).ToList();
                //筛选出有factoryname的位置
                var lines2 = paragraph.Lines.Select(line => new { index = line.Index, phrese = line.Phreses.Find(p => p.FieldName.Equals(closerFieldKey, StringComparison.OrdinalIgnoreCase)) }).Where(a => a.phrese != null).ToList();
                // Each line contributes only its first closerFieldKey phrase, of any probability,
                // and the anchor is the most confident of these.
                if (lines2 != null && lines2.Count > 0)
                {
                    //找到最可信的字段
                    var line3 = lines2.OrderByDescending(a => a.phrese.FieldProbability).First();
                    //找到最可信的字段和两一个字段的行的距离
                    Dictionary<int, int> dd = new Dictionary<int, int>();
                    foreach (var line in lines)
                    {
                        dd.Add(line.Index, Math.Abs(line.Index - line3.index));
                    }
                    // Distances are absolute Index differences. OrderBy is stable, so on a tie the
                    // earlier line in paragraph order wins.
                    var lineIndex = dd.OrderBy(item => item.Value).First().Key;
                    //根据距离最近的行找到对应的最可信的字段
                    var nameLine = lines.Find(item => item.Index == lineIndex);
                    // Candidates are matched by content, ignoring case. fList is sorted by
                    // probability, so the most confident candidate on that line is returned.
                    var nName = fList.Find(item => nameLine.Phreses.Exists(p => p.Content.Equals(item.Content, StringComparison.OrdinalIgnoreCase)));
                    return nName;
                }
                return null;
            }
            return null;
        }


        /// <summary>
        /// Writes each non-empty paragraph as its Name, then one "Index: Content" row per line,
        /// then a blank line; paragraphs with no lines are skipped. A null or empty sequence writes
        /// nothing.
        /// </summary>
        public static void OutPutParagraph(IEnumerable<Paragraph> paragraphs, string fileName)
        {
            if (paragraphs == null || paragraphs.Count() <= 0)
            {
                return;
            }
            StringBuilder content = new StringBuilder();
            foreach (var paragraph in paragraphs)
            {
                if (paragraph != null && paragraph.Lines != null && paragraph.Lines.Count > 0)
                {
                    content.Append(paragraph.Name + Environment.NewLine);
                    content.Append(string.Join(Environment.NewLine, paragraph.Lines.Select(line => string.Format("{0}: {1}", line.Index.ToString(), line.Content))));
                    content.Append(Environment.NewLine);
                    content.Append(Environment.NewLine);
                }
            }
            // Debug output: written only when a Paragraph folder exists beside the program, and
            // replaces any earlier file of the same name.
            var folder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Paragraph");
            if (!System.IO.Directory.Exists(folder))
            {
                return;
            }
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, fileName), content.ToString());
        }

    }
}
