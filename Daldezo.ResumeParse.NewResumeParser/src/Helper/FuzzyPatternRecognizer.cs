/*
 * Finds runs of phrases whose leading field tags follow a given tag sequence, skipping phrases
 * tagged as ignorable and allowing up to fuzzyCount phrases that match neither.
 * GetFuzzyPatternRanges returns each run as an (start, end) index pair, with the end inclusive. It
 * tries each start position that MatchFirst accepts and grows a window until IsMatch approves it.
 * Both helpers read only the first DefaultFieldCount entries of each phrase's FieldProbabilityDic.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;

namespace Daldezo.ResumeParse.NewResumeParser.Helper
{

    internal class FuzzyPatternRecognizer
    {
        /// <summary>
        /// Number of leading FieldProbabilityDic entries read per phrase by both MatchFirst and
        /// IsMatch.
        /// </summary>
        private static int DefaultFieldCount = 3;

        public static List<KeyValuePair<int, int>> GetFuzzyPatternRanges(IList<Phrase> phrases, List<string> adjacentTags, HashSet<string> ignoreTags, int fuzzyCount)
        {
            var result = new List<KeyValuePair<int, int>>();

            int blockTagCount = adjacentTags.Count + ignoreTags.Count;
            var phraseCount = phrases.Count();
            // A window can extend up to blockTagCount + fuzzyCount phrases from i, e.g. 2
            // adjacent + 1 ignore tag with fuzzyCount 1 tries lengths 2, 3 and 4.
            for (int i = 0; i < phraseCount - adjacentTags.Count + 1; i++)
            {
                if (MatchFirst(phrases[i], adjacentTags))
                {
                    for (int j = i + adjacentTags.Count; j <= i + blockTagCount + fuzzyCount; j++)
                    {
                        // j is the exclusive window end, so j == phraseCount is the last full
                        // window; past it Take would silently return a shorter list.
                        if (j > phraseCount)
                        {
                            break;
                        }
                        var phraseList = phrases.Skip(i).Take(j - i).ToList();
                        if (IsMatch(phraseList, adjacentTags, ignoreTags, fuzzyCount))
                        {
                            // Stores the inclusive end index j - 1, so phrases i through j - 1
                            // form the run.
                            result.Add(new KeyValuePair<int, int>(i, j - 1));
                            // The loop's i++ makes the next search start at j, so ranges never
                            // overlap and the shortest matching window at each start is the one
                            // kept.
                            i = j - 1;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        private static bool MatchFirst(Phrase phrase, List<string> adjacentTags)
        {
            // adjacentTags must be non-empty, since its first element is indexed here.
            return phrase.FieldProbabilityDic.Take(DefaultFieldCount).Select(pair => pair.Key).Contains(adjacentTags[0]);
        }
        private static bool IsMatch(IList<Phrase> phraseList, List<string> adjacentTags, HashSet<string> ignoreTags, int fuzzyCount)
        {
            var finalAdjacentTags = new List<string>();
            var notMatchNoAdjacentTags = new HashSet<string>();
            var failedCount = 0;
            for (int i = 0; i < phraseList.Count; i++)
            {
                bool findIgnoreTag = false;
                var list = phraseList[i].FieldProbabilityDic.Take(DefaultFieldCount);
                // A phrase with neither an ignore tag nor an adjacent tag among its leading
                // entries keeps its first entry as its tag; an empty dictionary makes First throw.
                var currentTag = list.First().Key;
                // The earliest qualifying entry decides, so an ignore tag ranked above an adjacent
                // tag makes the phrase ignorable.
                foreach (var pair in list)
                {
                    if (ignoreTags.Contains(pair.Key))
                    {
                        findIgnoreTag = true;
                        break;
                    }
                    else if (adjacentTags.Contains(pair.Key))
                    {
                        currentTag = pair.Key;
                        break;
                    }
                }
                // The window must open on the first expected tag, even if that phrase also carries
                // an ignore tag.
                if (i == 0 && !string.Equals(adjacentTags[0], currentTag))
                {
                    return false;
                }
                if (!findIgnoreTag)
                {
                    if (!string.Equals(adjacentTags.Skip(finalAdjacentTags.Count).First(), currentTag))
                    {
                        // A mismatch uses one allowance and skips the phrase without moving the
                        // expected tag: with tags [A, B] and fuzzyCount 1, phrases resolving to A,
                        // X, B still match.
                        if (failedCount < fuzzyCount)
                        {
                            failedCount++;
                            continue;
                        }
                        return false;
                    }
                    else
                    {
                        finalAdjacentTags.Add(currentTag);
                    }
                }
            }
            // Ignored and tolerated phrases add nothing here, so success needs every adjacent tag
            // matched once, in order.
            return finalAdjacentTags.SequenceEqual(adjacentTags);
        }
    }
}
