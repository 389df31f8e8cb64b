/*
 * Splits the phrases of one resume text into named paragraph ranges and returns each paragraph's
 * text keyed by its name. The constructor builds the phrase list once and starts with a single
 * range that covers every phrase. Parse then runs the splitting passes in a fixed order, and each
 * pass shown here keeps asking ranges for a split and hands any new range to AddRange until none
 * yields one. The shared state is linkedRangeList, whose MinIndex and MaxIndex are positions in
 * phraseList. Parse finally maps each range back to character offsets in the text and adds a
 * diagnostic ParseTrace entry.
 */
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.ParagraphCommon;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    using ParagraphKeys = Daldezo.ResumeParse.NewResumeParser.ParagraphCommon.ParagraphKeys;
    partial class ResumeTreeMatch
    {
        /// <summary>
        /// Source text, whose Lines and Content hold the line and character offsets that every
        /// range is mapped back to.
        /// </summary>
        private Text text = null;
        
        /// <summary>
        /// Built once in Initialize, and every range's MinIndex and MaxIndex index into it.
        /// </summary>
        private List<Phrase> phraseList = null;

        internal List<ParagraphTreeMatch> paragraphTreeMatchList = null;

        /// <summary>
        /// Ranges in document order, which every pass reads and extends through AddRange.
        /// </summary>
        public LinkedList<ParagraphRange> linkedRangeList = null;


        internal ResumeTreeMatch(Text text)
        {
            // A null text, a null line list and an empty line list are all rejected with the same
            // ArgumentException.
            if (text == null) { throw new ArgumentException("述語リストがnullです"); }
            if (text.Lines == null) { throw new ArgumentException("述語リストがnullです"); }
            if (text.Lines.Count == 0) { throw new ArgumentException("述語リストがnullです"); }

            this.text = text;
            this.Initialize();

        }

        private void Initialize()
        {
            this.phraseList = ((Text)this.text).ToPhraseList();

            //全体を一つのParagraphRangeにまとめる
            this.linkedRangeList = new LinkedList<ParagraphRange>();
            ParagraphRange fullParagraphRange = new ParagraphRange();
            fullParagraphRange.MinIndex = 0;
            // Inclusive bounds, so a text with five phrases gives the range 0 to 4.
            fullParagraphRange.MaxIndex = this.phraseList.Count - 1;
            // DivideByParagraphKeys puts this same LookupText(1710) name back on the first range
            // after it has renamed it.
            fullParagraphRange.ParagraphName = (string)LookupText(1710);
            this.linkedRangeList.AddFirst(new LinkedListNode<ParagraphRange>(fullParagraphRange));
        }

        public Dictionary<string, string> Parse()
        {
            //見出し項目で分割
            this.DivideByParagraphKeys();

            //項目で分割
            this.DivideByFieldKeys();

            //項目で分割
            this.DivideByAlienFields();

            this.DivideByLowPassFilter();
            
            this.AdjustParagraph();
            this.MergeConnectedParagraphRanges();
            

            // Ranges that share a name are appended to one builder, one line each, in list order.
            Dictionary < string, StringBuilder > resultParagraphs = new Dictionary<string, StringBuilder>();
            Dictionary <string, string> result = new Dictionary<string, string>();
            
            var ptr = this.linkedRangeList.First;
            
            ((Text)this.text).ToPhraseList();

            for (; ptr != null; ptr = ptr.Next)
            {
                if (!resultParagraphs.ContainsKey(ptr.Value.ParagraphName))
                {
                    resultParagraphs.Add(ptr.Value.ParagraphName, new StringBuilder());
                }

                // The text of a range runs from the start of its first phrase's line to the end of
                // its last phrase's line.
                int line_index_min = phraseList[ptr.Value.MinIndex].LineIndex;
                int line_index_max = phraseList[ptr.Value.MaxIndex].LineIndex;

                int line_start_index = ((Text)this.text).Lines[line_index_min].StartIndex;

                // This applies only when the range begins with the heading field registered for
                // its name, and then the heading itself is dropped from the text.
                if (ParagraphKeys.ParagraphKeyDic.ContainsKey(ptr.Value.ParagraphName) && ParagraphKeys.ParagraphKeyDic[ptr.Value.ParagraphName].Equals(phraseList[ptr.Value.MinIndex].FieldName))
                {
                    // When the next phrase is on the same line, its StartIndex is added to the
                    // line start, so it is an offset within the line; a line starting at 120 with
                    // the next phrase at 4 gives 124.
                    if (ptr.Value.MinIndex < ptr.Value.MaxIndex && line_index_min == phraseList[ptr.Value.MinIndex + 1].LineIndex)
                    {
                        line_start_index += phraseList[ptr.Value.MinIndex + 1].StartIndex;
                    }

                    if (ptr.Value.MinIndex < ptr.Value.MaxIndex && line_index_min != phraseList[ptr.Value.MinIndex + 1].LineIndex)
                    {
                        // Otherwise the text starts at the line after the heading, even if the
                        // next phrase lies further down.
                        line_start_index = ((Text)this.text).Lines[line_index_min + 1].StartIndex;
                    }

                    if (ptr.Value.MinIndex == ptr.Value.MaxIndex)
                    {
                        // A range that holds only its heading gets int.MaxValue, which makes the
                        // length below negative and so clamped to 0, and only an empty line is
                        // appended; since strEnd is not negative, the subtraction cannot overflow.
                        line_start_index = int.MaxValue;
                    }
                }

                // End offset is the start of the last line plus its length, so the whole last line
                // is included.
                int strEnd = ((Text)this.text).Lines[line_index_max].StartIndex + ((Text)this.text).Lines[line_index_max].Content.Length;
                int content_length = strEnd - line_start_index > 0 ? strEnd - line_start_index : 0;

                if (content_length > 0)
                {
                    resultParagraphs[ptr.Value.ParagraphName].AppendLine(RegexHelper.TrimHeadToChar((((Text)this.text).Content.Substring(line_start_index, content_length))));
                }
                else
                {
                    resultParagraphs[ptr.Value.ParagraphName].AppendLine("");
                }
            }
            // The per-name texts above are already built, so the range changes made by these calls
            // show up only in the ParseTrace entry.
            this.AdjustByTimePair();
            this.SubParagraphDevide();
            this.AdjustByTimePair();

            ptr = this.linkedRangeList.First;
            string trace = "ParseTrace";

            // Dictionary.Add throws if a paragraph is already named ParseTrace.
            resultParagraphs.Add(trace, new StringBuilder());
            
            for (; ptr != null; ptr= ptr.Next)
            {
                int line_index_min = phraseList[ptr.Value.MinIndex].LineIndex;
                int line_index_max = phraseList[ptr.Value.MaxIndex].LineIndex;

                int line_start_index = ((Text)this.text).Lines[line_index_min].StartIndex;
                int strEnd = ((Text)this.text).Lines[line_index_max].StartIndex + ((Text)this.text).Lines[line_index_max].Content.Length;

                resultParagraphs[trace].AppendLine(ptr.Value.ParagraphName);

                // The trace keeps each range's heading and leaves the text untrimmed, unlike the
                // per-name texts.
                if (strEnd - line_start_index > 0)
                {
                    resultParagraphs[trace].AppendLine((((Text)this.text).Content.Substring(line_start_index, strEnd - line_start_index)));
                }

                resultParagraphs[trace].AppendLine("");
            }

             // Lists every phrase as "index : field : content", which lets the trace be matched
             // against MinIndex and MaxIndex.
             for (int i = 0; i < phraseList.Count; i++)
            {
                resultParagraphs[trace].AppendLine(i + " : " + phraseList[i].FieldName + " : " + phraseList[i].Content);
            }

            foreach (KeyValuePair<string , StringBuilder> pair in resultParagraphs)
            {
                result.Add(pair.Key, pair.Value.ToString());

            }

            return result;
        }

        /// <summary>
        /// Runs two split phases over the ranges, first with the default probability threshold and
        /// then with the low one, and skips the second phase once any range has the
        /// LookupText(1750) name.
        /// </summary>
        private void DivideByParagraphKeys()
        {
            string trimKey = "ParagraphKey";
            bool isDivided = false;
            int dividedCount = 0;

            LinkedListNode<ParagraphRange> rangePtr = null;

            // A lone range with a known paragraph name is renamed to "ParagraphKey" for the first
            // phase, and afterwards the first range is given back the initial name.
            if (this.linkedRangeList.Count == 1 && ResumeParagraphNames.AllParagraphNameSet.Contains(this.linkedRangeList.First.Value.ParagraphName))
            {
                this.linkedRangeList.First.Value.ParagraphName = trimKey;
            }

            do
            {
                isDivided = false;
                rangePtr = this.linkedRangeList.First;

                //分割済みの範囲を飛ばす
                for (int skip = 0; skip < dividedCount; skip++)
                {
                    // Each pass skips as many leading ranges as there have been splits, so it goes
                    // on near the latest split instead of rescanning from the head.
                    rangePtr = rangePtr.Next;
                }

                for (; rangePtr != null; rangePtr = rangePtr.Next)
                {
                    // The method returns null for no split, its own range if it changed nothing
                    // new, or a new range to insert.
                    ParagraphRange divideResultParagraph = rangePtr.Value.DivideByAlienParagraphKeys((Text)this.text, ParagraphKeys.ParagraphKey_DefaultProbabilityThreshold);

                    if (divideResultParagraph == null)
                    {
                        continue;
                    }

                    // Only a new range is inserted, marked as tied to a paragraph key, and
                    // counted; getting its own range back restarts the pass without moving the
                    // skip count.
                    if (divideResultParagraph != rangePtr.Value)
                    {
                        this.AddRange(divideResultParagraph);
                        divideResultParagraph.DoRelateToParagraphKey = true;
                        dividedCount++;
                    }

                    // Any non-null result restarts the scan, and the phase ends only after a pass
                    // in which every range returned null.
                    isDivided = true;
                    break;
                }
            } while (isDivided);

            if (this.linkedRangeList.First.Value.ParagraphName.Equals(trimKey, StringComparison.Ordinal))
            {
                this.linkedRangeList.First.Value.ParagraphName = (string)LookupText(1710);
            }

            // A range with this name means the first phase has found what it needs, so the
            // low-threshold phase does not run.
            if (this.linkedRangeList.Where(R => R.ParagraphName.Equals((string)LookupText(1750), StringComparison.Ordinal)).Count() != 0)
            {
                return;
            }

            isDivided = false;
            // The skip count starts again at zero, so the low-threshold phase scans from the head.
            dividedCount = 0;

            do
            {
                isDivided = false;
                rangePtr = this.linkedRangeList.First;

                //分割済みの範囲を飛ばす
                for (int skip = 0; skip < dividedCount; skip++)
                {
                    rangePtr = rangePtr.Next;
                }

                for (; rangePtr != null; rangePtr = rangePtr.Next)
                {
                    ParagraphRange divideResultParagraph = rangePtr.Value.DivideWorkByLowProbabilityParagraphKey((Text)this.text, ParagraphKeys.ParagraphKey_DefaultProbabilityLowThreshold);

                    if (divideResultParagraph == null)
                    {
                        continue;
                    }

                    if (divideResultParagraph != rangePtr.Value)
                    {
                        this.AddRange(divideResultParagraph);
                        divideResultParagraph.DoRelateToParagraphKey = true;
                        dividedCount++;
                    }

                    isDivided = true;
                    break;
                }
            } while (isDivided);
        }

        /// <summary>
        /// Repeatedly asks each range for a split on key-value pairs and restarts from the head
        /// after every split, ending once a full walk finds none.
        /// </summary>
        private void DevideByAlienKeyValuePairs()
        {
            bool nameChange = true;
            LinkedListNode<ParagraphRange> sched = this.linkedRangeList.First;

            while (nameChange)
            {
                while (sched != null)
                {
                    // The flag is cleared before each range, so a walk that reaches the end
                    // without a split leaves it false and ends the outer loop.
                    nameChange = false;

                    ParagraphRange temp = sched.Value.DivideByAlienKeyValuePairs(this.phraseList);
                    if (temp != null)
                    {
                        this.AddRange(temp);
                        nameChange = true;
                        break;
                    }

                    sched = sched.Next;
                }

                if (nameChange)
                {
                    sched = this.linkedRangeList.First;
                }
            }
        }

        /// <summary>
        /// Splits ranges on field keys, restarting from the first range after each insertion, so
        /// ranges before the split are checked again.
        /// </summary>
        private void DivideByFieldKeys()
        {
            bool do_work = true;
            LinkedListNode<ParagraphRange> sched = this.linkedRangeList.First;

            ParagraphRange temp = null;

            while (do_work)
            {
                while (sched != null)
                {
                    do_work = false;
                    // A non-null result is a new range to insert, and null means this range has no
                    // split.
                    temp = sched.Value.DevideByAlienFieldKeys(this.phraseList);
                    


                    if (temp != null)
                    {
                        this.AddRange(temp);
                        do_work = true;

                        break;
                    }

                    sched = sched.Next;

                }

                if (do_work)
                {
                    sched = this.linkedRangeList.First;
                }
            }
        }

        /// <summary>
        /// Splits ranges on fields that do not belong to them, with the same restart-from-head loop
        /// as DivideByFieldKeys.
        /// </summary>
        private void DivideByAlienFields()
        {
            bool do_work = true;
            LinkedListNode<ParagraphRange> sched = this.linkedRangeList.First;
            ParagraphRange temp;
            while (do_work)
            {
                while (sched != null)
                {
                    do_work = false;

                    // Ranges with the LookupText(1750) name or "way_value" are never split here.
                    if (sched.Value.ParagraphName.Equals((string)LookupText(1750), StringComparison.Ordinal))
                    {
                        sched = sched.Next;
                        continue;
                    }

                    if (sched.Value.ParagraphName.Equals("way_value", StringComparison.Ordinal))
                    {
                        sched = sched.Next;
                        continue;
                    }

                    temp = null;
                    try
                    {
                        temp = sched.Value.DK_DevideByAlienFields(this.phraseList);
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    if (temp != null)
                    {
                        this.AddRange(temp);
                        do_work = true;
                        break;
                    }

                    sched = sched.Next;
                }

                if (do_work)
                {
                    sched = this.linkedRangeList.First;
                }
            }
        }

        private void DivideByLowPassFilter()
        {
            // Each split runs only while no range is named "education.periodOrGraduation", and the
            // check is repeated because the job split may create such a range.
            if (this.linkedRangeList.Where(R => R.ParagraphName.Equals("education.periodOrGraduation")).Count() == 0)
            {
                this.DivideJobInfoByLowPassFilter();
            }

            if (this.linkedRangeList.Where(R => R.ParagraphName.Equals("education.periodOrGraduation")).Count() == 0)
            {
                this.DivideEducationByLowPassFilter();
            }
        }

        /// <summary>
        /// Unlike the passes above, a rescan starts again from the position of the last range that
        /// was split rather than from the head, so ranges before it are not examined again.
        /// </summary>
        private void DivideJobInfoByLowPassFilter()
        {
            bool anySort = false;
            int currentIndex = 0;
            int resumeIndex = 0;

            while (true)
            {
                currentIndex = 0;
                anySort = false;

                LinkedListNode<ParagraphRange> Ptr = this.linkedRangeList.First;

                //前回分割した位置まで進める
                for (int skip = 0; skip < resumeIndex && Ptr != null; skip++)
                {
                    Ptr = Ptr.Next;
                    currentIndex++;
                }

                ParagraphRange divideResult = null;

                while (Ptr != null)
                {
                    divideResult = null;

                    try
                    {
                        divideResult = Ptr.Value.DivideJobInfoByLowPassFilter(this.phraseList);
                    }
                    catch (Exception)
                    {
                        throw;
                    }


                    if (divideResult != null)
                    {
                        this.AddRange(divideResult);
                        anySort = true;
                        // The index stored is that of the split range itself, so its shortened
                        // remainder is tried again on the next walk.
                        resumeIndex = currentIndex;
                        break;
                    }
                    Ptr = Ptr.Next;
                    currentIndex++;
                }

                if (!anySort)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Splits education ranges using the same resume-from-last-split loop as
        /// DivideJobInfoByLowPassFilter, and stops when a walk finds no split.
        /// </summary>
        private void DivideEducationByLowPassFilter()
        {
            bool anySort = false;
            int currentIndex = 0;
            int resumeIndex = 0;

            while (true)
            {
                currentIndex = 0;
                anySort = false;

                LinkedListNode<ParagraphRange> Ptr = this.linkedRangeList.First;

                //前回分割した位置まで進める
                for (int skip = 0; skip < resumeIndex && Ptr != null; skip++)
                {
                    Ptr = Ptr.Next;
                    currentIndex++;
                }

                ParagraphRange divideResult = null;

                while (Ptr != null)
                {
                    divideResult = Ptr.Value.DivideEducationByLowPassFilter(this.phraseList);
                    if (divideResult != null)
                    {
                        this.AddRange(divideResult);
                        anySort = true;
                        resumeIndex = currentIndex;
                        break;
                    }

                    Ptr = Ptr.Next;
                    currentIndex++;
                }

                if (!anySort)
                {
                    break;
                }
            }
        }

    }
}
