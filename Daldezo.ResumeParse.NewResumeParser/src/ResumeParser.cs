/*
 * Links related phrases of a parsed resume text, then turns the text into a resume object.
 * ParseResume first runs DK_TagKeyValuePair, which writes key/value index links into
 * KeyValuePairMappedKey and KeyValuePairMappedValue. It then runs TagTimeRangePair, which writes
 * start/end index links into TimeRangeMappedStart and TimeRangeMappedEnd. Both work on the phrases
 * returned by ToPhraseList. After these two passes, ResumeTreeMatch parses the text into a
 * dictionary, and BackTrackingResumeBuilder builds the result from the text, the matcher and that
 * dictionary. The static MatchedKeyDIC cache is shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Garlavik.Logging;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.NewResumeParser.ResumeBuilder;
using Daldezo.ResumeParse.PhraseMarker;

namespace Daldezo.ResumeParse.NewResumeParser
{
    public class ResumeParser
    {
        /// <summary>
        /// Backing store for MatchedKeyDIC; it stays null until the first read of that property.
        /// </summary>
        private static Dictionary<string,bool> matchedKeyDIC;

        /// <summary>
        /// Built once on first use: for each known field it records whether that field can be a
        /// key, so the loop in DK_TagKeyValuePair needs no repeated lookups. The table is filled
        /// locally and published only when complete, so concurrent first use never sees it partly built.
        /// </summary>
        private static Dictionary<string, bool> MatchedKeyDIC
        {
            get
            {
                if (matchedKeyDIC == null)
                {
                    Dictionary<string, bool> dic = new Dictionary<string, bool>();
                    foreach (string field in PhraseLabel.GetAllFields())
                    {
                        if (KeyValuePairHelper.KeyMatchedFieldDic.ContainsKey(field))
                        {
                            dic.Add(field, true);
                        }
                        else
                        {
                            dic.Add(field, false);
                        }
                    }
                    matchedKeyDIC = dic;
                }

                return matchedKeyDIC;
            }
        }

        /// <summary>
        /// Only the tree match and the build are inside the try, so an exception from either
        /// tagging pass reaches the caller. On a failure inside the try, the exception is logged
        /// and rethrown only when the ThrowExceptionWhenError app setting is exactly "true";
        /// otherwise the method returns null, which callers must handle.
        /// </summary>
        public static AnalyseRawResume ParseResume(Text text)
        {
            DK_TagKeyValuePair(text);
            TagTimeRangePair(text);
            try
            {
                var resumeTreeMatchInstance = new ResumeTreeMatch(text);
                Dictionary<string, string> rawResumeDictionary = resumeTreeMatchInstance.Parse();
                return BackTrackingResumeBuilder.GetResume(text, resumeTreeMatchInstance, rawResumeDictionary);
            }
            catch (Exception exception)
            {
                LoggerHelper.WriteException(exception);
                if (ConfigurationManager.AppSettings["ThrowExceptionWhenError"] == "true")
                {
                    throw exception;
                }
                return null;
            }
        }

        private static void DK_TagKeyValuePair(object text)
        {
            // The parameter is typed object but must be a Text, because the cast throws on any
            // other type.
            Text resumeText = (Text)text;
            IList<Phrase> content = resumeText.ToPhraseList();
            int keyCount = 0;
            int valueCount = 0;
            int runLength = 0;
            // Both key and value phrases need a field probability strictly above this, so a phrase
            // at exactly 0.5 never counts.
            double minProbability = 0.5;

            for (int index = 0; index < content.Count; index++)
            {
                // The indexer throws if a phrase's field name is not among
                // PhraseLabel.GetAllFields(). A confident key-capable phrase either links
                // backwards or extends the current run of keys.
                if (MatchedKeyDIC[content[index].FieldName] && content[index].FieldProbability > minProbability)
                {
                    // Special case: this field takes the previous phrase as its value, but only if
                    // that phrase has no key yet (KeyValuePairMappedKey below 0). A successful
                    // link ends the run.
                    if (content[index].FieldName.Equals(GetResourceString(516))
                        && index > 0
                        && KeyValuePairHelper.IsKeyValuePair(content[index].FieldName, content[index - 1].FieldName)
                        && content[index - 1].KeyValuePairMappedKey < 0)
                    {
                        content[index - 1].KeyValuePairMappedKey = index;
                        content[index].KeyValuePairMappedValue = index - 1;
                        runLength = 0;
                    }
                    else
                    {
                        runLength++;
                    }
                    // keyCount mirrors the run length, so the first non-key phrase after the run
                    // knows how many keys came directly before it.
                    keyCount = runLength;
                    continue;
                }

                runLength = 0;
                if (keyCount < 1)
                {
                    continue;
                }

                // Keys occupy firstKeyIndex through index-1. For example, keys at 3, 4 and 5
                // followed by a non-key at 6 give keyCount 3 and firstKeyIndex 3.
                int firstKeyIndex = index - keyCount;
                valueCount = 1;
                // Counts the current phrase plus the following confident phrases whose field name
                // contains resource string 542, capped at keyCount. With keyCount 3 and phrases 7
                // and 8 both qualifying, valueCount stops at 3.
                for (int next = index + 1;
                     valueCount < keyCount
                     && next < content.Count
                     && content[next].FieldName.Contains(GetResourceString(542))
                     && content[next].FieldProbability > minProbability;
                     next++)
                {
                    valueCount++;
                }

                if (keyCount == 1)
                {
                    // With one key, firstKeyIndex+1 is the current phrase. The pair holds if the
                    // helper accepts the two fields, or if the next phrase looks like a value.
                    bool isPair = KeyValuePairHelper.IsKeyValuePair(content[firstKeyIndex].FieldName, content[firstKeyIndex + 1].FieldName)
                        || (index + 1 < content.Count
                            && content[index + 1].FieldName.Contains(GetResourceString(542))
                            && content[index + 1].FieldProbability > minProbability);
                    if (!isPair)
                    {
                        // Absolute offset in resumeText.Content just past the key: the line start
                        // plus the phrase start in that line plus the content length. For example,
                        // 100 + 4 + 6 = 110. If IndexOf returns -1 or the value starts right
                        // there, the difference is not positive and no separator is checked.
                        int rangeEnd = resumeText.Lines[content[firstKeyIndex].LineIndex].StartIndex + content[firstKeyIndex].StartIndex + content[firstKeyIndex].Content.Length;
                        int nextStart = resumeText.Content.IndexOf(content[firstKeyIndex + 1].Content, rangeEnd);
                        if (nextStart - rangeEnd > 0)
                        {
                            string separator = resumeText.Content.Substring(rangeEnd, nextStart - rangeEnd);
                            // Otherwise the pair holds only if the raw text between key and value
                            // contains either separator string.
                            isPair = separator.Contains(GetResourceString(552)) || separator.Contains(GetResourceString(558));
                        }
                    }
                    if (isPair)
                    {
                        content[firstKeyIndex].KeyValuePairMappedValue = firstKeyIndex + 1;
                        content[firstKeyIndex + 1].KeyValuePairMappedKey = firstKeyIndex;
                    }
                }
                else
                {
                    // With several keys, a value-like next phrase causes only the last key,
                    // index-1, to be linked to the current phrase.
                    bool matched = false;
                    if (index + 1 < content.Count
                        && content[index + 1].FieldName.Contains(GetResourceString(542))
                        && content[index + 1].FieldProbability > minProbability)
                    {
                        content[index - 1].KeyValuePairMappedValue = index;
                        content[index].KeyValuePairMappedKey = index - 1;
                        matched = true;
                    }
                    else
                    {
                        // Same offset computation as in the single-key case, measured from the
                        // last key. Here the separator test and the helper must both agree.
                        int rangeEnd = resumeText.Lines[content[index - 1].LineIndex].StartIndex + content[index - 1].StartIndex + content[index - 1].Content.Length;
                        int nextStart = resumeText.Content.IndexOf(content[index].Content, rangeEnd);
                        if (nextStart - rangeEnd > 0)
                        {
                            string separator = resumeText.Content.Substring(rangeEnd, nextStart - rangeEnd);
                            if ((separator.Contains(GetResourceString(552)) || separator.Contains(GetResourceString(558)))
                                && KeyValuePairHelper.IsKeyValuePair(content[index - 1].FieldName, content[index].FieldName))
                            {
                                content[index - 1].KeyValuePairMappedValue = index;
                                content[index].KeyValuePairMappedKey = index - 1;
                                matched = true;
                            }
                        }
                    }

                    if (!matched)
                    {
                        // Greedy fallback: each value takes the first key from keyStart onward
                        // that the helper accepts. Later values only look at keys after the last
                        // one matched, so links never cross.
                        List<KeyValuePair<int, int>> pairs = new List<KeyValuePair<int, int>>();
                        int keyStart = firstKeyIndex;
                        for (int valueIndex = index; valueIndex < index + valueCount; valueIndex++)
                        {
                            for (int keyIndex = keyStart; keyIndex < firstKeyIndex + keyCount; keyIndex++)
                            {
                                if (KeyValuePairHelper.IsKeyValuePair(content[keyIndex].FieldName, content[valueIndex].FieldName))
                                {
                                    content[keyIndex].KeyValuePairMappedValue = valueIndex;
                                    content[valueIndex].KeyValuePairMappedKey = keyIndex;
                                    keyStart = keyIndex + 1;
                                    pairs.Add(new KeyValuePair<int, int>(keyIndex, valueIndex));
                                    break;
                                }
                            }
                        }

                        if (pairs.Count > 0 && pairs[0].Key == firstKeyIndex + 1 && pairs[0].Value == index + 1)
                        {
                            content[firstKeyIndex].KeyValuePairMappedValue = index;
                            content[index].KeyValuePairMappedKey = firstKeyIndex;
                        }

                        // When two consecutive pairs are exactly two apart in both key and value,
                        // the key and value between them are linked as well. For example, pairs
                        // (3,6) and (5,8) also link 4 with 7.
                        if (pairs.Count > 1 && keyCount > 2 && valueCount > 1)
                        {
                            for (int n = 0; n < pairs.Count - 1; n++)
                            {
                                if (pairs[n + 1].Key - pairs[n].Key == 2 && pairs[n + 1].Value - pairs[n].Value == 2)
                                {
                                    content[pairs[n].Key + 1].KeyValuePairMappedValue = pairs[n].Value + 1;
                                    content[pairs[n].Value + 1].KeyValuePairMappedKey = pairs[n].Key + 1;
                                }
                            }
                        }
                    }
                }

                // Reset after handling a run, so the next run starts counting from zero.
                keyCount = 0;
                valueCount = 0;
            }
        }

        /// <summary>
        /// Walks backwards over stretches of phrases that have neither link and pairs each phrase
        /// with the one before it when the helper accepts them as key then value. The loop stops
        /// before index 0, so index 0 is never the end of a stretch.
        /// </summary>
        private static void DK_reverseMatchKeyValuePair(object text)
        {
            IList<Phrase> content = ((Text)text).ToPhraseList();
            int firstKeyIndex = content.Count - 1;

            while (firstKeyIndex > 0)
            {
                if (content[firstKeyIndex].KeyValuePairMappedKey > -1 || content[firstKeyIndex].KeyValuePairMappedValue > -1)
                {
                    firstKeyIndex--;
                    continue;
                }

                int i = firstKeyIndex;
                // Moves i back to the first phrase of the unlinked stretch that ends at
                // firstKeyIndex.
                while (i > 0 && content[i - 1].KeyValuePairMappedKey < 0 && content[i - 1].KeyValuePairMappedValue < 0)
                {
                    i--;
                }

                while (firstKeyIndex > i)
                {
                    // is key-value pair
                    if (KeyValuePairHelper.IsKeyValuePair(content[firstKeyIndex].FieldName, content[firstKeyIndex - 1].FieldName))
                    {
                        content[firstKeyIndex].KeyValuePairMappedValue = firstKeyIndex - 1;
                        content[firstKeyIndex - 1].KeyValuePairMappedKey = firstKeyIndex;
                        // The extra decrement skips the value just linked, so a phrase joins at
                        // most one pair.
                        firstKeyIndex--;
                    }
                    firstKeyIndex--;
                }

                // Scanning resumes two positions before the stretch start, since i-1 is either
                // linked or lies before index 0.
                firstKeyIndex = i - 1;
                firstKeyIndex--;
            }
        }

        /// <summary>
        /// Collects, in order, the indexes of phrases that look like time points, then pairs
        /// entries 0-1, 2-3 and so on as start and end. An odd final entry is left unpaired. For
        /// example, [2,4,9,10] links 2 to 4 and 9 to 10.
        /// </summary>
        private static void TagTimeRangePair(object text)
        {
            List<Phrase> timeContent = ((Text)text).ToPhraseList();
            List<int> timeIndex = new List<int>();
            int maxGapLength = 3;
            List<string> timeTags = new List<string> { GetResourceString(564), GetResourceString(590), GetResourceString(614) };
            for (int i = 0; i < timeContent.Count; i++)
            {
                // A phrase carrying any of the three time tags is always recorded.
                if (timeContent[i].Tags != null && timeContent[i].Tags.Count > 0 && timeContent[i].Tags.Intersect(timeTags).Count() > 0)
                {
                    // An odd count means a start is waiting for its end. If that start is too far
                    // back, it is dropped and this phrase takes its place as a new start.
                    if (timeIndex.Count % 2 == 1 && IsUnpairedStartStale(timeContent, timeIndex, i, maxGapLength))
                    {
                        timeIndex.RemoveAt(timeIndex.Count - 1);
                    }
                    timeIndex.Add(i);
                    continue;
                }

                string fieldName = timeContent[i].FieldName;
                string content = timeContent[i].TrimContent;
                if (fieldName == GetResourceString(634))
                {
                    if (timeIndex.Count % 2 == 1 && IsUnpairedStartStale(timeContent, timeIndex, i, maxGapLength))
                    {
                        timeIndex.RemoveAt(timeIndex.Count - 1);
                    }
                    // When this phrase would open a new range (even count), it is skipped if its
                    // content contains either marker string. As a closing end it is always
                    // recorded.
                    if (timeIndex.Count % 2 != 0 || (!content.Contains(GetResourceString(676)) && !content.Contains(GetResourceString(684))))
                    {
                        timeIndex.Add(i);
                    }
                }
                else if (fieldName == GetResourceString(646))
                {
                    if (timeIndex.Count % 2 == 1 && IsUnpairedStartStale(timeContent, timeIndex, i, maxGapLength))
                    {
                        timeIndex.RemoveAt(timeIndex.Count - 1);
                    }
                    timeIndex.Add(i);
                }
                else if (fieldName == GetResourceString(660)
                    && (content.StartsWith(GetResourceString(692)) || content.StartsWith(GetResourceString(700)))
                    && !RegexHelper.ISCurrency(content))
                {
                    if (timeIndex.Count % 2 == 1 && IsUnpairedStartStale(timeContent, timeIndex, i, maxGapLength))
                    {
                        timeIndex.RemoveAt(timeIndex.Count - 1);
                    }
                    timeIndex.Add(i);
                }
            }
            // Integer division discards a trailing unmatched start.
            for (int i = 0; i < timeIndex.Count / 2; i++)
            {
                timeContent[timeIndex[i * 2]].TimeRangeMappedEnd = timeIndex[i * 2 + 1];
                timeContent[timeIndex[i * 2 + 1]].TimeRangeMappedStart = timeIndex[i * 2];
            }
        }

        /// <summary>
        /// timeIndex is non-empty here, because callers only invoke this when the count is odd. The
        /// start is stale if more than one phrase separates it from i, or if exactly one does and
        /// that phrase's trimmed content is longer than maxGapLength. For example, with start 5,
        /// candidate 8 is stale, while candidate 7 is stale only if phrase 6 trims to more than 3
        /// characters.
        /// </summary>
        private static bool IsUnpairedStartStale(List<Phrase> timeContent, List<int> timeIndex, int i, int maxGapLength)
        {
            int lastIndex = timeIndex.Last();
            return lastIndex + 2 < i
                || (lastIndex + 2 == i && timeContent[i - 1].TrimContent.Length > maxGapLength);
        }

        /// <summary>
        /// Runs TextPhraseMarker over the text, then calls ToPhraseList without keeping its result.
        /// </summary>
        private static void MarkSpecialPhrases(object text)
        {
            TextPhraseMarker.MarkTextPhrases((Text)text);
            ((Text)text).ToPhraseList();
        }

        /// <summary>
        /// Every field name, tag and marker string compared in this class comes from this indexed
        /// lookup, cast to string.
        /// </summary>
        internal static string GetResourceString(int index)
        {
            return (string)ResourceStrings.StringLookup.Lookup(index);
        }
    }
}
