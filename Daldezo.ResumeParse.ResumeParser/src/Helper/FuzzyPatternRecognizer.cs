/*
 * Finds runs of consecutive phrases whose field tags follow an expected tag order, allowing up to
 * fuzzyCount stray phrases and skipping phrases whose leading fields include an ignored tag.
 * GetFuzzyPatternRanges picks start phrases whose first three field entries include the first
 * expected tag, then tries growing windows from each start and asks IsMatch to check each one. The
 * first window that matches is stored as an inclusive start/end index pair, and scanning resumes
 * right after it. Only the first DefaultFieldCount entries of each phrase's FieldProbabilityDic
 * are read, in that dictionary's enumeration order.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    internal class FuzzyPatternRecognizer
    {
        //前3个内容分类
        private static int DefaultFieldCount = 3;

        public static List<KeyValuePair<int, int>> GetFuzzyPatternRanges(IList<Phrase> phrases, List<string> adjacentTags, HashSet<string> ignoreTags, int fuzzyCount)
        {
            var rangeList = new List<KeyValuePair<int, int>>();
            var allTagCount = adjacentTags.Count + ignoreTags.Count;
            // The last start considered leaves room for at least adjacentTags.Count phrases.
            for (var i = 0; i < phrases.Count()- adjacentTags.Count + 1; i++)
            { 
                if (MatchFirst(phrases[i], adjacentTags))
                {
                    // j is the exclusive window end, so window lengths run from adjacentTags.Count
                    // up to the total tag count plus fuzzyCount; with 2 expected tags, 1 ignored
                    // tag and fuzzyCount 1, lengths 2, 3 and 4 are tried, shortest first.
                    for (var j = i + adjacentTags.Count; j <= i + allTagCount + fuzzyCount; j++)
                    {
                        // Stops once the window would run past the last phrase.
                        if (j > phrases.Count())
                        {
                            break;
                        }

                        var result = IsMatch(phrases.Skip(i).Take(j - i).ToList(), adjacentTags, ignoreTags, fuzzyCount);
                        if (result)
                        {
                            // The end is stored inclusive (j-1), and setting i to j-1 lets the
                            // loop's i++ resume at j, so stored ranges never overlap.
                            rangeList.Add(new KeyValuePair<int, int>(i, j-1));
                            i = j - 1;
                            break;
                        }
                    }
                }
            }
            return rangeList;
        }

        private static bool MatchFirst(Phrase phrase, List<string> adjacentTags)
        {
            return phrase.FieldProbabilityDic.Take(DefaultFieldCount).Select(pair => pair.Key).Contains(adjacentTags[0]);
        }

        private static bool IsMatch(IList<Phrase> phraseList, List<string> adjacentTags, HashSet<string> ignoreTags, int fuzzyCount)
        {
            var normalTags = new List<string>();
                
            var fuzzyMatch = 0;
            for (var i = 0; i < phraseList.Count; i++)
            {
                var ignore = false;
                var top = phraseList[i].FieldProbabilityDic.Take(DefaultFieldCount);
                // The tag defaults to the first entry and is replaced by the first of the top
                // entries found in adjacentTags, unless an ignored tag comes up earlier in the
                // scan.
                var tag = top.First().Key;
                foreach (var pair in top)
                {
                    if (ignoreTags.Contains(pair.Key))
                    {
                        ignore = true;
                        break;
                    }
                    if (!adjacentTags.Contains(pair.Key)) continue;
                    tag = pair.Key;
                    break;
                }
                // The window must open on the first expected tag, and this check runs even when
                // that phrase is marked ignored.
                if (i == 0 && !string.Equals(adjacentTags[0], tag))
                {
                    return false;
                }
                if (!ignore)
                {
                    // Compares against the next expected tag not yet matched; each mismatch uses
                    // one of the fuzzyCount allowances, and the window fails once they run out.
                    if (!string.Equals(adjacentTags.Skip(normalTags.Count).First(), tag))
                    {
                        if (fuzzyMatch >= fuzzyCount)
                        {
                            return false;
                        }
                        fuzzyMatch++;
                    }
                    else
                    {
                        normalTags.Add(tag);
                    }
                }
            }
            // Succeeds only if every expected tag was met, in order.
            return normalTags.SequenceEqual(adjacentTags);
        }
    }
}
