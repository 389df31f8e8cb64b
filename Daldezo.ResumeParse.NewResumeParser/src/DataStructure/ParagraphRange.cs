/*
 * Treats a span of phrases as one resume paragraph and uses heuristics to find where a different
 * paragraph starts inside it. ParagraphRange holds inclusive MinIndex and MaxIndex bounds into a
 * phrase list, plus a paragraph name. Each Divide/Devide method scans the span for its own signal:
 * confident or weak paragraph-key phrases, runs of fields that belong to another paragraph,
 * repeated key/value pairs, smoothed per-paragraph probability curves, a date range followed by
 * certain fields, or exact marker text. On a hit inside the span, the method shrinks this range's
 * MaxIndex to just before the hit and returns a new range from the hit to the old MaxIndex. On a
 * hit at or near the start, it relabels this range instead, returning this or null depending on
 * the method. The remaining methods work on a labelled span: they group phrases by field, pair
 * keys with values, collect date ranges, and pick the best phrase per field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParagraphCommon;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.Common;
using Garlavik.Logging;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.NewResumeParser.ParseException;
using Daldezo.ResumeParse.Common.Util;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    using ParagraphKeys = Daldezo.ResumeParse.NewResumeParser.ParagraphCommon.ParagraphKeys;
    /// <summary>
    /// All indexes a range keeps are positions in the phrase list (Text.ToPhraseList or the
    /// phraseList argument), and every method indexes that list directly, so callers must pass the
    /// same list that produced MinIndex and MaxIndex.
    /// </summary>
    class ParagraphRange
    {
        #region Properties
        /// <summary>
        /// Built once from looked-up patterns and matched case-insensitively.
        /// DivideEducationByLowPassFilter uses this regex and TrainKeyRegex to pull the phrase just
        /// before a detected education block into the new range.
        /// </summary>
        private static readonly Regex EducationKeyRegex = new Regex(ResourceStrings.StringLookup.Lookup(6748), RegexOptions.IgnoreCase);
        private static readonly Regex TrainKeyRegex = new Regex(ResourceStrings.StringLookup.Lookup(6770), RegexOptions.IgnoreCase);

        /// <summary>
        /// Untyped slot for whatever result object a caller attaches; nothing in this class reads
        /// or writes it.
        /// </summary>
        public object AttachedResumeObject;

        private ParagraphRangeGroup parent;
        /// <summary>
        /// Not set by any of the split methods here, so ranges they create start with a null Parent
        /// until a caller assigns one.
        /// </summary>
        public ParagraphRangeGroup Parent 
        { 
            set { parent = value; }
            get { return parent; }
        }

        private string paragraphName;
        public string ParagraphName
        {
            get { return paragraphName; }
            set { paragraphName = value; }
        }

        private int minIndex;
        /// <summary>
        /// Inclusive first phrase index of the span; every scan starts its loop here.
        /// </summary>
        public int MinIndex 
        { 
            get { return minIndex; } 
            set { minIndex = value; } 
        }
        
        private int maxIndex;
        /// <summary>
        /// Inclusive last phrase index of the span. Every successful split lowers it to the hit
        /// index minus one.
        /// </summary>
        public int MaxIndex 
        {
            get { return maxIndex; }
            set { maxIndex = value; }
        }

        private bool doHaveParagraphKey;
        /// <summary>
        /// Backed by doHaveParagraphKey; the constructor sets it to false and no method in this
        /// class changes it afterwards.
        /// </summary>
        public bool DoRelateToParagraphKey
        {
            get { return doHaveParagraphKey; }
            set { doHaveParagraphKey = value; }
        }

        private RangeState state;
        /// <summary>
        /// Of the methods here, only DevideInternExperienceByKey and DivideCjolWorkExperienceDetail
        /// set State (to RangeState.Paragraph); every other split leaves the new range's State at
        /// its default.
        /// </summary>
        public RangeState State
        {
            get { return state; }
            set { state = value; }
        }
        

        /// <summary>
        /// Returns the field names allowed in this paragraph, or null when the name is empty, is
        /// not in ResumeParagraphNames.AllParagraphNameSet, or has no entry in
        /// ParagraphFieldHelper.SubParagraphFieldListDic.
        /// </summary>
        public IList<string> FieldList
        {
            get
            {
                if (string.IsNullOrEmpty(paragraphName))
                    return null;
                if (!ResumeParagraphNames.AllParagraphNameSet.Contains(paragraphName))
                    return null;
                if (!ParagraphFieldHelper.SubParagraphFieldListDic.ContainsKey(paragraphName))
                    return null;
                return ParagraphFieldHelper.SubParagraphFieldListDic[paragraphName];
            }
        }

        private IList<string> paragraphPattern;
        public IList<string> ParagraphPattern
        {
            get { return paragraphPattern; }
            set { paragraphPattern = value; }
        }

        private KeyValuePair<int, int> patternRange;
        public KeyValuePair<int, int> PatternRange
        {
            get { return patternRange; }
            set { patternRange = value; }
        }

        /// <summary>
        /// Keys are phrase indexes. GetFieldPatternRelativePosition skips phrases whose index is a
        /// key here and measures offsets from the first entry enumerated.
        /// </summary>
        private Dictionary<int, string> patternMappedPhrases;
        public Dictionary<int, string> PatternMappedPhrases
        {
            get { return patternMappedPhrases; }
            set { patternMappedPhrases = value; }
        }

        private Dictionary<string, List<KeyValuePair<int, double>>> fieldPhraseMap;
        /// <summary>
        /// Read-only and null until CalculateFieldPhraseMap builds it.
        /// </summary>
        public Dictionary<string, List<KeyValuePair<int, double>>> FieldPhraseMap
        {
            get { return fieldPhraseMap; }
        }
        #endregion
        /// <summary>
        /// Internal, so ranges are created only inside this assembly. Bounds and name are filled in
        /// afterwards, as the split methods do.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange()
        {
            doHaveParagraphKey = false;
        }

        /// <summary>
        /// Groups each phrase in the span under one field. That field is the first entry of the
        /// phrase's FieldProbabilityDic whose key is in FieldList. Each group holds (phrase index,
        /// probability) pairs sorted so the highest probability comes first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CalculateFieldPhraseMap(IList<Phrase> phraseList)
        {
            this.fieldPhraseMap = new Dictionary<string, List<KeyValuePair<int, double>>>();
            for(int i = this.minIndex; i <= this.maxIndex; i++)
            { 
                // Takes the first matching entry in the dictionary's enumeration order, not a
                // separately computed maximum. First throws InvalidOperationException if no field
                // of the phrase is in FieldList.
                KeyValuePair<string, double> maxProb = phraseList[i].FieldProbabilityDic.Where(pair => this.FieldList.Contains(pair.Key)).First();
                if (!this.fieldPhraseMap.ContainsKey(maxProb.Key))
                    this.fieldPhraseMap.Add(maxProb.Key, new List<KeyValuePair<int, double>>());
                this.fieldPhraseMap[maxProb.Key].Add(new KeyValuePair<int, double>(i, maxProb.Value));
            }
            // The key list is copied first so each entry can be replaced with its sorted list
            // while looping.
            foreach (string key in this.fieldPhraseMap.Keys.ToList())
            {
                this.fieldPhraseMap[key] = this.fieldPhraseMap[key].OrderByDescending(pair => pair.Value).ToList();
            }
        }
        /// <summary>
        /// Looks for a confident paragraph-key phrase that names a different paragraph, using
        /// DK_FindAlienParagraphKey. If the key is the first phrase of the span, the range is
        /// renamed and this is returned. If it is later, the span is cut there and a new range
        /// named after the key is returned. With no key, null is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DivideByAlienParagraphKeys(Text text, double threshHold = 0.8)
        {
            int index;
            string keyName;
            try
            {
                index = this.DK_FindAlienParagraphKey(text, threshHold, out keyName);
            }
            catch (Exception e)
            {
                index = this.DK_FindAlienParagraphKey(text, threshHold, out keyName);
                throw;
            }
            // A negative index means DK_FindAlienParagraphKey found no acceptable key and keyName
            // is null.
            if (index < 0)
                return null;
            if (index == this.minIndex)
            {
                text.ToPhraseList();
                this.paragraphName = keyName;
                return this;
            }
            else
            {
                // Example: span 10..40 with a key at 25 leaves this range as 10..24 and returns a
                // new range 25..40 named keyName.
                ParagraphRange newRange = new ParagraphRange();
                newRange.minIndex = index;
                newRange.maxIndex = this.maxIndex;
                newRange.paragraphName = keyName;
                this.maxIndex = index - 1;
                return newRange;
            }
        }
        /// <summary>
        /// Returns the index of the first phrase in the span that looks like a heading for another
        /// paragraph, or -1. The out parameter shadows the field, so this.paragraphName below
        /// always means the range's own name. A candidate must pass, in order: the probability
        /// threshold, the key lookup, layout checks on its line, the key/value test, and
        /// paragraph-specific vetoes. Any failed check moves on to the next phrase.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int DK_FindAlienParagraphKey(Text text, double threshHold, out string paragraphName)
        {
            var phraseList = text.ToPhraseList();
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                // Only phrases whose best field probability reaches threshHold (0.8 by default
                // from the caller) are considered.
                if (phraseList[i].FieldProbability < threshHold)
                    continue;
                // Finds paragraph names whose key field equals this phrase's field. The key field
                // of the range's own paragraph is excluded, so a repeat of the current heading
                // never counts as alien.
                IEnumerable<KeyValuePair<string, string>> keyList = ParagraphKeys.ParagraphKeyDic.Where(pair => pair.Value.Equals(phraseList[i].FieldName, StringComparison.Ordinal) && (!ParagraphKeys.ParagraphKeyDic.ContainsKey(this.paragraphName) || !pair.Value.Equals(ParagraphKeys.ParagraphKeyDic[this.paragraphName])));
                if (keyList.Count() < 1)
                    continue;
                paragraphName = keyList.First().Key;
                int index = i;
                // A key at phrase 0 is returned at once, skipping the layout and key/value checks,
                // since it has no previous phrase to compare with.
                if (index <= 0)
                    return index;
                // When the key shares its line with other phrases, it must look like a heading:
                // little text before it, and any text after it separated in a recognisable way.
                if (text.Lines[phraseList[i].LineIndex].Phreses.Count > 1)
                {
                    List<Phrase> linePhrases = text.Lines[phraseList[i].LineIndex].Phreses;
                    int position = -1;
                    for (int j = 0; j < linePhrases.Count; j++)
                    {
                        // Finds the key inside its line by matching both StartIndex and Content;
                        // if it cannot be found there, the candidate is dropped.
                        if (phraseList[i].StartIndex == linePhrases[j].StartIndex && phraseList[i].Content == linePhrases[j].Content)
                        {
                            position = j;
                            break;
                        }
                    }
                    if (position < 0)
                        continue;
                    int length = 0;
                    for (int j = 0; j < position; j++)
                        length += linePhrases[j].TrimContent.Length;
                    // More than 3 trimmed characters before the key on the same line means it sits
                    // mid-line, so it is not treated as a heading.
                    if (length > 3)
                        continue;
                    // The trailing check applies only when the key is not the span's last phrase
                    // and more phrases follow on the line. Up to 3 trailing characters are
                    // tolerated without further checks.
                    if (i < this.maxIndex && position < linePhrases.Count - 1)
                    {
                        length = 0;
                        for (int j = position + 1; j < linePhrases.Count; j++)
                            length += linePhrases[j].TrimContent.Length;
                        if (length > 3)
                        {
                            // Gap is the number of characters between the end of the key's trimmed
                            // text and the next phrase. Example: a key at column 0 whose trimmed
                            // length is 4, followed by a phrase at column 6, gives a gap of 2.
                            int gap = linePhrases[position + 1].StartIndex - linePhrases[position].StartIndex - linePhrases[position].Content.TrimEnd().Length;
                            // A gap of zero or less (overlapping phrases) or wider than 50
                            // characters rejects the candidate.
                            if (gap <= 0 || gap > 50)
                                continue;
                            // With only 1 or 2 separating characters, those characters must
                            // contain one of three looked-up separator strings. Otherwise the key
                            // is read as running into the following text.
                            if (gap < 3)
                            {
                                int start = linePhrases[position].StartIndex + linePhrases[position].Content.TrimEnd().Length;
                                string separator = text.Lines[phraseList[i].LineIndex].Content.Substring(start, gap);
                                if (!separator.Contains(ResourceStrings.StringLookup.Lookup(552)) && !separator.Contains(ResourceStrings.StringLookup.Lookup(558)) && !separator.Contains(ResourceStrings.StringLookup.Lookup(5918)))
                                    continue;
                            }
                        }
                    }
                }
                // If the previous phrase and this one form a key/value pair, this phrase is read
                // as a value rather than a heading.
                if (KeyValuePairHelper.IsKeyValuePair(index - 1, index, text))
                    continue;
                // Inside a range with this looked-up name, a work-experience key directly followed
                // by a phrase of the looked-up field is not accepted as a new paragraph.
                if (this.paragraphName.Equals(ResourceStrings.StringLookup.Lookup(1710), StringComparison.Ordinal) && phraseList[i].FieldName.Equals(ParagraphKeys.Key_WorkExperience) && i + 1 < phraseList.Count && phraseList[i + 1].FieldName.Equals(ResourceStrings.StringLookup.Lookup(1586)))
                    continue;
                // Inside a range with this looked-up name, project, career-objective and training
                // keys each need supporting evidence in the phrases after them before they can
                // split it.
                if (this.paragraphName.Equals(ResourceStrings.StringLookup.Lookup(1750), StringComparison.Ordinal))
                {
                    if (phraseList[i].FieldName.Equals(ParagraphKeys.Key_ProjectExperience))
                    {
                        if (i - this.minIndex < 6)  //Skip the personal info paragraph.
                            continue;
                        // Counts the next phrases (up to 30, within the span) whose field name
                        // contains the looked-up marker and does not contain either of two other
                        // looked-up fragments. Each counted phrase is a work field or a project
                        // field, according to the two paragraphs' field lists.
                        int workFieldCount = 0;
                        int projectFieldCount = 0;
                        for (int k = i + 1; k <= this.maxIndex && k <= i + 30; k++)
                        {
                            string fieldName = phraseList[k].FieldName;
                            if (!fieldName.Contains(ResourceStrings.StringLookup.Lookup(542)) || fieldName.Contains(ResourceStrings.StringLookup.Lookup(2218)) || fieldName.Contains(ResourceStrings.StringLookup.Lookup(2358)))
                                continue;
                            if (ParagraphFieldHelper.SubParagraphFieldListDic[ResourceStrings.StringLookup.Lookup(1750)].Contains(fieldName))
                                workFieldCount++;
                            else if (ParagraphFieldHelper.SubParagraphFieldListDic[ResourceStrings.StringLookup.Lookup(3262)].Contains(fieldName))
                                projectFieldCount++;
                        }
                        // The project key is rejected when work fields outnumber project fields
                        // more than two to one. Example: 5 work and 2 project gives 5 > 4, so it
                        // is skipped; 4 and 2 is accepted.
                        if (workFieldCount > 2 * projectFieldCount)
                            continue;
                    }
                    if (phraseList[i].FieldName.Equals(ParagraphKeys.Key_CareerObjective))
                    {
                        int objectiveFieldCount = 0;
                        // Looks at most 9 phrases past the key (k < i + 10) and stops at MaxIndex.
                        for (int k = i + 1; k <= this.maxIndex && k < i + 10; k++)
                        {
                            if (phraseList[k].FieldName.Contains(ResourceStrings.StringLookup.Lookup(542)) && ParagraphFieldHelper.SubParagraphFieldListDic[ResourceStrings.StringLookup.Lookup(2838)].Contains(phraseList[k].FieldName))
                                objectiveFieldCount++;
                        }
                        // Fewer than 3 objective-type fields after the key means it is not treated
                        // as a new objective paragraph.
                        if (objectiveFieldCount < 3)
                            continue;
                    }
                    if (phraseList[i].FieldName.Equals(ParagraphKeys.Key_Training, StringComparison.Ordinal))
                    {
                        int firstFieldCount = 0;
                        int secondFieldCount = 0;
                        int thirdFieldCount = 0;
                        // This window covers the key itself and the next 19 phrases. It is bounded
                        // by the end of the whole phrase list, not by MaxIndex.
                        for (int k = i; k < i + 20 && k < phraseList.Count; k++)
                        {
                            if (phraseList[k].FieldName == ResourceStrings.StringLookup.Lookup(634))
                                firstFieldCount++;
                            else if (phraseList[k].FieldName == ResourceStrings.StringLookup.Lookup(1814) || phraseList[k].Tags.Contains(ResourceStrings.StringLookup.Lookup(6374)))
                                secondFieldCount++;
                            else if (phraseList[k].FieldName == ResourceStrings.StringLookup.Lookup(1832) || phraseList[k].Tags.Contains(ResourceStrings.StringLookup.Lookup(6406)))
                                thirdFieldCount++;
                        }
                        // A training key followed by more than one phrase of the first field type
                        // and at least one of each of the other two is read as part of the current
                        // range and skipped.
                        if (secondFieldCount > 0 && thirdFieldCount > 0 && firstFieldCount > 1)
                            continue;
                    }
                }
                // Inside a range with this looked-up name, an education key must be followed by
                // more education fields than own-paragraph fields.
                if (this.paragraphName.Equals(ResourceStrings.StringLookup.Lookup(2838), StringComparison.Ordinal) && phraseList[i].FieldName.Equals(ParagraphKeys.Key_Education))
                {
                    int ownFieldCount = 0;
                    int educationFieldCount = 0;
                    for (int k = i + 1; k <= this.maxIndex && k <= i + 6; k++)
                    {
                        if (!phraseList[k].FieldName.Contains(ResourceStrings.StringLookup.Lookup(542)))
                            continue;
                        if (ParagraphFieldHelper.SubParagraphFieldListDic[ResourceStrings.StringLookup.Lookup(2838)].Contains(phraseList[k].FieldName))
                            ownFieldCount++;
                        else if (ParagraphFieldHelper.SubParagraphFieldListDic[ResourceStrings.StringLookup.Lookup(2384)].Contains(phraseList[k].FieldName))
                            educationFieldCount++;
                    }
                    // Same two-to-one rule over the next 6 phrases. Example: 3 own and 1 education
                    // gives 3 > 2 and rejects the key; 2 and 1 accepts it.
                    if (ownFieldCount > 2 * educationFieldCount)
                        continue;
                }
                return index;
            }
            // The loop ran out without an accepted key, so the out name is cleared and -1 is
            // returned.
            paragraphName = null;
            return -1;
        }
        /// <summary>
        /// Finds the first phrase whose probability for keyName lies in the band from threshHold up
        /// to, but not including, ParagraphKeys.ParagraphKey_DefaultProbabilityThreshold. The
        /// phrase must also start a tail that looks like work experience. Confident keys above the
        /// band are left to the other key searches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int FindLowProbabilityParagraphKey(Text text, double threshHold, string keyName)
        {
            var phraseList = text.ToPhraseList();
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                if (phraseList[i].FieldProbabilityDic[keyName] < threshHold || phraseList[i].FieldProbabilityDic[keyName] >= ParagraphKeys.ParagraphKey_DefaultProbabilityThreshold)
                    continue;
                int keyIndex = i;
                // The tail runs from the candidate to the end of the span, so
                // ContainWorkExperienceFields sees what follows the key.
                List<Phrase> subPhraseList = phraseList.Where((p, index) => index >= keyIndex && index <= maxIndex).ToList();
                if (ContainWorkExperienceFields(subPhraseList))
                    return keyIndex;
            }
            return -1;
        }
        /// <summary>
        /// Decides whether a phrase sequence opens with work-experience content. It needs at least
        /// 3 phrases, and neither of the first two may be the looked-up field. Two hits on three
        /// looked-up fields within the first five phrases accept it; otherwise the result falls
        /// back to HasWorkExperiencePattern.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ContainWorkExperienceFields(List<Phrase> subPhraseList)
        {
            if (subPhraseList == null || subPhraseList.Count < 3)
                return false;
            // If the looked-up field appears in either of the first two phrases, the candidate is
            // rejected before any counting.
            if (subPhraseList[0].FieldName == ResourceStrings.StringLookup.Lookup(1586) || subPhraseList[1].FieldName == ResourceStrings.StringLookup.Lookup(1586))
                return false;
            double exp = 0;
            for (int i = 0; i < 5 && i < subPhraseList.Count; i++)
            {
                 if (subPhraseList[i].FieldName == ResourceStrings.StringLookup.Lookup(634) || subPhraseList[i].FieldName == ResourceStrings.StringLookup.Lookup(1814) || subPhraseList[i].FieldName == ResourceStrings.StringLookup.Lookup(1832))
                 {
                     exp ++;
                 }
                 if (exp >= 2)
                     break;
            }
            // Example: fields [a, x, b, y] where a and b are among the three looked-up names reach
            // exp = 2 at index 2 and return true without the pattern test.
            if (exp >= 2)
                return true;
            return HasWorkExperiencePattern(subPhraseList);
        }
        /// <summary>
        /// Tries two pattern searches through PatternReconizer and returns true as soon as one
        /// returns a non-null result with at least one position. The first search uses a tag/marker
        /// variant with a conversion map from one looked-up tag to a field name; the second uses
        /// different start keys and tag set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasWorkExperiencePattern(List<Phrase> subPhraseList)
        {
            List<KeyValuePair<int, int>> workRoleDistanceMapPositions = null;
            {
                List<string> startKeyList = new List<string>() { ResourceStrings.StringLookup.Lookup(634), ResourceStrings.StringLookup.Lookup(634), ResourceStrings.StringLookup.Lookup(1814) };
                HashSet<string> tagKeySet = new HashSet<string>() { ResourceStrings.StringLookup.Lookup(4016), ResourceStrings.StringLookup.Lookup(1832), ResourceStrings.StringLookup.Lookup(1586) };
                Dictionary<string, string> convertDictionary = new Dictionary<string, string>();
                convertDictionary.Add(ResourceStrings.StringLookup.Lookup(6374), ResourceStrings.StringLookup.Lookup(1814));
                if (PatternReconizer.GetPatternWithTagAndMarker(subPhraseList, startKeyList, convertDictionary, tagKeySet, 0, out workRoleDistanceMapPositions) != null && workRoleDistanceMapPositions != null && workRoleDistanceMapPositions.Count > 0)
                    return true;
            }
            List<KeyValuePair<int, int>> workDistanceMapPositions = null;
            {
                List<string> startKeyList = new List<string>() { ResourceStrings.StringLookup.Lookup(634), ResourceStrings.StringLookup.Lookup(634), ResourceStrings.StringLookup.Lookup(1832) };
                var tagKeySet = new HashSet<string>() { ResourceStrings.StringLookup.Lookup(4016), ResourceStrings.StringLookup.Lookup(1814)};
                if (PatternReconizer.GetPattern(subPhraseList, startKeyList, tagKeySet, 0, out workDistanceMapPositions) != null && workDistanceMapPositions != null && workDistanceMapPositions.Count > 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Splits at the first phrase whose field equals the looked-up name, compared
        /// case-insensitively, with probability at least threshHold. The part from that phrase on
        /// is named with the looked-up paragraph name and marked RangeState.Paragraph.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DevideInternExperienceByKey(Text text, double threshHold = 0.8)
        {
            var phraseList = text.ToPhraseList();
            int keyIndex = -1;
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                if (phraseList[i].FieldProbability >= threshHold && phraseList[i].FieldName.Equals(ResourceStrings.StringLookup.Lookup(6440), StringComparison.OrdinalIgnoreCase))
                {
                    keyIndex = i;
                    break;
                }
            }
            if (keyIndex == -1)
                return null;
            // A key on the first phrase relabels and marks this whole range and returns this, so
            // the caller gets the same object back rather than a new one.
            if (keyIndex == this.minIndex)
            {
                this.paragraphName = ResourceStrings.StringLookup.Lookup(1750);
                this.State = RangeState.Paragraph;
                return this;
            }
            ParagraphRange newRange = new ParagraphRange() { minIndex = keyIndex, maxIndex = this.maxIndex, paragraphName = ResourceStrings.StringLookup.Lookup(1750) };
            newRange.State = RangeState.Paragraph;
            this.maxIndex = keyIndex - 1;
            return newRange;
        }
        /// <summary>
        /// Weak-key counterpart of DivideByAlienParagraphKeys, used only when the range does not
        /// already carry the looked-up name. It splits where FindLowProbabilityParagraphKey finds a
        /// low-probability key followed by work-like content.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DivideWorkByLowProbabilityParagraphKey(Text text, double threshHold = 0.5)
        {
            if (this.paragraphName.Equals(ResourceStrings.StringLookup.Lookup(1750), StringComparison.Ordinal))
                return null;
            text.ToPhraseList();
            // The default threshold of 0.5 sets the bottom of the probability band that
            // FindLowProbabilityParagraphKey accepts.
            int keyIndex = FindLowProbabilityParagraphKey(text, threshHold, ResourceStrings.StringLookup.Lookup(6482));
            if (keyIndex < 0)
                return null;
            if (keyIndex == this.minIndex)
            {
                this.paragraphName = ResourceStrings.StringLookup.Lookup(1750);
                return this;
            }
            ParagraphRange newRange = new ParagraphRange();
            newRange.minIndex = keyIndex;
            newRange.maxIndex = this.maxIndex;
            newRange.paragraphName = ResourceStrings.StringLookup.Lookup(1750);
            this.maxIndex = keyIndex - 1;
            return newRange;
        }
        /// <summary>
        /// Looks for two key/value pairs in a row, ignoring phrases in between that yield no name,
        /// that both point to the same other paragraph, and splits at the first of them. The arrays
        /// are indexed by offset from MinIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DivideByAlienKeyValuePairs(List<Phrase> phraseList)
        {
            if (phraseList == null || phraseList.Count == 0)
                return null;
            // The arrays hold MaxIndex - MinIndex entries, one per phrase except the last, because
            // the pair test reads the following phrase at i + 1.
            string[] keyList = new string[this.maxIndex - this.minIndex];
            string[] paragraphNameList = new string[this.maxIndex - this.minIndex];
            for (int i = this.minIndex; i < this.maxIndex; i++)
            {
                paragraphNameList[i - this.minIndex] = string.Empty;
                if (!phraseList[i].FieldName.Contains(ResourceStrings.StringLookup.Lookup(542)))
                {
                    keyList[i - this.minIndex] = string.Empty;
                    continue;
                }
                string key = GetParagraphNameForKey((string)phraseList[i].FieldName);
                keyList[i - this.minIndex] = key;
                // Keys mapping to either of these two looked-up paragraph names are recorded in
                // keyList but can never mark an alien pair.
                if (string.Equals(key, ResourceStrings.StringLookup.Lookup(634), StringComparison.Ordinal) || string.Equals(key, ResourceStrings.StringLookup.Lookup(5284), StringComparison.Ordinal))
                    continue;
                // A phrase marks an alien pair only if its paragraph name is non-empty and differs
                // from this range's name, and it forms a key/value pair with the next phrase's
                // field.
                if (!string.IsNullOrEmpty(key) && !key.Equals(this.paragraphName, StringComparison.Ordinal) && KeyValuePairHelper.IsKeyValuePair(phraseList[i].FieldName, phraseList[i + 1].FieldName))
                {
                    paragraphNameList[i - this.minIndex] = key;
                }
            }
            int alienIndex = -1;
            string preParagraphName = string.Empty;
            bool isAlienMatch = false;
            // Walks the marked names in order and stops at the first name equal to the previous
            // marked one; alienIndex stays on that earlier phrase. Example: marks at offsets 2:A,
            // 5:B, 7:B with MinIndex 10 give alienIndex 15 and name B.
            for (int i = 0; i < paragraphNameList.Count(); i++)
            {
                if (!string.IsNullOrEmpty(paragraphNameList[i]))
                {
                    if (preParagraphName.Equals(paragraphNameList[i], StringComparison.Ordinal))
                    {
                        isAlienMatch = true;
                        break;
                    }
                    preParagraphName = paragraphNameList[i];
                    alienIndex = i + this.minIndex;
                }
            }
            if (!isAlienMatch)
                return null;
            // A match on this general looked-up name is narrowed to the sub-paragraph name of the
            // field at alienIndex.
            if (preParagraphName.Equals(ResourceStrings.StringLookup.Lookup(5302), StringComparison.Ordinal))
            {
                preParagraphName = GetSubParagraphNameForKey((string)phraseList[alienIndex].FieldName);
            }
            // If narrowing produced this range's own name, there is nothing to split.
            if (preParagraphName.Equals(this.paragraphName, StringComparison.Ordinal))
                return null;
            if (alienIndex > this.minIndex)
            { 
                ParagraphRange newRange = new ParagraphRange();
                newRange.minIndex = alienIndex;
                newRange.maxIndex = this.maxIndex;
                newRange.paragraphName = preParagraphName;
                this.maxIndex = alienIndex - 1;
                return newRange;
            }
            // A match on the first phrase only relabels this range; the method still returns null
            // in that case.
            if (alienIndex == this.minIndex) 
            {
                this.paragraphName = preParagraphName;
            }
            return null;
        }
        /// <summary>
        /// Splits at an alien key field when a second key of the same other paragraph follows
        /// within 5 phrases. Own-paragraph keys in between cancel the run. Only fields containing
        /// the looked-up marker with probability above 0.1 count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DevideByAlienFieldKeys(List<Phrase> phraseList)
        {
            int lengthThreash = 2;
            int distanceThreash = 5;
            int alienIndex = -1;
            int repeatTimes = 0;
            string preParagraphName = string.Empty;
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                if (phraseList[i].FieldName.Contains(ResourceStrings.StringLookup.Lookup(542)) && phraseList[i].FieldProbability > 0.1)
                {
                    string paragraphName = GetParagraphNameForKey((string)phraseList[i].FieldName);
                    // Every counted key must map to a paragraph. A key without one throws
                    // ParserException rather than being skipped.
                    if (string.IsNullOrEmpty(paragraphName))
                        throw new ParserException(ResourceStrings.StringLookup.Lookup(6520));
                    // Keys of this general looked-up paragraph are narrowed to their
                    // sub-paragraph, and only three looked-up sub-paragraphs are kept.
                    if (paragraphName == ResourceStrings.StringLookup.Lookup(5302))
                    {
                        paragraphName = GetSubParagraphNameForKey((string)phraseList[i].FieldName);
                        if (paragraphName != ResourceStrings.StringLookup.Lookup(2838) && paragraphName != ResourceStrings.StringLookup.Lookup(5364) && paragraphName != ResourceStrings.StringLookup.Lookup(3136))
                            continue;
                    }
                    if (ParagraphFieldHelper.SubParagraphFieldListDic.ContainsKey(paragraphName))
                    {
                        // A key of this range's own paragraph resets the run, so the two alien
                        // keys must not be separated by one.
                        if (paragraphName.Equals(this.paragraphName, StringComparison.Ordinal))
                        {
                            preParagraphName = string.Empty;
                            alienIndex = -1;
                            repeatTimes = 0;
                            continue;
                        }
                        if (alienIndex == -1)
                        {
                            alienIndex = i;
                            repeatTimes = 1;
                            preParagraphName = paragraphName;
                            continue;
                        }
                        else
                        {
                            if (paragraphName.Equals(preParagraphName, StringComparison.Ordinal))
                            {
                                // Because lengthThreash - 1 is 1, any repeat within
                                // distanceThreash phrases completes the run. Example: own name A
                                // with B keys at 10 and 13 splits at 10, while B keys at 10 and 16
                                // move the run start to 16.
                                if (i - alienIndex <= distanceThreash && repeatTimes >= lengthThreash - 1)
                                {
                                    repeatTimes++;
                                    break;
                                }
                                alienIndex = i;
                                repeatTimes = 1;
                                continue;
                            }
                            else
                            {
                                alienIndex = i;
                                repeatTimes = 1;
                                preParagraphName = paragraphName;
                                continue;
                            }
                        }
                    }
                }
            }
            // A run that never saw its repeat ends with repeatTimes 1 and produces no split.
            if (alienIndex >= 0 && repeatTimes >= lengthThreash)
            {
                if (alienIndex > this.minIndex)
                {
                    ParagraphRange newRange = new ParagraphRange();
                    newRange.minIndex = alienIndex;
                    newRange.maxIndex = this.maxIndex;
                    newRange.paragraphName = preParagraphName;
                    this.maxIndex = alienIndex - 1;
                    return newRange;
                }
                else if (alienIndex == this.minIndex)
                {
                    this.paragraphName = preParagraphName;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first paragraph listed for a field name in
        /// ParagraphFieldHelper.FieldParagraphListDic, or null when the field is unknown or its
        /// list is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetParagraphNameForKey(object key)
        {
            if (ParagraphFieldHelper.FieldParagraphListDic.ContainsKey((string)key) && ParagraphFieldHelper.FieldParagraphListDic[(string)key].Count > 0)
                return ParagraphFieldHelper.FieldParagraphListDic[(string)key][0];
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<string> GetParagraphNameListForKey(object key, bool allOrFirst = true)
        {
            if (ParagraphFieldHelper.FieldParagraphListDic.ContainsKey((string)key) && ParagraphFieldHelper.FieldParagraphListDic[(string)key].Count > 0)
            {
                if (allOrFirst)
                    return ParagraphFieldHelper.FieldParagraphListDic[(string)key];
                else
                    return new List<string>() { ParagraphFieldHelper.FieldParagraphListDic[(string)key][0] };
            }
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetSubParagraphNameForKey(object key)
        {
            if (ParagraphFieldHelper.FieldSubParagraphListDic.ContainsKey((string)key) && ParagraphFieldHelper.FieldSubParagraphListDic[(string)key].Count > 0)
                return ParagraphFieldHelper.FieldSubParagraphListDic[(string)key][0];
            return null;
        }

        /// <summary>
        /// Splits at the start of 4 consecutive counted phrases whose first listed paragraph is the
        /// same other paragraph. Phrases mapping to four looked-up names are ignored and do not
        /// break the run. Unlike DevideByAlienFieldKeys, every phrase counts, not only key fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DevideByAlienFields(List<Phrase> phraseList)
        {
            int lengthThreash = 4;
            int alienIndex = -1;
            int repeatTimes = 0;
            string preParagraphName = string.Empty;
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                string paragraphName = GetParagraphNameForKey((string)phraseList[i].FieldName);
                // Every phrase in the span must map to some paragraph; an unmapped field name
                // throws ParserException.
                if (string.IsNullOrEmpty(paragraphName))
                    throw new ParserException(ResourceStrings.StringLookup.Lookup(6520));
                if (paragraphName == ResourceStrings.StringLookup.Lookup(5302) || paragraphName == ResourceStrings.StringLookup.Lookup(6568) || paragraphName == ResourceStrings.StringLookup.Lookup(634) || paragraphName == ResourceStrings.StringLookup.Lookup(5284))
                    continue;
                // A phrase of this range's own paragraph clears the run completely.
                if (paragraphName.Equals(this.paragraphName, StringComparison.Ordinal))
                {
                    preParagraphName = string.Empty;
                    alienIndex = -1;
                    repeatTimes = 0;
                    continue;
                }
                if (alienIndex == -1)
                {
                    alienIndex = i;
                    repeatTimes = 1;
                    preParagraphName = paragraphName;
                    continue;
                }
                else
                {
                    // Example: own name A, with phrases 20, 21, 23 and 24 mapping to B and phrase
                    // 22 mapping to an ignored name, reaches 4 at index 24 and splits at 20.
                    if (paragraphName.Equals(preParagraphName, StringComparison.Ordinal))
                    {
                        repeatTimes++;
                        if (repeatTimes >= lengthThreash)
                            break;
                        else
                            continue;
                    }
                    else
                    {
                        alienIndex = i;
                        repeatTimes = 1;
                        preParagraphName = paragraphName;
                        continue;
                    }
                }
            }
            if (alienIndex >= 0 && repeatTimes >= lengthThreash)
            {
                if (alienIndex > this.minIndex)
                {
                    ParagraphRange newRange = new ParagraphRange();
                    newRange.minIndex = alienIndex;
                    newRange.maxIndex = this.maxIndex;
                    newRange.paragraphName = preParagraphName;
                    this.maxIndex = alienIndex - 1;
                    return newRange;
                }
                else if (alienIndex == this.minIndex)
                {
                    this.paragraphName = preParagraphName;
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Considers every paragraph a field can belong to, not just the first, and tolerates a
        /// single stray phrase inside the run. It splits where one candidate paragraph appears on 4
        /// phrases with no two misses in a row. A run starting at MinIndex relabels this range and
        /// returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DK_DevideByAlienFields(List<Phrase> phraseList)
        {
            ParagraphRange range = new ParagraphRange();
            int length = 4;
            // Spans shorter than 4 phrases cannot hold a run and return null.
            if (this.MaxIndex - this.MinIndex < length - 1)
                return null;
            List<string> paraList = null;
            List<string> subParaListTmp = null;
            int pos, len, lenTmp, index;
            // Phrases whose paragraph names all fall in this exclusion list count neither as
            // matches nor as misses.
            List<string> exceptList = new List<string>() { ResourceStrings.StringLookup.Lookup(5302), ResourceStrings.StringLookup.Lookup(6568), ResourceStrings.StringLookup.Lookup(634), ResourceStrings.StringLookup.Lookup(5284) };
            // The last start position is MaxIndex - 3, leaving room for the 3 further matches the
            // run needs.
            for (pos = this.MinIndex; pos < this.MaxIndex - length + 2; pos++)
            {
                paraList = GetParagraphNameListForKey(phraseList[pos].FieldName);
                // A start phrase is skipped if it has no usable names or if any of its names is
                // this range's own paragraph.
                if (paraList == null || paraList.Count == 0 || paraList.Except(exceptList).Count() == 0 || paraList.Contains(this.paragraphName))
                    continue;
                foreach (string para in paraList)
                {
                    len = 0;
                    lenTmp = 1;
                    // For each candidate paragraph of the start phrase, len counts consecutive
                    // misses and lenTmp counts matches including the start.
                    for (index = pos + 1; index <= this.MaxIndex; index++)
                    {
                        subParaListTmp = GetParagraphNameListForKey(phraseList[index].FieldName);
                        if (subParaListTmp == null || subParaListTmp.Count == 0 || subParaListTmp.Except(exceptList).Count() == 0)
                            continue;
                        if (subParaListTmp.Contains(para))
                        {
                            len = 0;
                            lenTmp++;
                            // Example: starting at 10 with B, then 11 B, 12 miss, 13 B, 14 B gives
                            // lenTmp 2, 3, 4 and splits at 10. Two misses in a row abandon the
                            // candidate.
                            if (lenTmp < length)
                                continue;
                            if (pos == this.MinIndex)
                            {
                                this.paragraphName = para;
                                return null;
                            }
                            // The range object is created before the loops and is filled in only
                            // here, for the returned split.
                            range.paragraphName = para;
                            range.MinIndex = pos;
                            range.MaxIndex = this.MaxIndex;
                            this.MaxIndex = pos - 1;
                            return range;
                        }
                        else
                        {
                            len++;
                            if (len > 1)
                                break;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Smooths, for each paragraph type, the per-phrase probability curve across the span. It
        /// then looks for the first point where the education curve leads all others and stays
        /// above this range's curve for more than 4 positions, and splits just before that region.
        /// Spans of fewer than 5 phrases are not examined.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DivideEducationByLowPassFilter(List<Phrase> phraseList)
        {
            if (this.maxIndex - this.minIndex < 4)
                return null;
            int lowPassFilterTimes = 4;
            // The sub-list holds the span's phrases, so positions in the probability lists are
            // offsets from MinIndex.
            List<Phrase> subPhraseList = phraseList.Where((p, i) => i >= minIndex && i <= maxIndex).ToList();
            Dictionary<string, List<double>> paragraphMatrix = GetParagraphProbabilityListDic(subPhraseList);
            Dictionary<string, List<double>> outProbabilityListDic = new Dictionary<string, List<double>>();
            foreach (string key in paragraphMatrix.Keys)
            {
                List<double> tempProbabily = paragraphMatrix[key];
                // Four passes of the five-point moving average flatten single-phrase spikes before
                // the curves are compared.
                for (int i = 0; i < lowPassFilterTimes; i++)
                {
                    tempProbabily = this.LowPassFilter(tempProbabily);
                }
                outProbabilityListDic.Add(key, tempProbabily);
            }
            int start = -1;
            string paragraphName = this.paragraphName;
            // Ranges carrying any of these six looked-up names are compared through the broader
            // looked-up paragraph curve instead of their own name.
            if (paragraphName.Equals(ResourceStrings.StringLookup.Lookup(1750), StringComparison.Ordinal) || paragraphName.Equals(ResourceStrings.StringLookup.Lookup(2838), StringComparison.Ordinal) || paragraphName.Equals(ResourceStrings.StringLookup.Lookup(3136), StringComparison.Ordinal) || paragraphName.Equals(ResourceStrings.StringLookup.Lookup(5364), StringComparison.Ordinal) || paragraphName.Equals(ResourceStrings.StringLookup.Lookup(3262), StringComparison.Ordinal) || paragraphName.Equals(ResourceStrings.StringLookup.Lookup(5320), StringComparison.Ordinal))
                paragraphName = ResourceStrings.StringLookup.Lookup(5302);
            // If the curves contain no entry for the comparison name, no split is attempted.
            if (!paragraphMatrix.ContainsKey(paragraphName))
                return null;
            for (int i = 0; i < subPhraseList.Count; i++)
            {
                // Position i qualifies when the education curve's value equals the largest value
                // any curve has at i.
                if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(2384)][i] == outProbabilityListDic.Select(pair => pair.Value[i]).Max())
                {
                    int tmpStart = i;
                    // Grows the region left, then right, while education stays strictly above the
                    // comparison curve. The region must span more than 4 steps (at least 6
                    // positions) to be accepted.
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(2384)][j] > outProbabilityListDic[paragraphName][j])
                            tmpStart = j;
                        else
                            break;
                    }
                    int tmpEnd = i;
                    for (int j = i + 1; j < subPhraseList.Count; j++)
                    {
                        if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(2384)][j] > outProbabilityListDic[paragraphName][j])
                            tmpEnd = j;
                        else
                            break;
                    }
                    if (tmpEnd - tmpStart > 4)
                    {
                        start = i;
                        break;
                    }
                }
            }
            if (start < 0)
                return null;
            int realStart = start;
            // Walks left from the accepted point and stops on the first position where education
            // falls below the comparison curve. The start includes that position, or is 0 if there
            // is none. Example: start 6 with education first lower at 4 gives realStart 4.
            for (int i = start - 1; i >= 0; i--)
            {
                realStart--;
                if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(2384)][i] < outProbabilityListDic[paragraphName][i])
                    break;
            }
            realStart = realStart + this.minIndex;
            // The phrase just before the new start is included when its text matches either
            // heading regex, even if that phrase lies before MinIndex.
            if (realStart > 0)
            {
                if (EducationKeyRegex.IsMatch(phraseList[realStart - 1].Content) || TrainKeyRegex.IsMatch(phraseList[realStart - 1].Content))
                {
                    realStart--;
                }
            }
            // A start at least two phrases into the span cuts the range, and the new part is named
            // education.
            if (realStart > this.minIndex + 1)
            {
                ParagraphRange newRange = new ParagraphRange();
                newRange.minIndex = realStart;
                newRange.maxIndex = this.maxIndex;
                newRange.paragraphName = ResourceStrings.StringLookup.Lookup(2384);
                this.maxIndex = realStart - 1;
                return newRange;
            }
            else if (realStart == this.minIndex || realStart == this.minIndex + 1)
            {
                this.paragraphName = ResourceStrings.StringLookup.Lookup(2384);
                return null;
            }
            return null;
        }
        /// <summary>
        /// Same smoothing-and-region search as DivideEducationByLowPassFilter, but it tracks the
        /// broader looked-up paragraph curve against this range's own curve. It needs at least 9
        /// phrases. The paragraph name for the split comes from GetJobInfoType instead of being
        /// fixed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DivideJobInfoByLowPassFilter(List<Phrase> phraseList)
        {
            if (this.maxIndex - this.minIndex < 8)
                return null;
            // Ranges already carrying one of these six looked-up names are not divided further by
            // this method.
            if (((string)this.paragraphName).Equals(ResourceStrings.StringLookup.Lookup(1750), StringComparison.Ordinal) || ((string)this.paragraphName).Equals(ResourceStrings.StringLookup.Lookup(3262), StringComparison.Ordinal) || ((string)this.paragraphName).Equals(ResourceStrings.StringLookup.Lookup(2838), StringComparison.Ordinal) || ((string)this.paragraphName).Equals(ResourceStrings.StringLookup.Lookup(3136), StringComparison.Ordinal) || ((string)this.paragraphName).Equals(ResourceStrings.StringLookup.Lookup(5364), StringComparison.Ordinal) || ((string)this.paragraphName).Equals(ResourceStrings.StringLookup.Lookup(5320), StringComparison.Ordinal))
                return null;

            int lowPassFilterTimes = 4;
            List<Phrase> subPhraseList = phraseList.Where((p, i) => i >= minIndex && i <= maxIndex).ToList();
            Dictionary<string, List<double>> paragraphMatrix = GetParagraphProbabilityListDic(subPhraseList);
            // This range's own paragraph must have a curve, since every comparison below reads it.
            if (!paragraphMatrix.ContainsKey(this.paragraphName))
                return null;
            Dictionary<string, List<double>> outProbabilityListDic = new Dictionary<string, List<double>>();
            foreach (string key in paragraphMatrix.Keys)
            {
                List<double> tempProbabily = paragraphMatrix[key];
                for (int i = 0; i < lowPassFilterTimes; i++)
                {
                    tempProbabily = this.LowPassFilter(tempProbabily);
                }
                outProbabilityListDic.Add(key, tempProbabily);
            }
            int start = -1;
            for (int i = 0; i < subPhraseList.Count; i++)
            {
                if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(5302)][i] == outProbabilityListDic.Select(pair => pair.Value[i]).Max())
                {
                    int tmpStart = i;
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(5302)][j] > outProbabilityListDic[this.paragraphName][j])
                            tmpStart = j;
                        else
                            break;
                    }
                    int tmpEnd = i;
                    for (int j = i + 1; j < subPhraseList.Count; j++)
                    {
                        if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(5302)][j] > outProbabilityListDic[this.paragraphName][j])
                            tmpEnd = j;
                        else
                            break;
                    }
                    if (tmpEnd - tmpStart > 4)//Max length searched out.
                    {
                        start = i;
                        break;
                    }
                }
            }
            if (start < 0)
                return null;
            int realStart = start;
            for (int i = start - 1; i >= 0; i--)
            {
                realStart--;
                if (outProbabilityListDic[ResourceStrings.StringLookup.Lookup(5302)][i] < outProbabilityListDic[this.paragraphName][i])
                    break;
            }
            realStart = realStart + this.minIndex;
            // There is no heading-regex step here. Any start past MinIndex splits, and a start of
            // exactly MinIndex relabels this range and returns null.
            if (realStart > this.minIndex)
            {
                ParagraphRange newRange = new ParagraphRange();
                newRange.minIndex = realStart;
                newRange.maxIndex = this.maxIndex;
                newRange.paragraphName = GetJobInfoType(phraseList, realStart, this.maxIndex);
                this.maxIndex = realStart - 1;
                return newRange;
            }
            else if (realStart == this.minIndex)
            {
                this.paragraphName = GetJobInfoType(phraseList, realStart, this.maxIndex);
                return null;
            }
            return null;
        }
        /// <summary>
        /// Chooses the sub-paragraph name that dominates phrases start to end, ignoring two
        /// looked-up names. If the most frequent name reaches 60% of the counted phrases it wins;
        /// otherwise the looked-up default is returned. Example: counts 4 and 2 give 4/6 ≈ 0.67 and
        /// pick the first; 3 and 3 give 0.5 and fall back to the default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetJobInfoType(List<Phrase> phraseList, int start, int end)
        {
            Dictionary<string, int> objInfoMap = new Dictionary<string, int>();
            for (int i = start; i <= end; i++)
            {
                string type = GetSubParagraphNameForKey(phraseList[i].FieldName);
                if (type.Equals(ResourceStrings.StringLookup.Lookup(5284), StringComparison.OrdinalIgnoreCase) || type.Equals(ResourceStrings.StringLookup.Lookup(6568), StringComparison.OrdinalIgnoreCase))
                    continue;
                if (objInfoMap.ContainsKey(type))
                    objInfoMap[type]++;
                else
                    objInfoMap[type] = 1;
            }
            if (objInfoMap.Count > 0)
            {
                // When several names share the top count, the one enumerated first by the
                // dictionary is returned.
                int maxCount = objInfoMap.Values.Max();
                int count = objInfoMap.Values.Sum();
                if ((double)maxCount / (double)count >= 0.6)
                    return objInfoMap.Where(p => p.Value == maxCount).First().Key;
            }
            return ResourceStrings.StringLookup.Lookup(1750);
        }
        /// <summary>
        /// Five-point moving average that returns a new list of the same length. Indexes past
        /// either end fall back to the current element. Example: [0, 0, 1, 0, 0] gives 0.2 at index
        /// 2. At index 0 the result is (3·p0 + p1 + p2) / 5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<double> LowPassFilter(List<double> probabilityList)
        {
            //Dealing with border issue.
            List<double> outList = new List<double>();
            for (int i = 0; i < probabilityList.Count; i++)
            {
                // For the last element both forward taps fall back to it, giving (p[n-3] + p[n-2]
                // + 3·p[n-1]) / 5.
                outList.Add((probabilityList[i - 2 < 0 ? i : i - 2] + probabilityList[i - 1 < 0 ? i : i - 1] + probabilityList[i] + probabilityList[i + 2 > probabilityList.Count ? i : i + 1] + probabilityList[i + 3 > probabilityList.Count ? i : i + 2]) / 5);
            }
            return outList;
        }
        /// <summary>
        /// Builds one list per paragraph type, taken from
        /// ParagraphFieldHelper.LargeParagraphFieldListDic, with one probability per phrase in
        /// order. The lists line up by phrase position as long as every type produced a value for
        /// every phrase.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Dictionary<string, List<double>> GetParagraphProbabilityListDic(List<Phrase> subPhraseList)
        {
            var paragraphTypeFieldList = ParagraphFieldHelper.LargeParagraphFieldListDic;
            Dictionary<string, List<double>> paragraphMatrix = new Dictionary<string, List<double>>();
            foreach (var phrase in subPhraseList)
            {
                var paragraphPairList = ParagraphRange.CalculateParagraphProbability(paragraphTypeFieldList, phrase);
                foreach (string key in paragraphPairList.Keys)
                {
                    if (!paragraphMatrix.ContainsKey(key))
                        paragraphMatrix.Add(key, new List<double>());
                    paragraphMatrix[key].Add(paragraphPairList[key]);
                }
            }
            return paragraphMatrix;
        }
        /// <summary>
        /// For each paragraph type, a phrase's probability is the highest probability it has for
        /// any field of that type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Dictionary<string, double> CalculateParagraphProbability(IDictionary<string, List<string>> paragraphTypeFieldList, object phrase)
        {
            Phrase subPhrase = (Phrase)phrase;
            Dictionary<string, double> pairList = new Dictionary<string, double>();
            foreach (string key in paragraphTypeFieldList.Keys)
            {
                try
                {
                    // If a field is missing from the phrase's FieldProbabilityDic or a type has no
                    // fields, the exception is logged. That type then gets no value for this
                    // phrase.
                    pairList.Add(key, paragraphTypeFieldList[key].Select(item => subPhrase.FieldProbabilityDic[item]).Max());
                }
                catch (Exception e)
                {
                    LoggerHelper.WriteException(e);
                }
            }
            return pairList;
        }
        /// <summary>
        /// Applies only to ranges carrying the looked-up name. It splits at the first phrase whose
        /// text exactly equals one of two looked-up strings. The new part keeps the same name, and
        /// both outcomes mark the resulting range as RangeState.Paragraph.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ParagraphRange DivideCjolWorkExperienceDetail(List<Phrase> phraseList)
        {
            if ((string)this.paragraphName != ResourceStrings.StringLookup.Lookup(1750))
                return null;
            int start = -1;
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                if (phraseList[i].Content.Equals(ResourceStrings.StringLookup.Lookup(6614)) || phraseList[i].Content.Equals(ResourceStrings.StringLookup.Lookup(6666)))
                {
                    start = i;
                    break;
                }
            }
            if (start > this.minIndex)
            {
                ParagraphRange newRange = new ParagraphRange();
                newRange.minIndex = start;
                newRange.maxIndex = this.maxIndex;
                newRange.paragraphName = this.paragraphName;
                newRange.State = RangeState.Paragraph;
                this.maxIndex = start - 1;
                return newRange;
            }
            // A marker on the first phrase leaves the bounds alone, marks this range and returns
            // this rather than null.
            if (start == this.minIndex)
            {
                this.State = RangeState.Paragraph;
                return this;
            }
            return null;
        }

        /// <summary>
        /// Finds a phrase that opens a date range ending soon after it, followed within a few
        /// phrases by one of three looked-up fields. It splits there, and the part from that phrase
        /// on is named education.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ParagraphRange DivideEducationByEducationPattern(List<Phrase> phraseList)
        {
            int start = -1;
            for (int i = this.minIndex; i < this.maxIndex; i++)
            {
                // The mapped end must lie after the phrase and strictly before MaxIndex, so the
                // fields after it are still inside the span.
                if (phraseList[i].TimeRangeMappedEnd > i && phraseList[i].TimeRangeMappedEnd < this.maxIndex)
                {
                    // The search starts at the range end and stops before i + 5, so a date range
                    // ending 5 or more phrases after its start is never checked. Example: i = 10
                    // with end 12 checks phrases 12, 13 and 14.
                    for (int j = phraseList[i].TimeRangeMappedEnd; j < i + 5 && j <= this.maxIndex; j++)
                    {
                        if (phraseList[j].FieldName.Equals(ResourceStrings.StringLookup.Lookup(1982)) || phraseList[j].FieldName.Equals(ResourceStrings.StringLookup.Lookup(2420)) || phraseList[j].FieldName.Equals(ResourceStrings.StringLookup.Lookup(2406)))
                        {
                            start = i;
                            break;
                        }
                    }
                    if (start > 0)
                        break;
                }
            }
            if (start > 0)
            {
                // A start on the first or second phrase renames this whole range as education and
                // returns this instead of a new range.
                if (start == this.minIndex || start == this.minIndex + 1)
                {
                    paragraphName = ResourceStrings.StringLookup.Lookup(2384);
                    return this;
                }
                ParagraphRange newRange = new ParagraphRange();
                newRange.minIndex = start;
                newRange.maxIndex = this.maxIndex;
                newRange.paragraphName = ResourceStrings.StringLookup.Lookup(2384);
                this.maxIndex = start - 1;
                return newRange;
            }
            return null;
        }
        /// <summary>
        /// Maps each key phrase index to its value phrase index. The key must have a mapped value,
        /// have a field allowed in this paragraph, and have a value shorter than 25 trimmed
        /// characters. The paragraph name must be present in SubParagraphFieldListDic, or the
        /// lookup throws KeyNotFoundException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Dictionary<int, int> GetKeyValuePairs(IList<Phrase> phraseList)
        {
            IList<string> subFieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)this.paragraphName];
            Dictionary<int, int> keyValuePairs = new Dictionary<int, int>();
            int maxLength = 25;
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                if (phraseList[i].KeyValuePairMappedValue >= 0 && subFieldList.Contains(phraseList[i].FieldName) && phraseList[phraseList[i].KeyValuePairMappedValue].TrimContent.Length < maxLength)
                    keyValuePairs.Add(i, phraseList[i].KeyValuePairMappedValue);
            }
            return keyValuePairs;
        }
        /// <summary>
        /// Among span phrases not already mapped to the pattern, picks the one most probable for
        /// the given field. It returns that phrase's offset from the first mapped phrase together
        /// with its probability. Without pattern mappings it throws ParserException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal KeyValuePair<int, double> GetFieldPatternRelativePosition(string field, double threshold, IList<Phrase> phraseList)
        {
            if (this.PatternMappedPhrases == null || this.PatternMappedPhrases.Count == 0)
                throw new ParserException(ResourceStrings.StringLookup.Lookup(6682));
            var pairList = new List<KeyValuePair<int, Phrase>>();
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                if (!this.PatternMappedPhrases.ContainsKey(i))
                {
                    // Phrases below the threshold for this field are not candidates.
                    if (phraseList[i].FieldProbabilityDic[field] < threshold)
                        continue;
                    pairList.Add(new KeyValuePair<int, Phrase>(i, phraseList[i]));
                }
            }
            // With no candidate, the sentinel offset -10000 and probability 0 are returned so
            // callers can tell it apart from any real offset.
            if (pairList.Count() == 0)
                return new KeyValuePair<int, double>(-10000, 0);
            // OrderByDescending keeps the original order for ties, so equal probabilities resolve
            // to the lowest phrase index.
            var pair = pairList.OrderByDescending(p => p.Value.FieldProbabilityDic[field]).First();
            int index = pair.Key;
            // Example: the first mapped phrase at 40 and the best candidate at 43 with 0.9 give
            // (3, 0.9). A candidate before the anchor gives a negative offset.
            return new KeyValuePair<int, double>(index - this.PatternMappedPhrases.First().Key, phraseList[index].FieldProbabilityDic[field]);
        }
        
        /// <summary>
        /// Assigns each field of this paragraph the single unassigned phrase that best matches it.
        /// Each unassigned phrase first goes under the first entry, in its FieldProbabilityDic
        /// enumeration order, whose field belongs to the paragraph. Each field then keeps the
        /// phrase with the highest probability.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Dictionary<string, int> GetUnAssignedBestMatchResolution(IList<Phrase> phraseList)
        {
            IList<int> indexList = new List<int>();
            for (int i = this.minIndex; i <= maxIndex; i++)
            {
                if (!phraseList[i].Assigned)
                    indexList.Add(i);
            }
            var fields = ParagraphFieldHelper.SubParagraphFieldListDic[(string)this.paragraphName];
            HashSet<string> fieldSet = new HashSet<string>();
            foreach (string item in fields)
            {
                if (!fieldSet.Contains(item))
                    fieldSet.Add(item);
            }
            var inputResult = new Dictionary<string, List<KeyValuePair<int, double>>>();
            foreach (var index in indexList)
            {
                // First throws InvalidOperationException if none of the phrase's fields belongs to
                // this paragraph.
                string minKey = phraseList[index].FieldProbabilityDic.Where(pair => fieldSet.Contains(pair.Key)).First().Key;
                if (!inputResult.ContainsKey(minKey))
                {
                    inputResult.Add(minKey, new List<KeyValuePair<int, double>>());
                }
                inputResult[minKey].Add(new KeyValuePair<int, double>(index, phraseList[index].FieldProbabilityDic[minKey]));
            }
            var outputResult = new Dictionary<string, int>();
            foreach (string key in inputResult.Keys)
            {
                if (inputResult[key].Count == 1)
                    outputResult.Add(key, inputResult[key][0].Key);
                else
                {
                    // Ties on the highest probability resolve to the first index added, which is
                    // the lowest phrase index.
                    var max = inputResult[key].Max(p => p.Value) ;
                    outputResult.Add(key, inputResult[key].Where(p => p.Value == max).First().Key);
                }
            }
            return outputResult;
        }
        /// <summary>
        /// Collects (start, end) phrase index pairs for date ranges inside the span, jumping past
        /// each range so ranges do not overlap. With allOrFirst false it returns after the first
        /// range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal List<KeyValuePair<int, int>> GetDateRanges(IList<Phrase> phraseList, bool allOrFirst = true)
        {
            List<KeyValuePair<int, int>> dateRangeList = new List<KeyValuePair<int, int>>();
            for (int i = this.minIndex; i <= this.maxIndex; i++)
            {
                if (phraseList[i].TimeRangeMappedEnd > 0)
                {
                    // A range that ends outside the span, or does not end after its start, stops
                    // the whole scan, and the pairs found so far are returned.
                    if (phraseList[i].TimeRangeMappedEnd > this.maxIndex || phraseList[i].TimeRangeMappedEnd <= i)
                        break;
                    dateRangeList.Add(new KeyValuePair<int, int>(i, phraseList[i].TimeRangeMappedEnd));
                    if (!allOrFirst)//Only the first date range
                        return dateRangeList;
                    // The loop's increment then resumes just after the range end. Example: phrase
                    // 5 mapped to 7 adds (5, 7), and scanning continues at 8.
                    i = phraseList[i].TimeRangeMappedEnd;
                }
            }
            return dateRangeList;
        }
    }
}
