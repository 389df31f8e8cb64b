/*
 * Finds a tag sequence that repeats across parsed resume phrases, or across a list of feature
 * strings. The phrase overloads of GetPattern and GetFuzzyPattern slide a window over the phrases
 * and build one tag sequence per window from each phrase's FieldProbabilityDic entries. They tally
 * windows whose sequences have equal content and return the most frequent sequence, but only when
 * it occurs at least twice and no other sequence ties it. The range variants also return, through
 * patternRangeList, the start and end of each winning occurrence, offset by baseIndex.
 * GetPatternWithinLength tries several lengths through the private feature-list GetPattern, which
 * uses GetPatternCount to count non-overlapping occurrences that may contain limited gaps.
 * MatchPattern only reports whether any full sequence was found.
 */
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.ResumeParser.DataStructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    /// <summary>
    /// All members are static and keep no state between calls. Each call builds its own
    /// dictionaries keyed by List&lt;string&gt; references, so lists with equal content are found
    /// by SequenceEqual scans rather than by key lookup.
    /// </summary>
    class PatternReconizer
    {
        /// <summary>
        /// 通用Pattern算法
        /// </summary>
        /// <param name="phrases"></param>
        /// <param name="adjacentTags"></param>
        /// <returns></returns>
        public static string[] GetPattern(IEnumerable<Phrase> phrases, HashSet<string> adjacentTags)
        {
            // Each window of adjacentTags.Count consecutive phrases yields one sequence when every
            // phrase's first FieldProbabilityDic key is an adjacent tag and no recorded tag
            // repeats. The sequences are then tallied, and only a unique winner seen at least
            // twice is returned; otherwise the result is null.
            List<List<string>> adjacentPatternList = new List<List<string>>();
            //if GT one phrase contains more than one adjacent tags then pattern fails
            int adjacentTagsCount = adjacentTags.Count;
            // Window starts run from 0 to Count - adjacentTagsCount, so the last window ends on
            // the final phrase. Example: 5 phrases and 3 tags give starts 0, 1 and 2. With fewer
            // phrases than tags the loop does not run and the method returns null.
            for (int i = 0; i < phrases.Count() - adjacentTagsCount + 1; i++)
            {
                bool isBreak = false;
                // Holds the tags already used in this window, to reject repeats.
                HashSet<string> levelSet = new HashSet<string>();
                List<string> pattern = new List<string>();
                for (int j = 0; j < adjacentTagsCount; j++)
                {
                    Phrase phrase = phrases.ElementAt(i + j);
                    // The first dictionary key decides whether the phrase can take part; First()
                    // throws if a phrase's FieldProbabilityDic is empty.
                    if (!adjacentTags.Contains(phrase.FieldProbabilityDic.First().Key))
                    {
                        isBreak = true;
                        break;
                    }
                    // The recorded tag comes from phrase.Tags, not from the key tested above: it
                    // is the first of the phrase's tags that is an adjacent tag, or null when
                    // there is none.
                    string containsTag = phrase.Tags.FirstOrDefault(t => adjacentTags.Contains(t));
                    // A tag already used earlier in this window rejects the window, so every
                    // accepted sequence holds each tag at most once and is an ordering of the set.
                    if (levelSet.Contains(containsTag))
                    {
                        isBreak = true;
                        break;
                    }
                    levelSet.Add(containsTag);
                    pattern.Add(containsTag);
                }
                // Only windows that ran through all adjacentTagsCount phrases without breaking are
                // tallied.
                if (!isBreak)
                {
                    adjacentPatternList.Add(pattern);
                }
            }
            // Keys are list references, so a window with equal content is matched by SequenceEqual
            // and raises the count of the first stored list instead of adding a new key. Example:
            // windows [A,B], [B,A], [A,B] give counts 2 and 1.
            Dictionary<List<string>, int> patternCountDic = new Dictionary<List<string>, int>();
            foreach (var group in adjacentPatternList)
            {
                if (patternCountDic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var o = patternCountDic.First(kvp => kvp.Key.SequenceEqual(group));
                    var o1 = o.Key;
                    patternCountDic[o1]++;
                }
                else
                {
                    patternCountDic[group] = 1;
                }
            }

            // An empty tally makes FirstOrDefault return the default pair (null key, zero count),
            // which the Equals test below catches.
            var tempI = patternCountDic.OrderByDescending(i => i.Value).FirstOrDefault();
            // A sequence seen only once is not treated as a pattern.
            if (tempI.Equals(new KeyValuePair<List<string>, int>()) || tempI.Value < 2)
            {
                return null;
            }
            // If the runner-up has the same count, the winner is ambiguous and null is returned.
            // Example: counts 3 and 3 fail; counts 3 and 2 return the first.
            var secondI = patternCountDic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondI.Equals(new KeyValuePair<List<string>, int>()) && secondI.Value == tempI.Value)
            {
                return null;
            }
            return tempI.Key.ToArray();
        }

        /// <summary>
        /// 通用Pattern算法
        /// </summary>
        /// <param name="phrases"></param>
        /// <param name="adjacentTags"></param>
        /// <returns></returns>
        public static string[] GetPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags, int baseIndex, out List<KeyValuePair<int, int>> patternRangeList)
        {
            // Here adjacentTags is a list, so it may contain a tag more than once, and the
            // sequence may then repeat that tag as many times. Each window also records its
            // absolute range so that the winner's occurrences can be returned.
            List<List<string>> adjacentPatternList = new List<List<string>>();
            // Pairs each kept sequence with its range, from baseIndex plus window start to
            // baseIndex plus window start plus the offset of its last accepted phrase. The same
            // list instance goes into adjacentPatternList, so ranges can later be filtered by
            // content.
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> patternRelationList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();
            //if GT one phrase contains more than one adjacent tags then pattern fails
            int adjacentTagsCount = adjacentTags.Count;
            for (int i = 0; i < phrases.Count() - adjacentTagsCount + 1; i++)
            {
                bool isBreak = false;
                List<string> pattern = new List<string>();
                // After the inner loop, j is the offset within the window of the last phrase added
                // to the sequence.
                int j = i;
                for (int k = 0; k < adjacentTagsCount; k++)
                {
                    Phrase phrase = phrases.ElementAt(i + k);
                    // A phrase whose first key is not in adjacentTags ends the window early. The
                    // shorter sequence may still be kept by the length test below.
                    if (!adjacentTags.Contains(phrase.FieldProbabilityDic.First().Key))
                    {
                        isBreak = true;
                        break;
                    }
                    // Unlike the HashSet overload, the recorded tag is the first dictionary key
                    // itself, not an entry of phrase.Tags.
                    string tag = phrase.FieldProbabilityDic.First().Key;
                    // Stop once this tag already appears in the sequence as often as it does in
                    // adjacentTags. Example: with adjacentTags [Date, Date, Org], a third Date
                    // ends the window.
                    if (pattern.Count(t => string.Equals(t, tag)) == adjacentTags.Count(t => string.Equals(t, tag)))
                    {
                        isBreak = true;
                        break;
                    }
                    pattern.Add(tag);
                    j = k;
                }
                // A window that stopped early still counts if it is at most one tag short, so
                // sequences of length Count - 1 are tallied alongside full ones. Example: with
                // three tags, start i=4, baseIndex 10 and all three phrases accepted, j is 2 and
                // the range is (14, 16).
                if (pattern.Count >= adjacentTags.Count - 1)
                {
                    adjacentPatternList.Add(pattern);
                    patternRelationList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(pattern,
                        new KeyValuePair<int, int>(baseIndex + i, baseIndex + i + j)));
                }
            }

            Dictionary<List<string>, int> patternCountDic = new Dictionary<List<string>, int>();
            foreach (var group in adjacentPatternList)
            {
                if (patternCountDic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var o = patternCountDic.First(kvp => kvp.Key.SequenceEqual(group));
                    var o1 = o.Key;
                    patternCountDic[o1]++;
                }
                else
                {
                    patternCountDic[group] = 1;
                }
            }

            var firstPattern = patternCountDic.OrderByDescending(i => i.Value).FirstOrDefault();
            // The selection is the same as in the HashSet overload: the winner needs at least two
            // occurrences and no tie, otherwise both outputs are null.
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2)
            {
                patternRangeList = null;
                return null;
            }
            var secondI = patternCountDic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondI.Equals(new KeyValuePair<List<string>, int>()) && secondI.Value == firstPattern.Value)
            {
                patternRangeList = null;
                return null;
            }
            // Every recorded window whose sequence equals the winner contributes its range, in
            // order of window start; in this overload those ranges may overlap.
            patternRangeList = patternRelationList.Where(p => p.Key.SequenceEqual(firstPattern.Key)).Select(p => p.Value).ToList();
            return firstPattern.Key.ToArray();
        }

        /// <summary>
        /// 通用Pattern算法
        /// </summary>
        /// <param name="phrases"></param>
        /// <param name="adjacentTags"></param>
        /// <returns></returns>
        public static string[] GetPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags, HashSet<string> ignoreTags,
            int baseIndex, out List<KeyValuePair<int, int>> patternRangeList)
        {
            // Windows here span adjacentTags.Count + ignoreTags.Count phrases, so phrases with
            // ignore tags can sit between adjacent-tag phrases without breaking the sequence. Only
            // adjacent tags are written into the sequence, and only windows that collect all of
            // them are kept.
            List<List<string>> adjacentPatternList = new List<List<string>>();
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> patternRelationList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();
            // Maps each accepted sequence, under its first stored list, to the end i + j of its
            // last accepted occurrence, relative to the phrases and without baseIndex. This keeps
            // occurrences of the same sequence from overlapping.
            Dictionary<List<string>, int> patternMaxIndexDic = new Dictionary<List<string>, int>();
            //if GT one phrase contains more than one adjacent tags then pattern fails
            int adjacentTagsCount = adjacentTags.Count + ignoreTags.Count;
            for (int i = 0; i < phrases.Count() - adjacentTagsCount + 1; i++)
            {
                bool isBreak = false;
                List<string> pattern = new List<string>();
                int j = i;
                for (int k = 0; k < adjacentTagsCount; k++)
                {
                    Phrase phrase = phrases.ElementAt(i + k);
                    // Up to the first three FieldProbabilityDic entries are considered, so a
                    // phrase whose first key is unusable can still match through its second or
                    // third entry.
                    var fieldProbalilityDic = phrase.FieldProbabilityDic.Take(3);
                    var defaultTag = fieldProbalilityDic.First().Key;
                    // For phrases after the first accepted one, the chosen tag is the earliest of
                    // those entries that is an ignore or adjacent tag. If none is, the chosen tag
                    // stays the first key, and the check below ends the window.
                    if (pattern.Count > 0)
                    {
                        foreach (var item in fieldProbalilityDic)
                        {
                            if (ignoreTags.Contains(item.Key))
                            {
                                defaultTag = item.Key;
                                break;
                            }
                            if (adjacentTags.Contains(item.Key))
                            {
                                defaultTag = item.Key;
                                break;
                            }
                        }
                    }
                    else //the first feature must be the adjcent tag
                    {
                        // While the sequence is empty, a phrase with no adjacent tag among its
                        // first three entries ends the inner loop; the empty sequence then fails
                        // the length test and the window is dropped. If an adjacent tag is found,
                        // the tag tested below is still the phrase's first key.
                        if (fieldProbalilityDic.Where(item => adjacentTags.Contains(item.Key)).Count() == 0)
                        {
                            break;
                        }
                    }

                    if (!adjacentTags.Contains(defaultTag)
                        && !ignoreTags.Contains(defaultTag))
                    {
                        isBreak = true;
                        break;
                    }
                    string tag = defaultTag;
                    // Ignore tags may repeat freely. An adjacent tag is refused once the sequence
                    // holds as many copies of it as adjacentTags does.
                    if (pattern.Count(t => string.Equals(t, tag)) == adjacentTags.Count(t => string.Equals(t, tag))
                        && !ignoreTags.Contains(defaultTag))
                    {
                        isBreak = true;
                        break;
                    }
                    // Ignore-tag phrases use up window positions but are not added to the
                    // sequence, and they do not move j.
                    if (adjacentTags.Contains(defaultTag))
                    {
                        pattern.Add(tag);
                        j = k;
                    }

                }
                // Example: a first occurrence at i=0 ending at i + j = 3 stores end 3. The same
                // sequence starting at i=2 is skipped, and one starting at i=4 is accepted and
                // moves the stored end to 4 + j.
                if (pattern.Count == adjacentTags.Count)
                {
                    var samePattern = patternMaxIndexDic.Where(p => p.Key.SequenceEqual(pattern));
                    if (samePattern.Count() > 0)
                    {
                        var _samePattern = samePattern.First();
                        var maxIndex = _samePattern.Value;
                        if (i > maxIndex)
                        {
                            adjacentPatternList.Add(pattern);
                            patternRelationList.Add(
                                new KeyValuePair<List<string>, KeyValuePair<int, int>>(pattern,
                                new KeyValuePair<int, int>(baseIndex + i, baseIndex + i + j)));
                            // The end is stored under the first list instance, because that list
                            // is the dictionary key.
                            patternMaxIndexDic[samePattern.First().Key] = i + j;
                        }
                    }
                    else
                    {
                        adjacentPatternList.Add(pattern);
                        patternRelationList.Add(
                        new KeyValuePair<List<string>, KeyValuePair<int, int>>(pattern,
                        new KeyValuePair<int, int>(baseIndex + i, baseIndex + i + j)));
                        patternMaxIndexDic[pattern] = i + j;
                    }
                }
            }

            Dictionary<List<string>, int> patternCountDic = new Dictionary<List<string>, int>();
            foreach (var group in adjacentPatternList)
            {
                if (patternCountDic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var o = patternCountDic.First(kvp => kvp.Key.SequenceEqual(group));
                    var o1 = o.Key;
                    patternCountDic[o1]++;
                }
                else
                {
                    patternCountDic[group] = 1;
                }
            }

            var firstPattern = patternCountDic.OrderByDescending(i => i.Value).FirstOrDefault();
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2)
            {
                patternRangeList = null;
                return null;
            }
            var secondI = patternCountDic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondI.Equals(new KeyValuePair<List<string>, int>()) && secondI.Value == firstPattern.Value)
            {
                patternRangeList = null;
                return null;
            }
            patternRangeList = patternRelationList.Where(p => p.Key.SequenceEqual(firstPattern.Key)).Select(p => p.Value).ToList();
            return firstPattern.Key.ToArray();
        }

        /// <summary>
        /// 模糊匹配
        /// </summary>
        /// <param name="phrases"></param>
        /// <param name="adjacentTags"></param>
        /// <param name="ignoreTags"></param>
        /// <param name="fuzzyCount"></param>
        /// <param name="baseIndex"></param>
        /// <param name="patternRangeList"></param>
        /// <returns></returns>
        public static string[] GetFuzzyPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags, HashSet<string> ignoreTags,
            int fuzzyCount, int baseIndex, out List<KeyValuePair<int, int>> patternRangeList)
        {
            // Uses the same windowing as the ignoreTags overload of GetPattern, with two
            // differences. The inner loop may read fuzzyCount phrases beyond the window and stops
            // at the end of the phrases. An ignore tag met while scanning a phrase's entries
            // leaves the first key as the chosen tag.
            List<List<string>> adjacentPatternList = new List<List<string>>();
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> patternRelationList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();
            Dictionary<List<string>, int> patternMaxIndexDic = new Dictionary<List<string>, int>();
            //if GT one phrase contains more than one adjacent tags then pattern fails
            int adjacentTagsCount = adjacentTags.Count + ignoreTags.Count;
            for (int i = 0; i < phrases.Count() - adjacentTagsCount + 1; i++)
            {
                bool isBreak = false;
                List<string> pattern = new List<string>();
                int j = i;
                int currentFuzzyCount = 0;
                // The outer bound still uses adjacentTagsCount, so with a positive fuzzyCount the
                // later windows can run past the last phrase; the check below stops them there.
                for (int k = 0; k < adjacentTagsCount + fuzzyCount; k++)
                {
                    if (i + k >= phrases.Count())
                    {
                        break;
                    }
                    Phrase phrase = phrases.ElementAt(i + k);
                    var fieldProbalilityDic = phrase.FieldProbabilityDic.Take(3);
                    var defaultTag = fieldProbalilityDic.First().Key;
                    // There is no separate test for the first phrase here: it uses its first key
                    // unchanged.
                    if (pattern.Count > 0)
                    {
                        foreach (var item in fieldProbalilityDic)
                        {
                            // Reaching an ignore tag stops the scan with defaultTag still set to
                            // the first key, so an adjacent tag listed after it is not chosen.
                            if (ignoreTags.Contains(item.Key))
                            {
                                break;
                            }
                            if (adjacentTags.Contains(item.Key))
                            {
                                defaultTag = item.Key;
                                break;
                            }
                        }
                    }

                    // A phrase whose chosen tag is in neither set ends the window. The sequence
                    // gathered up to that point is still tested for full length below.
                    if (!adjacentTags.Contains(defaultTag)
                        && !ignoreTags.Contains(defaultTag))
                    {
                        if (currentFuzzyCount < fuzzyCount)
                        {
                            currentFuzzyCount++;
                            break;
                        }
                        isBreak = true;
                        break;

                    }

                    string tag = defaultTag;
                    if (pattern.Count(t => string.Equals(t, tag)) == adjacentTags.Count(t => string.Equals(t, tag))
                        && !ignoreTags.Contains(tag))
                    {
                        isBreak = true;


                        break;
                    }
                    if (adjacentTags.Contains(tag))
                    {
                        pattern.Add(tag);
                        j = k;
                    }


                }
                // Acceptance, non-overlap tracking and tallying from here on work as in the
                // ignoreTags overload of GetPattern.
                if (pattern.Count == adjacentTags.Count)
                {
                    var samePattern = patternMaxIndexDic.Where(p => p.Key.SequenceEqual(pattern));
                    if (samePattern.Count() > 0)
                    {
                        var _samePattern = samePattern.First();
                        var maxIndex = _samePattern.Value;
                        if (i > maxIndex)
                        {
                            adjacentPatternList.Add(pattern);
                            patternRelationList.Add(
                                new KeyValuePair<List<string>, KeyValuePair<int, int>>(pattern,
                                new KeyValuePair<int, int>(baseIndex + i, baseIndex + i + j)));
                            patternMaxIndexDic[samePattern.First().Key] = i + j;
                        }
                    }
                    else
                    {
                        adjacentPatternList.Add(pattern);
                        patternRelationList.Add(
                        new KeyValuePair<List<string>, KeyValuePair<int, int>>(pattern,
                        new KeyValuePair<int, int>(baseIndex + i, baseIndex + i + j)));
                        patternMaxIndexDic[pattern] = i + j;
                    }
                }
            }

            Dictionary<List<string>, int> patternCountDic = new Dictionary<List<string>, int>();
            foreach (var group in adjacentPatternList)
            {
                if (patternCountDic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var o = patternCountDic.First(kvp => kvp.Key.SequenceEqual(group));
                    var o1 = o.Key;
                    patternCountDic[o1]++;
                }
                else
                {
                    patternCountDic[group] = 1;
                }
            }

            var firstPattern = patternCountDic.OrderByDescending(i => i.Value).FirstOrDefault();
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2)
            {
                patternRangeList = null;
                return null;
            }
            var secondI = patternCountDic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondI.Equals(new KeyValuePair<List<string>, int>()) && secondI.Value == firstPattern.Value)
            {
                patternRangeList = null;
                return null;
            }
            patternRangeList = patternRelationList.Where(p => p.Key.SequenceEqual(firstPattern.Key)).Select(p => p.Value).ToList();
            return firstPattern.Key.ToArray();
        }

        /// <summary>
        /// Tries every pattern length from 2 up to patternLength - 1 with the private feature-list
        /// GetPattern. It keeps the result whose length times occurrence count is largest. A
        /// patternLength of 2 or less tries nothing and returns null.
        /// </summary>
        public static List<string> GetPatternWithinLength(List<string> featureList, string intervalFeature,
            int patternLength, int interval, out List<KeyValuePair<int, int>> patternRangeList)
        {
            //key is the pattern, value is the pattern rang list
            Dictionary<List<string>, List<KeyValuePair<int, int>>> patternDic =
                new Dictionary<List<string>, List<KeyValuePair<int, int>>>();
            for (int i = 2; i < patternLength; i++)
            {
                List<KeyValuePair<int, int>> tempPatternRangeList;
                var pattern = GetPattern(featureList, intervalFeature, i, interval, out tempPatternRangeList);
                if (pattern != null && pattern.Count > 0)
                {
                    // Each key is a new list reference, so Add cannot collide even if two lengths
                    // return sequences with equal content.
                    patternDic.Add(pattern, tempPatternRangeList);
                }
            }
            if (patternDic.Count == 0)
            {
                patternRangeList = null;
                return null;
            }
            // Example: a 2-feature pattern found 5 times scores 10, and a 3-feature pattern found
            // 4 times scores 12, so the longer one wins.
            var result = patternDic.OrderByDescending(p => p.Key.Count * p.Value.Count).First();
            patternRangeList = result.Value;
            return result.Key;
        }

        /// <summary>
        /// 格式如组织名称，time, time, 
        /// </summary>
        /// <param name="featureList"></param>
        /// <param name="intervalFeature"></param>
        /// <param name="patternLength"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        private static List<string> GetPattern(List<string> featureList, string intervalFeature, int patternLength, int interval,
            out List<KeyValuePair<int, int>> patternRangeList)
        {
            // Builds candidates of patternLength non-interval features from each start position,
            // drops those with a gap run that is too long, and counts each remaining distinct
            // candidate with GetPatternCount. A candidate needs more than two occurrences, and the
            // highest count wins. The list must hold at least twice patternLength features.
            if (featureList == null || featureList.Count < patternLength * 2)
            {
                patternRangeList = null;
                return null;
            }
            Dictionary<List<string>, int> patternCountDic = new Dictionary<List<string>, int>();
            Dictionary<List<string>, List<KeyValuePair<int, int>>> patternRangeDic = new Dictionary<List<string>, List<KeyValuePair<int, int>>>();
            for (var i = 0; i <= featureList.Count - (patternLength * 2); i++) //interval pattern after the latest pattern is meanless
            {
                // A candidate may not begin on the interval feature.
                if (featureList[i] == intervalFeature) continue;
                var currentPattern = new List<string>();
                // Features are collected until patternLength of them are not the interval feature,
                // or until the list ends, which can leave a shorter candidate. Example: with
                // interval feature G and length 2, the run Org, G, Date gives Org, G, Date before
                // the gaps are removed.
                for (var j = i; j < featureList.Count; j++)
                {
                    currentPattern.Add(featureList[j]);
                    if (currentPattern.Count(t => t != intervalFeature) == patternLength) break;
                }
                //exclude the one which contains intervals less than or greater than the interval parameter
                var currentInterval = 0;
                var validPattern = true;
                // currentInterval counts only consecutive interval features and resets on any
                // other feature. A run longer than interval rejects the candidate.
                for (var j = 0; j < currentPattern.Count; j++)
                {
                    if (currentPattern[j] == intervalFeature)
                    {
                        currentInterval += 1;
                    }
                    else
                    {
                        currentInterval = 0;
                    }
                    if (currentInterval > interval)
                    {
                        validPattern = false;
                        break;
                    }
                }
                if (!validPattern) continue;
                //exclude the intervals from pattern 
                currentPattern = new List<string>(currentPattern.Where(t => t != intervalFeature));
                //valid pattern should not be repetitive
                if (patternCountDic.Any(t => t.Key.SequenceEqual(currentPattern))) continue;
                List<KeyValuePair<int, int>> currentPatternRangeList;
                // GetPatternCount rescans the whole list for this candidate. Only candidates that
                // pass the count are stored, so a candidate that failed is counted again each time
                // it is rebuilt.
                int currentPatternCount = GetPatternCount(featureList, intervalFeature, interval, currentPattern, out currentPatternRangeList);
                // More than two means at least three occurrences.
                if (currentPatternCount > 2)
                {
                    patternCountDic.Add(currentPattern, currentPatternCount);
                    patternRangeDic.Add(currentPattern, currentPatternRangeList);
                }
            }
            if (patternCountDic.Count > 0)
            {
                var maxCount = patternCountDic.Select(t => t.Value).Max();
                var maxCountPatternList = patternCountDic.Where(t => t.Value == maxCount);
                // Among candidates tied at the top count, the first one containing the literal
                // feature "Date" is preferred; otherwise the first enumerated candidate is
                // returned.
                if (maxCountPatternList.Any(p => p.Key.Contains("Date")))
                {
                    var result = maxCountPatternList.First(p => p.Key.Contains("Date")).Key;
                    patternRangeList = patternRangeDic[result];
                    return result;
                }
                else
                {
                    var result = maxCountPatternList.First().Key;
                    patternRangeList = patternRangeDic[result];
                    return result;
                }
            }
            patternRangeList = null;
            return null;
        }

        /// <summary>
        /// Counts non-overlapping occurrences of pattern in featureList and returns each one as a
        /// (start, end) index pair. Interval features and non-matching features may sit between
        /// pattern elements. Returns 0 with null ranges when the list holds fewer than twice
        /// pattern.Count features.
        /// </summary>
        private static int GetPatternCount(List<string> featureList, string intervalFeature, int interval, List<string> pattern,
            out List<KeyValuePair<int, int>> patternRangeList)
        {
            if (featureList.Count < pattern.Count * 2)
            {
                patternRangeList = null;
                return 0;
            }

            int matchCount = 0;
            patternRangeList = new List<KeyValuePair<int, int>>();
            // The loop bound stops at the last start position where a full match could still
            // fit.
            for (int i = 0; i <= featureList.Count - pattern.Count; i++)
            {
                // currentInterval is not reset when an element matches. So interval caps the total
                // of interval and non-matching features over the whole attempt, not only
                // consecutive ones.
                int currentInterval = 0;
                int currentMatchedCount = 0;
                for (int j = i; j < featureList.Count; j++)
                {
                    bool isMatch = false;
                    if (featureList[j] == intervalFeature)
                    {
                        // An attempt may not begin on an interval feature. A non-matching ordinary
                        // feature at the start only adds to currentInterval, so a recorded range
                        // can begin before its first matched element.
                        if (currentMatchedCount == 0)
                        {
                            break;
                        }
                        currentInterval += 1;
                        if (currentInterval > interval)
                        {
                            break;
                        }
                    }
                    else if (featureList[j] == pattern[currentMatchedCount])
                    {
                        currentMatchedCount += 1;
                        if (currentMatchedCount == pattern.Count)
                        {
                            // Example: pattern [Org, Date], interval 1, interval feature G, and
                            // features Org, G, Date, Org, Date. Start 0 matches at index 2, giving
                            // (0, 2). i becomes 2, the loop's i++ moves it to 3, and the next
                            // match gives (3, 4), for a count of 2.
                            isMatch = true;
                            matchCount += 1;
                            patternRangeList.Add(new KeyValuePair<int, int>(i, j));
                            i = j; //id a pattern matches then match at next position
                        }
                    }
                    else
                    {
                        // A feature that is neither the interval feature nor the next pattern
                        // element uses the same gap allowance.
                        currentInterval += 1;
                        if (currentInterval > interval)
                        {
                            break;
                        }
                    }

                    if (isMatch)
                    {
                        break;
                    }
                }
            }
            return matchCount;
        }

        /// <summary>
        /// Runs the same windowing as the ignoreTags overload of GetPattern and returns true when
        /// at least one window collects a full sequence. Unlike GetPattern, a single occurrence or
        /// a tie is enough.
        /// </summary>
        public static bool MatchPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags, HashSet<string> ignoreTags, int baseIndex = 0)
        {
            List<List<string>> adjacentPatternList = new List<List<string>>();
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> patternRelationList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();
            Dictionary<List<string>, int> patternMaxIndexDic = new Dictionary<List<string>, int>();
            //if GT one phrase contains more than one adjacent tags then pattern fails
            int adjacentTagsCount = adjacentTags.Count + ignoreTags.Count;
            for (int i = 0; i < phrases.Count() - adjacentTagsCount + 1; i++)
            {
                bool isBreak = false;
                List<string> pattern = new List<string>();
                int j = i;
                for (int k = 0; k < adjacentTagsCount; k++)
                {
                    Phrase phrase = phrases.ElementAt(i + k);
                    var fieldProbalilityDic = phrase.FieldProbabilityDic.Take(3);
                    var defaultTag = fieldProbalilityDic.First().Key;
                    if (pattern.Count > 0)
                    {
                        // Only adjacent tags are sought among the first three entries, and the
                        // first phrase gets no special check. So a leading phrase whose first key
                        // is an ignore tag is passed over without adding to the sequence.
                        foreach (var item in fieldProbalilityDic)
                        {
                            if (adjacentTags.Contains(item.Key))
                            {
                                defaultTag = item.Key;
                                break;
                            }
                        }
                    }

                    if (!adjacentTags.Contains(defaultTag)
                        && !ignoreTags.Contains(defaultTag))
                    {
                        isBreak = true;
                        break;
                    }
                    string tag = defaultTag;
                    if (pattern.Count(t => string.Equals(t, tag)) == adjacentTags.Count(t => string.Equals(t, tag))
                        && !ignoreTags.Contains(defaultTag))
                    {
                        isBreak = true;
                        break;
                    }
                    if (adjacentTags.Contains(defaultTag))
                    {
                        pattern.Add(tag);
                        j = k;
                    }
                }
                if (pattern.Count == adjacentTags.Count)
                {
                    var samePattern = patternMaxIndexDic.Where(p => p.Key.SequenceEqual(pattern));
                    if (samePattern.Count() > 0)
                    {
                        var _samePattern = samePattern.First();
                        var maxIndex = _samePattern.Value;
                        if (i > maxIndex)
                        {
                            adjacentPatternList.Add(pattern);
                            patternRelationList.Add(
                                new KeyValuePair<List<string>, KeyValuePair<int, int>>(pattern,
                                new KeyValuePair<int, int>(baseIndex + i, baseIndex + i + j)));
                            patternMaxIndexDic[samePattern.First().Key] = i + j;
                        }
                    }
                    else
                    {
                        adjacentPatternList.Add(pattern);
                        patternRelationList.Add(
                        new KeyValuePair<List<string>, KeyValuePair<int, int>>(pattern,
                        new KeyValuePair<int, int>(baseIndex + i, baseIndex + i + j)));
                        patternMaxIndexDic[pattern] = i + j;
                    }
                }
            }

            Dictionary<List<string>, int> patternCountDic = new Dictionary<List<string>, int>();
            foreach (var group in adjacentPatternList)
            {
                if (patternCountDic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var o = patternCountDic.First(kvp => kvp.Key.SequenceEqual(group));
                    var o1 = o.Key;
                    patternCountDic[o1]++;
                }
                else
                {
                    patternCountDic[group] = 1;
                }
            }
            var firstPattern = patternCountDic.OrderByDescending(i => i.Value).FirstOrDefault();
            // Every tallied sequence already has adjacentTags.Count entries, so this test holds
            // exactly when some window was accepted.
            if (!firstPattern.Equals(new KeyValuePair<List<string>, int>()) && firstPattern.Key.Count == adjacentTags.Count)
            {
                return true;
            }
            return false;
        }

        private static List<List<string>> FindRangePatterns(PeakMatchRange range, List<Phrase> phraseList,
            List<string> fieldList, HashSet<string> ignoreSet, int ignorePhraseCount)
        {
            List<List<string>> rangePatternTempList = new List<List<string>>();
            // The index range is inclusive at both ends, MinIndex through MaxIndex.
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                List<string> states = new List<string>();
                // Skip(n).First() throws for a phrase with fewer than three FieldProbabilityDic
                // entries.
                states.Add(phraseList[i].FieldProbabilityDic.First().Key);
                states.Add(phraseList[i].FieldProbabilityDic.Skip(1).First().Key);
                states.Add(phraseList[i].FieldProbabilityDic.Skip(2).First().Key);
                rangePatternTempList.Add(states);
            }
            return null;
        }
    }
}
