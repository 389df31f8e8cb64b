/*
 * Assigns the unassigned phrases of one education paragraph range to education fields of the
 * model, in two passes. It collects the unassigned phrase indexes and the paragraph's field list,
 * minus fields already taken. It then groups each candidate phrase under its first qualifying
 * field. The first pass places fields only where a score reaches the threshold and holds the major
 * back. The major is then chosen by closeness to phrases already recorded in PatternMappedPhrases.
 * The second pass regroups leftover phrases and assigns them using content checks instead of the
 * threshold, and a lone date is finally moved to the ending date.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    internal partial class BackTrackingResumeBuilder
    {

        /// <summary>
        /// range must be a ParagraphRange and text a Text, since both are cast directly. The
        /// threshold is compared with &gt;=, so with the default 0.5 a score of exactly 0.5 passes
        /// in the first pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  private static void AssignSingleEducationByBestMatchResolution(object model, object range, object text, double probabilityThreshld = 0.5d)
        {
            var paragraphRange = (ParagraphRange)range;
            var enclosure = new ParseWorkspace();
            // phraseList covers the whole text and is indexed by absolute phrase positions, so
            // GetMinIndex..GetMaxIndex (inclusive) must be valid indexes into it.
            enclosure.phraseList = ((Text)text).ToPhraseList();
            enclosure.probabilityThreshld = probabilityThreshld;
            // These are shared scratch variables. startPhrase carries the chosen phrase index from
            // each branch into the common bookkeeping after it.
            int startPhrase = 0, endIndex, recNextStart;
            bool processed;

            var recommendations = new List<int>();
            var alreadyPickedValues = new HashSet<string>();
            List<KeyValuePair<int, double>> sorted = new List<KeyValuePair<int, double>>();

            // Phrases already assigned only contribute their field name, so that field is not
            // offered again. Unassigned phrases become candidates in ascending index order, and
            // later passes rely on that order.
            for (int phraseIndex = GetMinIndex(range); phraseIndex <= GetMaxIndex(range); phraseIndex++)
            {
                if (IsPhraseAssigned(enclosure.phraseList[phraseIndex]))
                    alreadyPickedValues.Add((string)GetAssignedField(enclosure.phraseList[phraseIndex]));
                else
                    recommendations.Add(phraseIndex);
            }

            // The dictionary indexer throws KeyNotFoundException if the paragraph name has no
            // entry.
            List<string> fieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)GetParagraphName2(range)];
            enclosure.fieldSet = new HashSet<string>();
            foreach (string field in fieldList)
            {
                if (enclosure.fieldSet.Contains(field) || alreadyPickedValues.Contains(field))
                    continue;
                enclosure.fieldSet.Add(field);
            }
            // While the resource 2406 field is still open, resource 2436 is also allowed, so
            // phrases scoring best on either can become candidates. They are folded together
            // below.
            if (enclosure.fieldSet.Contains((string)GetResourceString(2406)))
                enclosure.fieldSet.Add((string)GetResourceString(2436));

            // Nothing can be assigned without at least one open field and one candidate phrase.
            if (GetHashSetCount(enclosure.fieldSet) == 0 || GetIntListCount(recommendations) == 0)
                return;

            var phraseFieldDict = new Dictionary<string, List<KeyValuePair<int, double>>>();
            foreach (int recommendation in recommendations)
            {
                // This takes the first entry passing SelectInitialField in the dictionary's
                // enumeration order. First throws InvalidOperationException if no entry passes.
                KeyValuePair<string, double> best = enclosure.phraseList[recommendation].FieldProbabilityDic.Where(enclosure.SelectInitialField).First();
                string field = best.Key;
                // A 2436 winner is grouped under 2406 but keeps its 2436 score, so the 2406 group
                // can mix scores from both keys.
                if (StringEquals(field, GetResourceString(2436)))
                {
                    field = (string)GetResourceString(2406);
                    if (!phraseFieldDict.ContainsKey(field))
                        phraseFieldDict.Add(field, new List<KeyValuePair<int, double>>());
                    phraseFieldDict[field].Add(new KeyValuePair<int, double>(recommendation, enclosure.phraseList[recommendation].FieldProbabilityDic[(string)GetResourceString(2436)]));
                }
                else
                {
                    if (!phraseFieldDict.ContainsKey(field))
                        phraseFieldDict.Add(field, new List<KeyValuePair<int, double>>());
                    phraseFieldDict[field].Add(new KeyValuePair<int, double>(recommendation, enclosure.phraseList[recommendation].FieldProbabilityDic[field]));
                }
            }

            // Assign the stuff with highest probability only if it is not already assigned.
            foreach (string key in phraseFieldDict.Keys)
            {
                // processed is reset per key. The shared bookkeeping at the end of the loop runs
                // only when a branch sets it.
                processed = false;
                // School: after a descending sort, the first pair at or above the threshold wins
                // and the break keeps only one. For example, scores 0.4, 0.7, 0.6 with threshold
                // 0.5 sort to 0.7, 0.6, 0.4, and the 0.7 phrase is used.
                if (StringEquals(key, GetResourceString(1982)))
                {
                    // Sort descending
                    if (GetScoredPairCount(phraseFieldDict[key]) > 1)
                        phraseFieldDict[key].Sort((a, b) => b.Value.CompareTo(a.Value));
                    foreach (var pair in phraseFieldDict[key])
                    {
                        // The negated >= also skips NaN scores, because any comparison with NaN is
                        // false.
                        if (!(pair.Value >= probabilityThreshld))
                            continue;
                        startPhrase = pair.Key;
                        SetEducationSchool(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                        processed = true;
                        // Mapped phrases are recorded only for ranges without a pattern.
                        // Dictionary.Add throws if that phrase index is already present.
                        if (paragraphRange.ParagraphPattern == null)
                        {
                            if (paragraphRange.PatternMappedPhrases == null)
                                paragraphRange.PatternMappedPhrases = new Dictionary<int, string>();
                            paragraphRange.PatternMappedPhrases.Add(startPhrase, key);
                        }
                        break;
                    }
                }
                else if (StringEquals(key, GetResourceString(2406)))
                {
                    // Majors are resolved once the other fields are placed.
                }
                else if (StringEquals(key, GetResourceString(2420)))
                {
                    // Sort descending
                    if (GetScoredPairCount(phraseFieldDict[key]) > 1)
                        phraseFieldDict[key].Sort((a, b) => b.Value.CompareTo(a.Value));
                    foreach (var pair in phraseFieldDict[key])
                    {
                        if (!(pair.Value >= probabilityThreshld))
                            continue;
                        startPhrase = pair.Key;
                        SetEducationDegree(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                        processed = true;
                        if (paragraphRange.ParagraphPattern == null)
                        {
                            if (paragraphRange.PatternMappedPhrases == null)
                                paragraphRange.PatternMappedPhrases = new Dictionary<int, string>();
                            paragraphRange.PatternMappedPhrases.Add(startPhrase, key);
                        }
                        break;
                    }
                }
                else if (StringEquals(key, GetResourceString(634)))
                {
                    // Dates are not sorted, so pairs come in ascending phrase index. The first
                    // qualifying date fills an empty start date and is booked inline, leaving
                    // processed false so it is not booked twice. A later one fills an empty end
                    // date only when the group has more than one pair. For example, dates at
                    // phrases 5 (0.8) and 9 (0.7) give start 5 and end 9.
                    foreach (var pair in phraseFieldDict[key])
                    {
                        if (pair.Value < probabilityThreshld)
                            continue;
                        // If the model already holds a start date, the first qualifying pair goes
                        // straight to the end-date check.
                        if (IsEmptyText(GetEducationStartDate(GetEduInfo(model))))
                        {
                            startPhrase = pair.Key;
                            SetRawEduStartingDate(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                            recommendations.Remove(startPhrase);
                            enclosure.fieldSet.Remove(key);
                            SetAssigned(enclosure.phraseList[startPhrase], true);
                            SetAssignedField(enclosure.phraseList[startPhrase], key);
                            continue;
                        }
                        if (!IsEmptyText(GetEducationEndDate(GetEduInfo(model))) || GetScoredPairCount(phraseFieldDict[key]) <= 1)
                            continue;
                        startPhrase = pair.Key;
                        processed = true;
                        SetRawEduEndingDate(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                        break;
                    }
                }
                else
                {
                    // Sort descending
                    if (GetScoredPairCount(phraseFieldDict[key]) > 1)
                        phraseFieldDict[key].Sort((a, b) => b.Value.CompareTo(a.Value));
                    foreach (var pair in phraseFieldDict[key])
                    {
                        if (!(pair.Value >= probabilityThreshld))
                            continue;
                        // processed takes SetFieldContent's result, so a refused value leaves the
                        // phrase unassigned and the field open for the second pass.
                        processed = BackTrackingResumeBuildHelper.SetFieldContent(model, key, GetTrimContent(enclosure.phraseList[pair.Key]), true);
                        startPhrase = pair.Key;
                        break;
                    }
                }
                // Removing the phrase and the field here keeps the second pass from reusing
                // either.
                if (processed)
                {
                    recommendations.Remove(startPhrase);
                    enclosure.fieldSet.Remove(key);
                    SetAssigned(enclosure.phraseList[startPhrase], true);
                    SetAssignedField(enclosure.phraseList[startPhrase], key);
                }
            }

            // The major is resolved after the other fields so that their recorded positions in
            // PatternMappedPhrases can steer the choice.
            if (phraseFieldDict.Keys.Contains((string)GetResourceString(2406)))
            {
                ClearScores(sorted);
                sorted = phraseFieldDict[(string)GetResourceString(2406)].Where(enclosure.IsMajorAnchorCandidate).ToList();
                if (GetScoredPairCount(sorted) > 0)
                {
                    // A single surviving candidate is taken directly, even when mapped phrases
                    // exist.
                    if (GetScoredPairCount(sorted) == 1)
                    {
                        var item = sorted[0];
                        startPhrase = item.Key;
                    }
                    else if (paragraphRange.PatternMappedPhrases != null && GetDictionaryCount(paragraphRange.PatternMappedPhrases) != 0)
                    {
                        // This picks the candidate with the smallest sum of distances to all
                        // mapped phrases, and strict < keeps the earlier pair on ties. For
                        // example, with mapped phrases 3 and 10, candidate 4 scores 1+6=7 and
                        // candidate 12 scores 9+2=11, so 4 wins.
                        recNextStart = int.MaxValue;
                        endIndex = 0;
                        foreach (var pair in sorted)
                        {
                            startPhrase = 0;
                            foreach (int phraseIdx in paragraphRange.PatternMappedPhrases.Keys)
                            {
                                startPhrase += AbsoluteValue(pair.Key - phraseIdx);
                            }
                            if (startPhrase < recNextStart)
                            {
                                endIndex = pair.Key;
                                recNextStart = startPhrase;
                            }
                        }
                        startPhrase = endIndex;
                    }
                    else
                    {
                        // With no mapped phrases, the earliest candidate by phrase index is taken.
                        startPhrase = sorted.Min(p => p.Key);
                    }
                    SetEducationMajor(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                    recommendations.Remove(startPhrase);
                    // Both keys are closed so the second pass cannot place a second major through
                    // the alternate key.
                    enclosure.fieldSet.Remove((string)GetResourceString(2406));
                    enclosure.fieldSet.Remove((string)GetResourceString(2436));
                    SetAssigned(enclosure.phraseList[startPhrase], true);
                    SetAssignedField(enclosure.phraseList[startPhrase], GetResourceString(2406));
                    if (paragraphRange.ParagraphPattern == null)
                    {
                        if (paragraphRange.PatternMappedPhrases == null)
                            paragraphRange.PatternMappedPhrases = new Dictionary<int, string>();
                        paragraphRange.PatternMappedPhrases.Add(startPhrase, (string)GetResourceString(2406));
                    }
                }
            }

            // This is the same early exit as before, now applied to whatever the first pass left
            // open.
            if (GetHashSetCount(enclosure.fieldSet) == 0 || GetIntListCount(recommendations) == 0)
                return;

            ClearSectionScores(phraseFieldDict);
            // Remaining candidates are grouped by the first entry passing SelectRemainingField.
            // Unlike the first pass, 2436 is not folded into 2406 here.
            foreach (int recommendation in recommendations)
            {
                // As in the first pass, First throws if no entry passes the filter.
                KeyValuePair<string, double> best = enclosure.phraseList[recommendation].FieldProbabilityDic.Where(enclosure.SelectRemainingField).First();
                string field = best.Key;
                if (!phraseFieldDict.ContainsKey(field))
                    phraseFieldDict.Add(field, new List<KeyValuePair<int, double>>());
                phraseFieldDict[field].Add(new KeyValuePair<int, double>(recommendation, enclosure.phraseList[recommendation].FieldProbabilityDic[field]));
            }

            // Assign whatever we got.
            foreach (string key in phraseFieldDict.Keys)
            {
                processed = false;
                // Second-pass dates ignore the threshold and no longer need more than one pair for
                // an end date. The start date uses untrimmed GetPhraseContent, while the end date
                // uses trimmed content.
                if (StringEquals(key, GetResourceString(634)))
                {
                    foreach (var pair in phraseFieldDict[key])
                    {
                        if (IsEmptyText(GetEducationStartDate(GetEduInfo(model))))
                        {
                            startPhrase = pair.Key;
                            SetRawEduStartingDate(GetEduInfo(model), GetPhraseContent(enclosure.phraseList[startPhrase]));
                            recommendations.Remove(startPhrase);
                            enclosure.fieldSet.Remove(key);
                            SetAssigned(enclosure.phraseList[startPhrase], true);
                            SetAssignedField(enclosure.phraseList[startPhrase], key);
                            continue;
                        }
                        if (!IsEmptyText(GetEducationEndDate(GetEduInfo(model))))
                            continue;
                        startPhrase = pair.Key;
                        processed = true;
                        SetRawEduEndingDate(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                        break;
                    }
                }
                else if (StringEquals(key, GetResourceString(2406)))
                {
                    // The major is chosen among IsMajorCandidate pairs by the same distance rule,
                    // but without the single-candidate shortcut; a lone candidate still wins
                    // because its sum is below int.MaxValue. Unlike the first pass, this choice is
                    // not added to PatternMappedPhrases.
                    var sub = phraseFieldDict[key].Where(enclosure.IsMajorCandidate);
                    // With no eligible pair, continue skips the bookkeeping, so the field stays
                    // open.
                    if (sub.Count() == 0) continue;

                    if (paragraphRange.PatternMappedPhrases != null && GetDictionaryCount(paragraphRange.PatternMappedPhrases) > 0)
                    {
                        recNextStart = int.MaxValue;
                        endIndex = 0;
                        foreach (var pair in sub)
                        {
                            startPhrase = 0;
                            foreach (int phraseIdx in paragraphRange.PatternMappedPhrases.Keys)
                            {
                                startPhrase += AbsoluteValue(pair.Key - phraseIdx);
                            }

                            if (startPhrase < recNextStart)
                            {
                                endIndex = pair.Key;
                                recNextStart = startPhrase;
                            }
                        }
                        startPhrase = endIndex;
                    }
                    else
                    {
                        startPhrase = sub.Min(p => p.Key);
                    }

                    processed = true;
                    SetEducationMajor(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                }
                else if (StringEquals(key, GetResourceString(1982)))
                {
                    foreach (var pair in phraseFieldDict[key])
                    {
                        // School is accepted only when ContainsSchoolPhrase returns non-null. The
                        // first such phrase in index order wins, with no score check.
                        if (ContainsSchoolPhrase(GetTrimContent(enclosure.phraseList[pair.Key])) == null) continue;
                        processed = true;
                        startPhrase = pair.Key;
                        SetEducationSchool(GetEduInfo(model), GetTrimContent(enclosure.phraseList[startPhrase]));
                        break;
                    }
                }
                else if (StringEquals(key, GetResourceString(2420)))
                {
                    foreach (var pair in phraseFieldDict[key])
                    {
                        // The model receives the string CheckContainsDegree returns, not the
                        // phrase text itself.
                        string degrees = (string)CheckContainsDegree(GetTrimContent(enclosure.phraseList[pair.Key]));
                        if (degrees == null) continue;
                        processed = true;
                        startPhrase = pair.Key;
                        SetEducationDegree(GetEduInfo(model), degrees);
                        break;
                    }
                }
                else
                {
                    // Sort descending
                    if (GetScoredPairCount(phraseFieldDict[key]) > 1)
                        phraseFieldDict[key].Sort((a, b) => b.Value.CompareTo(a.Value));

                    // The highest-scoring pair is taken without a threshold. processed is set
                    // whatever SetFieldContent returns, so the phrase is always marked assigned.
                    var item = phraseFieldDict[key][0];
                    startPhrase = item.Key;
                    processed = true;

                    BackTrackingResumeBuildHelper.SetFieldContent(model, key, GetPhraseContent(enclosure.phraseList[startPhrase]), true);
                }
                if (processed)
                {
                    recommendations.Remove(startPhrase);
                    enclosure.fieldSet.Remove(key);
                    SetAssigned(enclosure.phraseList[startPhrase], true);
                    SetAssignedField(enclosure.phraseList[startPhrase], key);
                }
            }

            // A single date is taken as the ending date.
            if (GetEducationEndDate(GetEduInfo(model)) == null && GetEducationStartDate(GetEduInfo(model)) != null)
            {
                // These are plain null checks, so an empty end date does not count as missing
                // here. For example, a start of "2015" with a null end becomes an end of "2015"
                // and a null start.
                SetRawEduEndingDate(GetEduInfo(model), GetEducationStartDate(GetEduInfo(model)));
                SetRawEduStartingDate(GetEduInfo(model), null);
            }
        }
    }
}
