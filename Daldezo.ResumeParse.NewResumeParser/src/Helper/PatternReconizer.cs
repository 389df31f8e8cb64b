/*
 * Finds a sequence of field tags that repeats across a run of resume phrases, or across a list of
 * string features. The phrase-based searches slide a window over the phrases and pick one tag per
 * phrase from its FieldProbabilityDic or Tags. Each window that meets the method's rules is
 * recorded as a tag list. Equal lists are then counted, and the most frequent one is returned only
 * when it occurs at least twice and no other list ties it; the ranges of its occurrences go out
 * through patternRangeList. The string-feature search tries several pattern lengths, allows gaps
 * of a marker feature, and keeps the result that covers the most features. All methods are static
 * and share no state.
 */
using Daldezo.ResumeParse.Common.ParseModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Daldezo.ResumeParse.NewResumeParser.Helper
{
    /// <summary>
    /// パターンを認識するクラス
    /// </summary>
    class PatternReconizer
    {
        /// <summary>
        /// フレーズリストよりパターンを見つける
        /// </summary>
        /// <param name="phrases"></param>
        /// <returns></returns>
        public static string[] GetPattern(IEnumerable<Phrase> phrases,HashSet<string> adjacentTags)
        {
            //パターンを保存するリスト
            List<List<string>> tagListList = new List<List<string>>();
            // The window holds one phrase per tag, and windows overlap: there is one window for
            // every start index.
            int pattemCount = adjacentTags.Count;
            // The last start still leaves room for a full window; with fewer phrases than tags the
            // loop never runs, dic stays empty and null is returned.
            for (int ind = 0; ind < phrases.Count() - pattemCount + 1; ind++)
            {
                //パターンに従って、検索できる可能性
                bool isInvaild = false;
                HashSet<string> hs = new HashSet<string>();
                List<string> tagList = new List<string>();
                for (int step = 0; step < pattemCount; step++)
                {
                    Phrase ph = phrases.ElementAt(ind + step);
                    
                    // The first entry of FieldProbabilityDic must itself be one of the tags, or
                    // the whole window is rejected; First throws when the dictionary is empty.
                    if (!adjacentTags.Contains(ph.FieldProbabilityDic.First().Key))
                    {
                        isInvaild = true;
                        break;
                    }

                    // The tag that is recorded comes from ph.Tags, not from the dictionary: it is
                    // the first of the phrase's Tags that is in the set, or null when none is.
                    string tag = ph.Tags.FirstOrDefault(t => adjacentTags.Contains(t));
                    // A tag may occur only once per window, so a window with no null tag is some
                    // ordering of the whole set.
                    if (hs.Contains(tag))
                    {
                        isInvaild = true;
                        break;
                    }
                    hs.Add(tag);
                    tagList.Add(tag);
                }
                if (!isInvaild)
                {
                    tagListList.Add(tagList);
                }
            }

            //もし、firstの出現回数はsecondよりフィット場合はパターン決める
            Dictionary<List<string>, int> dic = new Dictionary<List<string>, int>();
            // List keys are compared by reference, so equal sequences are merged by a linear
            // SequenceEqual scan instead of a dictionary lookup.
            foreach (var group in tagListList)
            {
                if(dic.Any(kvp=>kvp.Key.SequenceEqual(group)))
                {
                    var tmp = dic.First(kvp => kvp.Key.SequenceEqual(group));
                    List<string> key = tmp.Key;
                    dic[key]++;
                }
                else
                {
                    dic[group] = 1;
                }
            }
            // Example: chosen tags A,B,A,B with the set {A,B} give windows AB, BA, AB, so the
            // counts are AB:2 and BA:1 and [A,B] is returned.
            KeyValuePair<List<string>, int> firstPattern = dic.OrderByDescending(i => i.Value).FirstOrDefault();
            // When dic is empty, FirstOrDefault yields the default pair (null key, 0); either that
            // or a count of one means no pattern repeated.
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2) return null;
            KeyValuePair<List<string>, int> secondPattern = dic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            // A tie between the top two counts, such as AB:2 and BA:2, is treated as ambiguous,
            // and no pattern is returned.
            if (!secondPattern.Equals(new KeyValuePair<List<string>, int>()) && secondPattern.Value == firstPattern.Value) return null;
            return firstPattern.Key.ToArray();
        }


        /// <summary>
        /// フレーズリストよりパターンを見つける
        /// </summary>
        /// <param name="phrases"></param>
        /// <returns></returns>
        public static string[] GetPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags,int baseIndex,out List<KeyValuePair<int,int>> patternRangeList)
        {
            //パターンを保存するリスト
            List<List<string>> tagListList = new List<List<string>>();
            // Pairs each recorded tag list with its absolute phrase range, so the winner's
            // occurrences can be picked out later.
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> tagRangeList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();

            int pattemCount = adjacentTags.Count;
            for (int ind = 0; ind < phrases.Count() - pattemCount + 1; ind++)
            {
                //パターンに従って、検索できる可能性
                bool isInvaild = false;
                List<string> tagList = new List<string>();
                // Holds the step offset of the last accepted phrase; whenever the first phrase is
                // accepted, it is overwritten with 0 at step 0.
                int lastPharaseIndex = ind;
                for (int step = 0; step < pattemCount; step++)
                {
                    Phrase ph = phrases.ElementAt(ind + step);

                    // Same gate as in the first overload: the phrase's first dictionary key must
                    // be one of the adjacent tags.
                    if (!adjacentTags.Contains(ph.FieldProbabilityDic.First().Key))
                    {
                        isInvaild = true;
                        break;
                    }

                    // Unlike the first overload, the recorded tag is the dictionary's first key
                    // itself.
                    string tag = ph.FieldProbabilityDic.First().Key;
                    // adjacentTags may repeat a tag, and a window may use that tag only as many
                    // times as the list holds it. Example: with [A,B,A], the phrases A,A,A stop at
                    // the third A.
                    if (tagList.Count(t => t == tag) == adjacentTags.Count(t => t == tag))
                    {
                        isInvaild = true;
                        break;
                    }
                    tagList.Add(tag);
                    lastPharaseIndex = step;
                }
                // A window that reached every tag, or every tag but one, is recorded. A shorter
                // list is counted as its own sequence, separate from the full one.
                if (tagList.Count >= adjacentTags.Count - 1)
                {
                    tagListList.Add(tagList);
                    // The range is absolute. Example: baseIndex 10, ind 3 and the last accepted
                    // step 2 give (13,15).
                    tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                }
            }

            //もし、firstの出現回数はsecondよりフィット場合はパターン決める
            Dictionary<List<string>, int> dic = new Dictionary<List<string>, int>();
            foreach (var group in tagListList)
            {
                if (dic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var tmp = dic.First(kvp => kvp.Key.SequenceEqual(group));
                    List<string> key = tmp.Key;
                    dic[key]++;
                }
                else
                {
                    dic[group] = 1;
                }
            }
            KeyValuePair<List<string>, int> firstPattern = dic.OrderByDescending(i => i.Value).FirstOrDefault();
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2) 
            {
                patternRangeList = null;
                return null;
            }
            KeyValuePair<List<string>, int> secondPattern = dic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondPattern.Equals(new KeyValuePair<List<string>, int>()) && secondPattern.Value == firstPattern.Value)
            {
                patternRangeList = null;
                return null;
            }
            // Every recorded window whose list equals the winner contributes its range, including
            // windows that overlap one another.
            patternRangeList = tagRangeList.Where(p => p.Key.SequenceEqual(firstPattern.Key)).Select(p => p.Value).ToList();
            return firstPattern.Key.ToArray();
        }

        /// <summary>
        /// フレーズリストよりパターンを見つける
        /// </summary>
        /// <param name="phrases"></param>
        /// <returns></returns>
        public static string[] GetPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags, HashSet<string> ignoreTags, int baseIndex, out List<KeyValuePair<int, int>> patternRangeList)
        {
            //パターンを保存するリスト
            List<List<string>> tagListList = new List<List<string>>();
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> tagRangeList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();

            // Maps each recorded sequence to the end offset, within phrases and without baseIndex,
            // of its latest kept occurrence; later hits that start at or before that offset are
            // dropped.
            Dictionary<List<string>, int> patternSet = new Dictionary<List<string>, int>();

            // The window has one extra slot for each distinct ignore tag, so ignored phrases can
            // sit between the adjacent tags.
            int pattemCount = adjacentTags.Count + ignoreTags.Count;
            for (int ind = 0; ind < phrases.Count() - pattemCount + 1; ind++)
            {
                //パターンに従って、検索できる可能性
                bool isInvaild = false;
                List<string> tagList = new List<string>();
                int lastPharaseIndex = ind;
                for (int step = 0; step < pattemCount; step++)
                {
                    Phrase ph = phrases.ElementAt(ind + step);

                    // Only the first three dictionary entries are consulted; First throws when the
                    // dictionary is empty.
                    var topThreePharaseList = ph.FieldProbabilityDic.Take(3);
                    string tag = topThreePharaseList.First().Key;
                    //トップ3の中で含んでいるタグがあったら、それビッキーに入れる
                    foreach (var pharaseTag in topThreePharaseList)
                    {
                        // Entries are checked in order, and the first one that is in either set
                        // wins, whichever set it belongs to. If none matches, the first key stays
                        // as the tag.
                        if (ignoreTags.Contains(pharaseTag.Key))
                        {
                            tag = pharaseTag.Key;
                            break;
                        }
                        if (adjacentTags.Contains(pharaseTag.Key))
                        {
                            tag = pharaseTag.Key;
                            break;
                        }
                    }

                    // A window whose first phrase has no adjacent tag among its three entries ends
                    // at once with an empty tagList, so it is never recorded.
                    if (tagList.Count == 0)
                    {
                        //パターンに含まれているタグはない
                        if (topThreePharaseList.Where(p => adjacentTags.Contains(p.Key)).Count() == 0)
                        {
                            break;
                        }
                    }

                    // A tag outside both sets ends the window.
                    if (!adjacentTags.Contains(tag) && !ignoreTags.Contains(tag))
                    {
                        isInvaild = true;
                        break;
                    }

                    //adjacentTagは重ねても、パターンとしてみないようにする
                    if (tagList.Count(t => t == tag) == adjacentTags.Count(t => t == tag) && !ignoreTags.Contains(tag))
                    {
                        // Reached when this adjacent tag has already been used as often as
                        // adjacentTags lists it; an ignore tag is never limited this way.
                        isInvaild = true;
                        break;
                    }

                    // Only adjacent tags enter tagList. An ignore tag just uses up a step, so the
                    // window's range can stretch past it.
                    if (adjacentTags.Contains(tag))
                    {
                        tagList.Add(tag);
                        lastPharaseIndex = step;
                    }
                }
                // Whether a window is recorded depends only on tagList holding every adjacent tag.
                // A window that completed its list is recorded even if a later step ended the
                // scan.
                if (tagList.Count == adjacentTags.Count)
                {
                    // Overlap rule, for example: a sequence first found at ind 0 that ends at
                    // offset 2 skips later hits starting at 1 or 2, and the next hit it accepts
                    // starts at 3.
                    var matchedPatterns = patternSet.Where(p => p.Key.SequenceEqual(tagList));
                    if (matchedPatterns.Count() > 0)
                    {
                        var patternEnumberator = matchedPatterns.First();
                        int lastIndex = patternEnumberator.Value;
                        if (ind > lastIndex)
                        {
                            tagListList.Add(tagList);
                            tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                            // The stored offset moves to the end of this occurrence, under the key
                            // object that was stored first.
                            patternSet[patternEnumberator.Key] = ind + lastPharaseIndex;
                        }
                    }
                    else
                    {
                        tagListList.Add(tagList);
                        tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                        // First sighting: tagList itself becomes the key for later SequenceEqual
                        // matches.
                        patternSet[tagList] = ind + lastPharaseIndex;
                    }
                }
            }

            //もし、firstの出現回数はsecondよりフィット場合はパターン決める
            Dictionary<List<string>, int> dic = new Dictionary<List<string>, int>();
            foreach (var group in tagListList)
            {
                if (dic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var tmp = dic.First(kvp => kvp.Key.SequenceEqual(group));
                    List<string> key = tmp.Key;
                    dic[key]++;
                }
                else
                {
                    dic[group] = 1;
                }
            }
            KeyValuePair<List<string>, int> firstPattern = dic.OrderByDescending(i => i.Value).FirstOrDefault();
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2)
            {
                patternRangeList = null;
                return null;
            }
            KeyValuePair<List<string>, int> secondPattern = dic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondPattern.Equals(new KeyValuePair<List<string>, int>()) && secondPattern.Value == firstPattern.Value)
            {
                patternRangeList = null;
                return null;
            }
            // Only non-overlapping occurrences were recorded, so the ranges returned here do not
            // overlap for the winning sequence.
            patternRangeList = tagRangeList.Where(p => p.Key.SequenceEqual(firstPattern.Key)).Select(p => p.Value).ToList();
            return firstPattern.Key.ToArray();
        }
        /// <summary>
        /// フレーズリストよりパターンを見つける
        /// </summary>
        /// <param name="phrases"></param>
        /// <returns></returns>
        public static string[] GetPatternWithTagAndMarker(IEnumerable<Phrase> phrases, List<string> adjacentTags, Dictionary<string,string> markTagMapDic,HashSet<string> ignoreTags, int baseIndex, out List<KeyValuePair<int, int>> patternRangeList)
        {
            //パターンを保存するリスト
            List<List<string>> tagListList = new List<List<string>>();
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> tagRangeList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();

            Dictionary<List<string>, int> patternSet = new Dictionary<List<string>, int>();

            // pattemCount sets the window length, but the loop below starts windows up to
            // phrases.Count() - adjacentTags.Count, so later windows can reach past the last
            // phrase.
            int pattemCount = adjacentTags.Count + ignoreTags.Count;
            for (int ind = 0; ind < phrases.Count() - adjacentTags.Count + 1; ind++)
            {
                //パターンに従って、検索できる可能性
                bool isInvaild = false;
                List<string> tagList = new List<string>();
                int lastPharaseIndex = ind;
                for (int step = 0; step < pattemCount; step++)
                {
                    string tag=null;
                    // Steps past the end of phrases are skipped; they do nothing, and the window
                    // keeps what it has collected.
                    if (ind + step < phrases.Count())
                    {
                        Phrase ph = phrases.ElementAt(ind + step);

                        var topThreePharaseList = ph.FieldProbabilityDic.Take(3);
                        // Unlike GetPattern, this method does not fall back to the first key:
                        // without a match among the three entries, tag stays null.
                        tag = null;
                        //トップ3の中で含んでいるタグがあったら、それビッキーに入れる
                        foreach (var pharaseTag in topThreePharaseList)
                        {
                            if (ignoreTags.Contains(pharaseTag.Key))
                            {
                                tag = pharaseTag.Key;
                                break;
                            }
                            if (adjacentTags.Contains(pharaseTag.Key))
                            {
                                tag = pharaseTag.Key;
                                break;
                            }
                        }

                        if (tag == null)
                        {
                            // Fallback by marker: the first key of markTagMapDic, in its
                            // enumeration order, that is found in ph.Tags maps to a tag through
                            // the dictionary's value.
                            foreach(var key in markTagMapDic.Keys)
                            {
                                if(ph.Tags.Contains(key))
                                {
                                    tag=markTagMapDic[key];
                                    break;
                                }
                            }    
                        }


                        // The scan stops without marking the window invalid. This happens when no
                        // tag was found, or when the first phrase's tag is not adjacent, so every
                        // recorded window starts on an adjacent tag.
                        if (tag == null || (tagList.Count == 0 && !adjacentTags.Contains(tag)))
                        {
                            break;
                        }

                        // A tag mapped from a marker may lie outside both sets, and that ends the
                        // window.
                        if (!adjacentTags.Contains(tag) && !ignoreTags.Contains(tag))
                        {
                            isInvaild = true;
                            break;
                        }

                        //adjacentTagは重ねても、パターンとしてみないようにする
                        if (tagList.Count(t => t == tag) == adjacentTags.Count(t => t == tag) && !ignoreTags.Contains(tag))
                        {
                            // Same limit as in GetPattern: an adjacent tag is accepted only as
                            // many times as adjacentTags lists it.
                            isInvaild = true;
                            break;
                        }

                        if (adjacentTags.Contains(tag))
                        {
                            tagList.Add(tag);
                            lastPharaseIndex = step;
                        }
                    }
                }
                // From here on, recording, the overlap rule, counting and tie handling are the
                // same as in GetPattern with ignoreTags.
                if (tagList.Count == adjacentTags.Count)
                {
                    var matchedPatterns = patternSet.Where(p => p.Key.SequenceEqual(tagList));
                    if (matchedPatterns.Count() > 0)
                    {
                        var patternEnumberator = matchedPatterns.First();
                        int lastIndex = patternEnumberator.Value;
                        if (ind > lastIndex)
                        {
                            tagListList.Add(tagList);
                            tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                            patternSet[patternEnumberator.Key] = ind + lastPharaseIndex;
                        }
                    }
                    else
                    {
                        tagListList.Add(tagList);
                        tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                        patternSet[tagList] = ind + lastPharaseIndex;
                    }
                }
            }

            //もし、firstの出現回数はsecondよりフィット場合はパターン決める
            Dictionary<List<string>, int> dic = new Dictionary<List<string>, int>();
            foreach (var group in tagListList)
            {
                if (dic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var tmp = dic.First(kvp => kvp.Key.SequenceEqual(group));
                    List<string> key = tmp.Key;
                    dic[key]++;
                }
                else
                {
                    dic[group] = 1;
                }
            }
            KeyValuePair<List<string>, int> firstPattern = dic.OrderByDescending(i => i.Value).FirstOrDefault();
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2)
            {
                patternRangeList = null;
                return null;
            }
            KeyValuePair<List<string>, int> secondPattern = dic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondPattern.Equals(new KeyValuePair<List<string>, int>()) && secondPattern.Value == firstPattern.Value)
            {
                patternRangeList = null;
                return null;
            }
            patternRangeList = tagRangeList.Where(p => p.Key.SequenceEqual(firstPattern.Key)).Select(p => p.Value).ToList();
            return firstPattern.Key.ToArray();
        }
        /// <summary>
        /// フレーズリストよりパターンを見つける
        /// </summary>
        /// <param name="phrases"></param>
        /// <returns></returns>
        public static string[] GetFuzzyPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags,HashSet<string> ignoreTags, int fuzzyCount , int baseIndex, out List<KeyValuePair<int, int>> patternRangeList)
        {
            //パターンを保存するリスト
            List<List<string>> tagListList = new List<List<string>>();
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> tagRangeList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();

            Dictionary<List<string>, int> patternSet = new Dictionary<List<string>, int>();

            // The loop bound leaves room for pattemCount phrases, but the window may run
            // fuzzyCount steps longer; the check below stops it at the end of phrases.
            int pattemCount = adjacentTags.Count + ignoreTags.Count;
            for (int ind = 0; ind < phrases.Count() - pattemCount + 1; ind++)
            {
                //パターンに従って、検索できる可能性
                bool isInvaild = false;
                List<string> tagList = new List<string>();
                int lastPharaseIndex = ind;
                // Counts how many unmatched phrases this window has skipped so far.
                int currentFuzzyCount = 0;
                for (int step = 0; step < pattemCount+fuzzyCount; step++)
                {
                    if (ind+step >= phrases.Count())
                    {
                        break;
                    }
                    Phrase ph = phrases.ElementAt(ind + step);

                    var topThreePharaseList = ph.FieldProbabilityDic.Take(3);
                    // The first phrase of a window is judged by its first key alone, because the
                    // top-three scan below runs only after an adjacent tag has been collected.
                    string tag = topThreePharaseList.First().Key;
                    //トップ3の中で含んでいるタグがあったら、それビッキーに入れる
                    if (tagList.Count > 0)
                    {
                        foreach (var pharaseTag in topThreePharaseList)
                        {
                            // An ignore tag met before any adjacent tag stops the scan, and the
                            // phrase keeps its first key rather than the ignore tag.
                            if (ignoreTags.Contains(pharaseTag.Key))
                            {
                                break;
                            }
                            if (adjacentTags.Contains(pharaseTag.Key))
                            {
                                tag = pharaseTag.Key;
                                break;
                            }
                        }
                    }
                  
                    if (!adjacentTags.Contains(tag) && !ignoreTags.Contains(tag))
                    {
                        // Example: with adjacentTags [A,B] and fuzzyCount 1, the phrases A,X,B
                        // skip X and record [A,B] over steps 0 to 2; a second unmatched phrase
                        // would end the window.
                        if (currentFuzzyCount < fuzzyCount)
                        {
                            //パターン一致できないけど、一致回数を超えない。またパターンすすむ
                            currentFuzzyCount++;
                            continue;
                        }
                        isInvaild = true;
                        break;
                    }

                    //adjacentTagは重ねても、パターンとしてみないようにする
                    if (tagList.Count(t => t == tag) == adjacentTags.Count(t => t == tag) && !ignoreTags.Contains(tag))
                    {
                        // Same limit on repeated adjacent tags; a skipped phrase never reaches
                        // this check.
                        isInvaild = true;
                        break;
                    }

                    if (adjacentTags.Contains(tag))
                    {
                        // lastPharaseIndex moves only on adjacent tags, so skipped or ignored
                        // phrases after the last tag are left out of the range.
                        tagList.Add(tag);
                        lastPharaseIndex = step;
                    }
                }
                // From here on, recording, overlap handling and the choice of a single winner
                // follow the other phrase-based searches.
                if (tagList.Count == adjacentTags.Count)
                {
                    var matchedPatterns = patternSet.Where(p => p.Key.SequenceEqual(tagList));
                    if (matchedPatterns.Count() > 0)
                    {
                        var patternEnumberator = matchedPatterns.First();
                        int lastIndex = patternEnumberator.Value;
                        if (ind > lastIndex)
                        {
                            tagListList.Add(tagList);
                            tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                            patternSet[patternEnumberator.Key] = ind + lastPharaseIndex;
                        }
                    }
                    else
                    {
                        tagListList.Add(tagList);
                        tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                        patternSet[tagList] = ind + lastPharaseIndex;
                    }
                }
            }

            //もし、firstの出現回数はsecondよりフィット場合はパターン決める
            Dictionary<List<string>, int> dic = new Dictionary<List<string>, int>();
            foreach (var group in tagListList)
            {
                if (dic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var tmp = dic.First(kvp => kvp.Key.SequenceEqual(group));
                    List<string> key = tmp.Key;
                    dic[key]++;
                }
                else
                {
                    dic[group] = 1;
                }
            }
            KeyValuePair<List<string>, int> firstPattern = dic.OrderByDescending(i => i.Value).FirstOrDefault();
            if (firstPattern.Equals(new KeyValuePair<List<string>, int>()) || firstPattern.Value < 2)
            {
                patternRangeList = null;
                return null;
            }
            KeyValuePair<List<string>, int> secondPattern = dic.OrderByDescending(i => i.Value).Skip(1).FirstOrDefault();
            if (!secondPattern.Equals(new KeyValuePair<List<string>, int>()) && secondPattern.Value == firstPattern.Value)
            {
                patternRangeList = null;
                return null;
            }
            patternRangeList = tagRangeList.Where(p => p.Key.SequenceEqual(firstPattern.Key)).Select(p => p.Value).ToList();
            return firstPattern.Key.ToArray();
        }

        /// <summary>
        /// インテルバルを認可で、パターンを見つける
        /// パターンは一個のみ探す
        /// </summary>
        /// <param name="phrases"></param>
        /// <returns></returns>
        public static List<string> GetPatternWithinLength( List<string> featureList, object intervalFeature, int patternLength,int interval, out List<KeyValuePair<int, int>> patternRangeList)
        {
            //パターンを保存するリスト
            Dictionary<List<string>, List<KeyValuePair<int, int>>> tagDic = new Dictionary<List<string>, List<KeyValuePair<int, int>>>();
            // Tries pattern lengths from 2 up to patternLength - 1; when patternLength is 2 or
            // less, nothing is tried and null is returned.
            for (int pLength = 2; pLength < patternLength; pLength++)
            {
                List<KeyValuePair<int, int>> range = null;
                // Each length is searched on its own. A length is kept only when the private
                // GetPattern finds a sequence that occurs at least three times.
                List<string> pattern = GetPattern(featureList, intervalFeature, pLength, interval, out range);
                if (pattern != null && pattern.Count > 0)
                {
                    // Each call returns a new list object, so Add never meets a duplicate key.
                    tagDic.Add(pattern, range);
                }
            }
            if (tagDic.Count == 0)
            {
                patternRangeList = null;
                return null;
            }
            // The score is the pattern length times its number of occurrences. Example: length 2
            // seen 5 times scores 10 and beats length 3 seen 3 times (9). OrderByDescending is
            // stable, so on a tie the shorter length, added first, wins.
            KeyValuePair<List<string>, List<KeyValuePair<int, int>>> firstPattern = tagDic.OrderByDescending(p => p.Key.Count * p.Value.Count).First();
            patternRangeList = firstPattern.Value;

            return firstPattern.Key;
        }

        /// <summary>
        /// インテルバルを認可で、パターンを見つける
        /// パターンは一個のみ探す
        /// </summary>
        /// <param name="featureList"></param>
        /// <param name="intervalFeature"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        static List<string> GetPattern(List<string> featureList, object intervalFeature, int patternLength, int interval, out List<KeyValuePair<int, int>> patternRangeList)
        {
            //最長のパターンを求めるため
            if (featureList == null || featureList.Count < patternLength*2)
            {
                // The list must be able to hold at least two copies of the pattern; otherwise no
                // search is made.
                patternRangeList = null;
                return null;
            }
            Dictionary<List<string>, int> dic = new Dictionary<List<string>, int>();
            Dictionary<List<string>, List<KeyValuePair<int, int>>> rangeDic = new Dictionary<List<string>, List<KeyValuePair<int, int>>>();
            // The last start index leaves 2 * patternLength entries after it.
            for (int step = 0; step <= featureList.Count - patternLength*2; step++)
            {
                //新規出発するまえに見つだしたパターンを消す
                List<string> currentPattern;
                // A candidate never starts on the interval feature; the string cast compares by
                // value.
                if (featureList[step] == (string)intervalFeature)
                {
                    continue;
                }
                currentPattern = new List<string>();
                //パターン検査する
                int currentStep;
                // Entries are collected from step until patternLength non-interval features are
                // gathered, or until the list ends, which can leave a shorter candidate.
                for (currentStep = step; currentStep < featureList.Count; currentStep++)
                {
                    currentPattern.Add(featureList[currentStep]);
                    if (currentPattern.Count(t => t != (string)intervalFeature) == patternLength)
                    {
                        //成功
                        break;
                    }
                }

                //もしパターンが見つけたら
                int currentInterval = 0;
                bool patternIsRight = true;
                // Tracks the longest run of consecutive interval features inside the candidate.
                // Since a candidate starts and ends on real features, only inner gaps are checked.
                for (int step2 = 0; step2 < currentPattern.Count; step2++)
                {
                    if (currentPattern[step2] == (string)intervalFeature)
                    {
                        currentInterval++;
                    }
                    else
                    {
                        currentInterval = 0;
                    }
                    // Example: with interval 1, A,_,B passes, while A,_,_,B is rejected because
                    // the run reaches 2.
                    if (currentInterval > interval)
                    {
                        patternIsRight = false;
                        break;
                    }
                }
                if (patternIsRight)
                {
                    //パターン中のインテルバルを消す
                   currentPattern = new List<string>(currentPattern.Where(t => t != (string)intervalFeature));
                   // With the interval features removed, a candidate already in dic is not counted
                   // again; candidates that were rejected are not stored, so they are recounted if
                   // seen again.
                   if (!dic.Any(pair => pair.Key.SequenceEqual(currentPattern)))
                    {
                        List<KeyValuePair<int, int>> patternRange = null;
                        int foundCount = GetPatternCount(featureList, (string)intervalFeature, interval, currentPattern, out patternRange);
                        // Only sequences found at least three times (more than 2) are kept.
                        if (foundCount > 2)
                        {
                            dic.Add(currentPattern, foundCount);
                            rangeDic.Add(currentPattern, patternRange);
                        }
                    }
                }
            }
            if (dic.Count > 0)
            {
                var maxCount = dic.Select(t => t.Value).Max();
                var maxDic = dic.Where(t => t.Value == maxCount);
                // Among the sequences tied for the highest count, the first that contains
                // Constants.TagLabel_FieldEND is preferred; otherwise the first in dic's
                // enumeration wins.
                if (maxDic.Any(p => p.Key.Contains(Constants.TagLabel_FieldEND)))
                {
                    List<string> key = maxDic.First(p => p.Key.Contains(Constants.TagLabel_FieldEND)).Key;
                    patternRangeList = rangeDic[key];
                    return key;
                }
                else
                {
                    List<string> key = maxDic.First().Key;
                    patternRangeList = rangeDic[key];
                    return key;
                }
                //有FieldEnd的要優先
            }
            else
            {
                patternRangeList = null;
                return null;
            }
        }

        static int GetPatternCount(List<string> featureList, object intervalFeature, int interval, List<string> pattern, out List<KeyValuePair<int, int>> patternRangeList)
        {
            // As in GetPattern, at least two copies' worth of features is required, and otherwise
            // the count is 0.
            if (featureList.Count < pattern.Count * 2)
            {
                patternRangeList = null;
                return 0;
            }
            int count = 0;
            patternRangeList = new List<KeyValuePair<int, int>>();
            // After a hit, i jumps to the hit's end and the loop then increments it, so the next
            // search starts just past the match. Start positions in the last pattern.Count - 1
            // indices are not tried.
            for (int i = 0; i <= featureList.Count - pattern.Count; i++)
            {
                // intervalTmp is not reset on a match, so an occurrence can hold at most interval
                // gap entries in total. Both interval features and unmatched real features count
                // as gaps.
                int intervalTmp = 0;
                int patternIndex=0;
                for (int j = i; j < featureList.Count; j++)
                {
                    if (featureList[j] != (string)intervalFeature)
                    {
                        //現在ターゲットはパターンの中にある(順番注意)
                        if (featureList[j] == pattern[patternIndex])
                        {
                            //次のターゲットを比較
                            patternIndex++;
                            if (patternIndex == pattern.Count)
                            {
                                //一つパターンをみつけた
                                count++;
                                // The range starts at i, which can be an unmatched feature before
                                // the first pattern element, and ends at the entry that completed
                                // the match.
                                patternRangeList.Add(new KeyValuePair<int, int>(i, j));
                                i = j;
                                break;
                            }
                        }
                        else
                        {
                            //現在ターゲットはパターンの中にない
                            intervalTmp++;
                            // Example: with interval 1 and pattern [A,B], A,_,B matches, while
                            // A,_,X,B stops at X because the gap count reaches 2.
                            if (intervalTmp > interval)
                            {
                                break;
                            }

                        }
                    }
                    else
                    {
                        //現在特徴はインテルバル
                        //パターンはまだ見つけない前にインテルバルの検査をしない
                        if (patternIndex == 0)
                        {
                            // An interval feature before the first element ends the attempt, so a
                            // start on an interval feature never matches.
                            break;
                        }
                        intervalTmp++;
                        if (intervalTmp > interval)
                        {
                            break;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// フレーズリストよりパターンが一致かどうか
        /// </summary>
        /// <param name="phrases"></param>
        /// <returns></returns>
        public static bool MatchPattern(IEnumerable<Phrase> phrases, List<string> adjacentTags,HashSet<string> ignoreTags, int baseIndex=0)
        {
            //パターンを保存するリスト
            List<List<string>> tagListList = new List<List<string>>();
            List<KeyValuePair<List<string>, KeyValuePair<int, int>>> tagRangeList = new List<KeyValuePair<List<string>, KeyValuePair<int, int>>>();


            Dictionary<List<string>, int> patternSet = new Dictionary<List<string>, int>();

            // The windows are scanned with the same length and overlap rules as GetPattern with
            // ignoreTags.
            int pattemCount = adjacentTags.Count + ignoreTags.Count;
            for (int ind = 0; ind < phrases.Count() - pattemCount + 1; ind++)
            {
                //パターンに従って、検索できる可能性
                bool isInvaild = false;
                List<string> tagList = new List<string>();
                int lastPharaseIndex = ind;
                for (int step = 0; step < pattemCount; step++)
                {
                    Phrase ph = phrases.ElementAt(ind + step);

                    var topThreePharaseList = ph.FieldProbabilityDic.Take(3);
                    // As in GetFuzzyPattern, the first phrase uses its first key. Later phrases
                    // switch to the first adjacent tag among their three entries, and ignore tags
                    // get no preference in that scan.
                    string tag = topThreePharaseList.First().Key;
                    //トップ3の中で含んでいるタグがあったら、それビッキーに入れる
                    if (tagList.Count > 0)
                    {
                        foreach (var pharaseTag in topThreePharaseList)
                        {
                            if (adjacentTags.Contains(pharaseTag.Key))
                            {
                                tag = pharaseTag.Key;
                                break;
                            }
                        }
                    }

                    if (!adjacentTags.Contains(tag) && !ignoreTags.Contains(tag))
                    {
                        isInvaild = true;
                        break;
                    }

                    //adjacentTagは重ねても、パターンとしてみないようにする
                    if (tagList.Count(t => t == tag) == adjacentTags.Count(t => t == tag) && !ignoreTags.Contains(tag))
                    {
                        isInvaild = true;
                        break;
                    }

                    if (adjacentTags.Contains(tag))
                    {
                        tagList.Add(tag);
                        lastPharaseIndex = step;
                    }
                }
                // Only complete tag lists are recorded, so a stored list always has
                // adjacentTags.Count entries.
                if (tagList.Count == adjacentTags.Count)
                {
                    var matchedPatterns = patternSet.Where(p => p.Key.SequenceEqual(tagList));
                    if (matchedPatterns.Count() > 0)
                    {
                        var patternEnumberator = matchedPatterns.First();
                        int lastIndex = patternEnumberator.Value;
                        if (ind > lastIndex)
                        {
                            tagListList.Add(tagList);
                            tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                            patternSet[patternEnumberator.Key] = ind + lastPharaseIndex;
                        }
                    }
                    else
                    {
                        tagListList.Add(tagList);
                        tagRangeList.Add(new KeyValuePair<List<string>, KeyValuePair<int, int>>(tagList, new KeyValuePair<int, int>(baseIndex + ind, baseIndex + ind + lastPharaseIndex)));
                        patternSet[tagList] = ind + lastPharaseIndex;
                    }
                }
            }

            //もし、firstの出現回数はsecondよりフィット場合はパターン決める
            Dictionary<List<string>, int> dic = new Dictionary<List<string>, int>();
            foreach (var group in tagListList)
            {
                if (dic.Any(kvp => kvp.Key.SequenceEqual(group)))
                {
                    var tmp = dic.First(kvp => kvp.Key.SequenceEqual(group));
                    List<string> key = tmp.Key;
                    dic[key]++;
                }
                else
                {
                    dic[group] = 1;
                }
            }
            KeyValuePair<List<string>, int> firstPattern = dic.OrderByDescending(i => i.Value).FirstOrDefault();
            // Because every recorded list is full length, this is true exactly when at least one
            // window matched. Unlike GetPattern, a single occurrence is enough.
            if (!firstPattern.Equals(new KeyValuePair<List<string>, int>()) && firstPattern.Key.Count == adjacentTags.Count)
            {
                return true;
            }
            return false;
        }

        static List<List<string>> FindRangePatterns(object range,List<Phrase> phraseList, List<string> fieldList, HashSet<string> ignoreSet, int ignorePhraseCount)
        {


            List<List<string>> ret = new List<List<string>>();

            // range is cast to ParagraphRange, and every index from MinIndex to MaxIndex inclusive
            // is read directly from phraseList.
            for(int rangeInd = ((Daldezo.ResumeParse.NewResumeParser.DataStructure.ParagraphRange)range).MinIndex; rangeInd <= ((Daldezo.ResumeParse.NewResumeParser.DataStructure.ParagraphRange)range).MaxIndex;rangeInd++)
            {
                List<string> thisPattern = new List<string>();

                // The first three dictionary keys of each phrase form its entry; Skip(2).First()
                // throws when a phrase has fewer than three entries.
                thisPattern.Add(phraseList[rangeInd].FieldProbabilityDic.First().Key);
                thisPattern.Add(phraseList[rangeInd].FieldProbabilityDic.Skip(1).First().Key);
                thisPattern.Add(phraseList[rangeInd].FieldProbabilityDic.Skip(2).First().Key);
                ret.Add(thisPattern);
            }
            return null;
        }
    }
}
