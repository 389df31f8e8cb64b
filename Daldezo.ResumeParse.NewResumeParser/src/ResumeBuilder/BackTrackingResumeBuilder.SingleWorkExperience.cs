/*
 * Fills one work-experience entry of a resume model from the phrases in one paragraph range. The
 * stages share two collections: a set of field names still wanted and a list of phrase indices not
 * yet assigned. First, key phrases that meet the probability threshold are paired with the phrase
 * right after them. Next, the best remaining candidate phrase is picked for each wanted field.
 * Then job-description and achievement text is cut from the raw text after its key phrase. If no
 * description was found, an unassigned run of phrases at the end of the range becomes the
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    internal partial class BackTrackingResumeBuilder
    {
        /// <summary>
        /// The model, range and text arrive as object and are handled only through helper calls,
        /// except that text is cast to Text. Phrase indices come from the range's inclusive bounds
        /// GetMinIndex and GetMaxIndex. Each stage updates the model's work-experience info or key,
        /// and the phrases' assigned state. A later stage therefore sees what earlier stages
        /// claimed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignSingleWorkExperienceByBestMatchResolution(
            object model, object range, object text, double probabilityThreshld
            )
        {
            Daldezo.ResumeParse.Common.ParseModel.Text parsedText = (Daldezo.ResumeParse.Common.ParseModel.Text)text;

            // Every index used below, including index + 1 lookups, points into this list. So the
            // range bounds must lie inside it.
            IList<Phrase> phraseList = parsedText.ToPhraseList();

            // Unassigned indices are added in ascending order and later only removed. Candidate
            // lists built from this list therefore keep the order of the phrases in the range.
            List<int> unassignedIndices = new List<int>();

            // Holds field names already claimed by phrases in the range, so those fields are not
            // looked for again.
            HashSet<string> assignedFields = new HashSet<string>();

            // Both bounds are inclusive. Each phrase in the range either adds its field to
            // assignedFields or its index to unassignedIndices.
            for (int j = GetMinIndex(range); j <= GetMaxIndex(range); j++)
            {
                if (IsPhraseAssigned(phraseList[j]))
                {
                    assignedFields.Add((string)GetAssignedField(phraseList[j]));
                }
                else
                {
                    unassignedIndices.Add(j);
                }
            }

            // The list is copied so that Remove below does not change the shared entry in
            // SubParagraphFieldListDic for this paragraph name.
            List<string> subFields = new List<string>(ParagraphFieldHelper.SubParagraphFieldListDic[(string)GetParagraphName2(range)]);
            subFields.Remove((string)GetResourceString(634));

            // Keeps only the paragraph's sub-fields that no phrase in the range has claimed. The
            // set also drops duplicates from the sub-field list.
            HashSet<string> fieldSet = new HashSet<string>();
            foreach (string field in subFields)
            {
                if (!fieldSet.Contains(field) && !assignedFields.Contains(field))
                {
                    fieldSet.Add(field);
                }
            }

            // When a field is wanted, its companion field is added too. In the candidate stage a
            // phrase labelled with the companion is counted as a candidate for the main field
            // (1982 for 1814, 1314 for 1998, 2018 for 1832).
            if (fieldSet.Contains((string)GetResourceString(1814)))
            {
                fieldSet.Add((string)GetResourceString(1982));
            }
            if (fieldSet.Contains((string)GetResourceString(1998)))
            {
                fieldSet.Add((string)GetResourceString(1314));
            }
            if (fieldSet.Contains((string)GetResourceString(1832)))
            {
                fieldSet.Add((string)GetResourceString(2018));
            }
            // Field 1832 is the value tag for both the job title and the direct-report value. It
            // stays wanted while either of the two is still null, even if a phrase in the range
            // already claimed it.
            if (GetRawDirectReportTo(GetWorkExpInfo(model)) == null || GetRawJobTitle(GetWorkExpInfo(model)) == null)
            {
                fieldSet.Add((string)GetResourceString(1832));
            }

            // No field left to fill, or no unassigned phrase to fill it from, ends the method
            // before any stage runs.
            if (GetHashSetCount(fieldSet) == 0)
            {
                return;
            }
            if (GetIntListCount(unassignedIndices) == 0)
            {
                return;
            }

            #region key/value pairs
            List<int> consumedIndices = new List<int>();
            fieldSet.Remove((string)GetResourceString(2056));

            // Both stay -1 when no description or achievement key is found. If several keys match,
            // the last one in the range wins because each match overwrites the index.
            int descriptionKeyIndex = -1;
            int achievementKeyIndex = -1;
            // The same limit of 25 characters is checked against untrimmed content in the company
            // pairing and against trimmed content in the candidate stage.
            int maxFieldLength = 25;

            foreach (int index in unassignedIndices)
            {
                Phrase phrase = phraseList[index];
                string fieldName = (string)GetFieldName(phrase);

                // Written as a negated >= so that a NaN probability is also skipped.
                if (!(GetFieldProbability(phrase) >= probabilityThreshld))
                {
                    continue;
                }
                // A phrase is handled as a key only if its field name contains the marker from
                // resource 542 and the field is still wanted.
                if (!TextContains(fieldName, GetResourceString(542)))
                {
                    continue;
                }
                if (!fieldSet.Contains(fieldName))
                {
                    continue;
                }

                // For each key type, a key that is already set on the model is skipped. Otherwise
                // the key text is stored, its field is removed from fieldSet and its index is
                // queued for removal. The following phrase in the range may then be taken as the
                // value.
                if (StringEquals(fieldName, GetResourceString(1852)))
                {
                    if (GetKeyJobTitle(GetWorkExpKey(model)) != null)
                    {
                        continue;
                    }
                    SetKeyJobTitle(GetWorkExpKey(model), GetTrimContent(phrase));
                    fieldSet.Remove(fieldName);
                    consumedIndices.Add(index);
                    SetAssignedField(phrase, fieldName);

                    // The value phrase must lie inside the range. A key on the last phrase of the
                    // range gets no value.
                    if (index + 1 > GetMaxIndex(range))
                    {
                        continue;
                    }
                    Phrase nextPhrase = phraseList[index + 1];
                    object nextFieldName = GetFieldName(nextPhrase);
                    // The next phrase is rejected as a value if its field name contains the key
                    // marker (so it is itself a key), equals field 634, or contains 2218 or 2244.
                    if (TextContains(nextFieldName, GetResourceString(542))
                        || !IsTextDifferent(nextFieldName, GetResourceString(634))
                        || TextContains(nextFieldName, GetResourceString(2218))
                        || TextContains(nextFieldName, GetResourceString(2244)))
                    {
                        continue;
                    }
                    SetRawJobTitle(GetWorkExpInfo(model), GetTrimContent(nextPhrase));
                    SetAssignedField(nextPhrase, GetResourceString(1832));
                    consumedIndices.Add(index + 1);
                    // Unlike the key phrase, the value phrase is also flagged as assigned. That
                    // makes later scans, such as the description range and the fallback run, stop
                    // at it.
                    SetAssigned(nextPhrase, true);
                    // Field 1832 is only dropped once both the job title and the direct-report
                    // value are present, since the same tag serves both.
                    if (GetRawDirectReportTo(GetWorkExpInfo(model)) != null)
                    {
                        fieldSet.Remove((string)GetResourceString(1832));
                    }
                }
                else if (StringEquals(fieldName, GetResourceString(2120)))
                {
                    if (GetKeyNumberOfSubordinates(GetWorkExpKey(model)) != null)
                    {
                        continue;
                    }
                    SetKeyNumberOfSubordinates(GetWorkExpKey(model), GetTrimContent(phrase));
                    fieldSet.Remove(fieldName);
                    consumedIndices.Add(index);
                    SetAssignedField(phrase, fieldName);

                    if (index + 1 > GetMaxIndex(range))
                    {
                        continue;
                    }
                    Phrase nextPhrase = phraseList[index + 1];
                    if (!IsTextDifferent(GetFieldName(nextPhrase), GetResourceString(634)))
                    {
                        continue;
                    }
                    // A subordinate value is accepted only if its trimmed text is under 15
                    // characters and contains a number. For example, a short phrase with a digit
                    // passes, while a long sentence is left for later stages.
                    if (GetTextLength(GetTrimContent(nextPhrase)) >= 15 || !ContainsNumber(GetTrimContent(nextPhrase)))
                    {
                        continue;
                    }
                    SetRawSubordinates(GetWorkExpInfo(model), GetTrimContent(nextPhrase));
                    SetAssignedField(nextPhrase, GetResourceString(2056));
                    consumedIndices.Add(index + 1);
                    SetAssigned(nextPhrase, true);
                }
                else if (StringEquals(fieldName, GetResourceString(1944)))
                {
                    // The description key is only recorded here, and its field stays in fieldSet.
                    // The text after it is taken after the candidate stage, once other phrases in
                    // the range have been assigned.
                    descriptionKeyIndex = index;
                }
                else if (StringEquals(fieldName, GetResourceString(2168)))
                {
                    if (GetKeyCompany(GetWorkExpKey(model)) != null)
                    {
                        continue;
                    }
                    SetKeyCompany(GetWorkExpKey(model), GetTrimContent(phrase));
                    fieldSet.Remove(fieldName);
                    consumedIndices.Add(index);
                    SetAssignedField(phrase, fieldName);

                    if (index + 1 > GetMaxIndex(range))
                    {
                        continue;
                    }
                    Phrase nextPhrase = phraseList[index + 1];
                    // The company value is checked on its untrimmed length, unlike the trimmed
                    // checks elsewhere. It must also read as company or school text.
                    if (GetTextLength(GetPhraseContent(nextPhrase)) >= maxFieldLength)
                    {
                        continue;
                    }
                    if (!IsCompanyText(GetTrimContent(nextPhrase)) && !IsSchoolText(GetTrimContent(nextPhrase)))
                    {
                        continue;
                    }
                    SetRawCompany(GetWorkExpInfo(model), GetTrimContent(nextPhrase));
                    SetAssignedField(nextPhrase, GetResourceString(1814));
                    consumedIndices.Add(index + 1);
                    SetAssigned(nextPhrase, true);
                    fieldSet.Remove((string)GetResourceString(1814));
                }
                else if (StringEquals(fieldName, GetResourceString(1878)))
                {
                    if (GetKeyDirectReport(GetWorkExpKey(model)) != null)
                    {
                        continue;
                    }
                    SetKeyDirectReport(GetWorkExpKey(model), GetTrimContent(phrase));
                    fieldSet.Remove(fieldName);
                    consumedIndices.Add(index);
                    SetAssignedField(phrase, fieldName);

                    if (index + 1 > GetMaxIndex(range))
                    {
                        continue;
                    }
                    Phrase nextPhrase = phraseList[index + 1];
                    object nextFieldName = GetFieldName(nextPhrase);
                    if (TextContains(nextFieldName, GetResourceString(542))
                        || !IsTextDifferent(nextFieldName, GetResourceString(634))
                        || TextContains(nextFieldName, GetResourceString(2218))
                        || TextContains(nextFieldName, GetResourceString(2244)))
                    {
                        continue;
                    }
                    SetRawDirectReportTo(GetWorkExpInfo(model), GetTrimContent(nextPhrase));
                    SetAssignedField(nextPhrase, GetResourceString(1832));
                    consumedIndices.Add(index + 1);
                    SetAssigned(nextPhrase, true);
                    if (GetRawJobTitle(GetWorkExpInfo(model)) != null)
                    {
                        fieldSet.Remove((string)GetResourceString(1832));
                    }
                }
                else if (StringEquals(fieldName, GetResourceString(1912)))
                {
                    // Recorded like the description key. The achievement text is cut later, in the
                    // block after the description.
                    achievementKeyIndex = index;
                }
                else if (StringEquals(fieldName, GetResourceString(2084)))
                {
                    if (GetKeyMonthlySalary(GetWorkExpKey(model)) != null)
                    {
                        continue;
                    }
                    SetKeyMonthlySalary(GetWorkExpKey(model), GetTrimContent(phrase));
                    fieldSet.Remove(fieldName);
                    consumedIndices.Add(index);
                    SetAssignedField(phrase, fieldName);

                    if (index + 1 > GetMaxIndex(range))
                    {
                        continue;
                    }
                    Phrase nextPhrase = phraseList[index + 1];
                    object nextFieldName = GetFieldName(nextPhrase);
                    // Unlike the other pairings, the salary value does not exclude a next phrase
                    // whose field name contains the key marker. It must still look like currency
                    // or contain a number.
                    if (!IsTextDifferent(nextFieldName, GetResourceString(634))
                        || TextContains(nextFieldName, GetResourceString(2218))
                        || TextContains(nextFieldName, GetResourceString(2244)))
                    {
                        continue;
                    }
                    if (!IsCurrencyText(GetTrimContent(nextPhrase)) && !ContainsNumber(GetTrimContent(nextPhrase)))
                    {
                        continue;
                    }
                    SetRawSalary(GetWorkExpInfo(model), GetTrimContent(nextPhrase));
                    SetAssignedField(nextPhrase, GetResourceString(660));
                    consumedIndices.Add(index + 1);
                    SetAssigned(nextPhrase, true);
                    fieldSet.Remove((string)GetResourceString(660));
                }
                else if (StringEquals(fieldName, GetResourceString(2192)))
                {
                    if (GetKeyLocation(GetWorkExpKey(model)) != null)
                    {
                        continue;
                    }
                    SetKeyLocation(GetWorkExpKey(model), GetTrimContent(phrase));
                    fieldSet.Remove(fieldName);
                    consumedIndices.Add(index);
                    SetAssignedField(phrase, fieldName);

                    if (index + 1 > GetMaxIndex(range))
                    {
                        continue;
                    }
                    Phrase nextPhrase = phraseList[index + 1];
                    object nextFieldName = GetFieldName(nextPhrase);
                    if (TextContains(nextFieldName, GetResourceString(542))
                        || !IsTextDifferent(nextFieldName, GetResourceString(634))
                        || TextContains(nextFieldName, GetResourceString(2218))
                        || TextContains(nextFieldName, GetResourceString(2244)))
                    {
                        continue;
                    }
                    SetRawLocation(GetWorkExpInfo(model), GetTrimContent(nextPhrase));
                    SetAssignedField(nextPhrase, GetResourceString(1998));
                    consumedIndices.Add(index + 1);
                    SetAssigned(nextPhrase, true);
                    fieldSet.Remove((string)GetResourceString(1998));
                }
            }

            // Removal happens after the loop because changing unassignedIndices while enumerating
            // it with foreach would throw.
            foreach (int index in consumedIndices)
            {
                unassignedIndices.Remove(index);
            }
            #endregion

            if (GetHashSetCount(fieldSet) == 0)
            {
                return;
            }
            if (GetIntListCount(unassignedIndices) == 0)
            {
                return;
            }

            #region candidates per field
            // Maps each wanted field to its candidate phrases as (phrase index, probability)
            // pairs, kept in range order.
            Dictionary<string, List<KeyValuePair<int, double>>>
                fieldCandidates = new Dictionary<string, List<KeyValuePair<int, double>>>();

            foreach (int index in unassignedIndices)
            {
                Dictionary<string, double> probabilities = phraseList[index].FieldProbabilityDic;
                // Takes the first entry in the phrase's probability dictionary whose key is still
                // wanted, in the dictionary's enumeration order rather than by highest
                // probability. First throws when no key of the dictionary is in fieldSet.
                string fieldName = probabilities.Where(pair => fieldSet.Contains(pair.Key)).First().Key;
                string candidateField = fieldName;

                // Companion labels are mapped to their main field. A phrase labelled 2018 only
                // becomes a 1832 candidate when its trimmed text ends with resource 2296 or 2302.
                // Otherwise it is dropped from the candidates.
                if (StringEquals(fieldName, GetResourceString(2018)))
                {
                    if (!TextEndsWith(GetTrimContent(phraseList[index]), GetResourceString(2296))
                        && !TextEndsWith(GetTrimContent(phraseList[index]), GetResourceString(2302)))
                    {
                        continue;
                    }
                    candidateField = (string)GetResourceString(1832);
                }
                else if (StringEquals(fieldName, GetResourceString(1314)))
                {
                    candidateField = (string)GetResourceString(1998);
                }
                else if (StringEquals(fieldName, GetResourceString(1982)))
                {
                    candidateField = (string)GetResourceString(1814);
                }
                else if (StringEquals(fieldName, GetResourceString(2276)))
                {
                    candidateField = (string)GetResourceString(660);
                }

                if (!fieldCandidates.ContainsKey(candidateField))
                {
                    fieldCandidates.Add(candidateField, new List<KeyValuePair<int, double>>());
                }
                // The probability stored is the one for the phrase's own label, not for the field
                // it was mapped to.
                fieldCandidates[candidateField].Add(new KeyValuePair<int, double>(index, probabilities[fieldName]));
            }
            #endregion

            #region best match per field
            // A job-title candidate whose trimmed text ends with one of these seven characters is
            // rejected.
            List<char> invalidTitleEndings = new List<char>() { '处', '办', '门', '部', '室', '组', '店' };

            // Shared by all fields. It is only read when matched is true, and each match sets it
            // first.
            int matchedIndex = 0;

            foreach (string field in fieldCandidates.Keys)
            {
                bool matched = false;

                if (StringEquals(field, GetResourceString(1832)))
                {
                    foreach (KeyValuePair<int, double> candidate in fieldCandidates[field])
                    {
                        if (!(candidate.Value >= probabilityThreshld))
                        {
                            continue;
                        }
                        if (invalidTitleEndings.Contains(((string)GetTrimContent(phraseList[candidate.Key])).Last()))
                        {
                            continue;
                        }
                        if (GetTextLength(GetTrimContent(phraseList[candidate.Key])) >= maxFieldLength)
                        {
                            continue;
                        }
                        matchedIndex = candidate.Key;
                        SetRawJobTitle(GetWorkExpInfo(model), GetPhraseContent(phraseList[matchedIndex]));
                        matched = true;
                        break;
                    }
                }
                else if (StringEquals(field, GetResourceString(1814)))
                {
                    foreach (KeyValuePair<int, double> candidate in fieldCandidates[field])
                    {
                        if (!(candidate.Value >= probabilityThreshld))
                        {
                            continue;
                        }
                        if (GetTextLength(GetTrimContent(phraseList[candidate.Key])) >= maxFieldLength)
                        {
                            continue;
                        }
                        if (!IsCompanyText(GetTrimContent(phraseList[candidate.Key])))
                        {
                            continue;
                        }
                        matchedIndex = candidate.Key;
                        SetRawCompany(GetWorkExpInfo(model), GetTrimContent(phraseList[matchedIndex]));
                        matched = true;
                        break;
                    }

                    // When no candidate passes the company-text test, the first candidate in range
                    // order is still used if it is short enough and meets the threshold. The list
                    // has at least one entry, because a list is only created when a pair is added.
                    if (!matched)
                    {
                        KeyValuePair<int, double> first = fieldCandidates[field][0];
                        if (GetTextLength(GetTrimContent(phraseList[first.Key])) < maxFieldLength
                            && first.Value >= probabilityThreshld)
                        {
                            matchedIndex = first.Key;
                            SetRawCompany(GetWorkExpInfo(model), GetTrimContent(phraseList[matchedIndex]));
                            matched = true;
                        }
                    }
                }
                else if (StringEquals(field, GetResourceString(1998)))
                {
                    foreach (KeyValuePair<int, double> candidate in fieldCandidates[field])
                    {
                        if (!(candidate.Value >= probabilityThreshld))
                        {
                            continue;
                        }
                        // A location is accepted only if its trimmed text is under 7 characters.
                        // The first candidate in range order that passes wins.
                        if (GetTextLength(GetTrimContent(phraseList[candidate.Key])) < 7)
                        {
                            matchedIndex = candidate.Key;
                            SetRawLocation(GetWorkExpInfo(model), GetTrimContent(phraseList[matchedIndex]));
                            matched = true;
                            break;
                        }
                    }
                }
                else if (StringEquals(field, GetResourceString(634)))
                {
                    foreach (KeyValuePair<int, double> candidate in fieldCandidates[field])
                    {
                        if (candidate.Value < probabilityThreshld)
                        {
                            continue;
                        }

                        // The first candidate above the threshold fills an empty starting date and
                        // is assigned right here. Matched stays false so the shared bookkeeping
                        // below does not run a second time. The loop then continues, letting a
                        // later candidate become the ending date.
                        if (IsEmptyText(GetRawStartingDate(GetWorkExpInfo(model))))
                        {
                            matchedIndex = candidate.Key;
                            matched = false;
                            SetRawStartingDate(GetWorkExpInfo(model), GetTrimContent(phraseList[matchedIndex]));
                            unassignedIndices.Remove(matchedIndex);
                            fieldSet.Remove(field);
                            SetAssigned(phraseList[matchedIndex], true);
                            SetAssignedField(phraseList[matchedIndex], field);
                            continue;
                        }

                        if (!IsEmptyText(GetRawEndingDate(GetWorkExpInfo(model))))
                        {
                            continue;
                        }
                        // An ending date is only set when the field has more than one scored
                        // candidate and the ending date is still empty. A single date phrase
                        // therefore only ever becomes the starting date.
                        if (GetScoredPairCount(fieldCandidates[field]) <= 1)
                        {
                            continue;
                        }
                        matchedIndex = candidate.Key;
                        matched = true;
                        SetRawEndingDate(GetWorkExpInfo(model), GetTrimContent(phraseList[matchedIndex]));
                        break;
                    }
                }
                else
                {
                    // Other fields are written through SetFieldContent. Only the first candidate
                    // that passes the threshold and length checks is tried, and the loop stops
                    // whether or not SetFieldContent accepts it.
                    foreach (KeyValuePair<int, double> candidate in fieldCandidates[field])
                    {
                        if (!(candidate.Value >= probabilityThreshld))
                        {
                            continue;
                        }
                        if (GetTextLength(GetTrimContent(phraseList[candidate.Key])) >= maxFieldLength)
                        {
                            continue;
                        }
                        matched = BackTrackingResumeBuildHelper.SetFieldContent(model, field, (string)GetTrimContent(phraseList[candidate.Key]), false);
                        if (matched)
                        {
                            matchedIndex = candidate.Key;
                        }
                        break;
                    }
                }

                // Shared bookkeeping for a match: the phrase leaves the unassigned list, the field
                // is no longer wanted, and the phrase is flagged with its field.
                if (matched)
                {
                    unassignedIndices.Remove(matchedIndex);
                    fieldSet.Remove(field);
                    SetAssigned(phraseList[matchedIndex], true);
                    SetAssignedField(phraseList[matchedIndex], field);
                }
            }
            #endregion

            bool descriptionAssigned = false;

            // Assigned phrases with these fields do not end a description or achievement span.
            // Field 2326 is the tag given to description phrases, so a description assigned first
            // does not cut short the achievement span.
            List<string> ignorableFields = new List<string>()
            {
                (string)GetResourceString(2308),
                (string)GetResourceString(2218),
                (string)GetResourceString(2244),
                (string)GetResourceString(2326)
            };

            // Offsets below are absolute positions in this full text. Each one is a line's start
            // index plus the phrase's start within that line.
            object textContent = GetTextContent(text);

            #region job description after its key
            // A key on the last phrase of the range has no text after it, so nothing is taken.
            if (descriptionKeyIndex > -1 && descriptionKeyIndex < GetMaxIndex(range))
            {
                int descriptionEnd = GetMaxIndex(range);
                // The bound is exclusive, so the last phrase of the range never ends the span
                // itself. The default end is the range maximum. For example, with a key at 10, a
                // maximum of 20 and phrase 14 assigned to a non-ignorable field, the span is
                // phrases 11 to 13.
                for (int j = descriptionKeyIndex + 1; j < GetMaxIndex(range); j++)
                {
                    if (IsPhraseAssigned(phraseList[j]) && !ignorableFields.Contains((string)GetFieldName(phraseList[j])))
                    {
                        descriptionEnd = j - 1;
                        break;
                    }
                    // An achievement key ends the description span only when it comes after the
                    // description key.
                    if (descriptionKeyIndex < achievementKeyIndex && j == achievementKeyIndex)
                    {
                        descriptionEnd = j - 1;
                        break;
                    }
                }

                int descriptionStart = descriptionKeyIndex + 1;
                if (descriptionStart <= descriptionEnd)
                {
                    int descriptionStartOffset = GetLineStartIndex(parsedText.Lines[GetPhraseLineIndex(phraseList[descriptionStart])])
                        + GetPhraseStartIndex(phraseList[descriptionStart]);
                    int descriptionEndOffset = GetLineStartIndex(parsedText.Lines[GetPhraseLineIndex(phraseList[descriptionEnd])])
                        + GetPhraseStartIndex(phraseList[descriptionEnd])
                        + GetTextLength(GetPhraseContent(phraseList[descriptionEnd]));

                    // If the character right after the last phrase is a full stop, '.' or '。', it
                    // is taken into the span.
                    if (descriptionEndOffset < GetTextLength(textContent)
                        && (GetCharAt(textContent, descriptionEndOffset) == '.' || GetCharAt(textContent, descriptionEndOffset) == '。'))
                    {
                        descriptionEndOffset++;
                    }

                    // The substring is only taken when the offsets give a non-empty span inside
                    // the text. Otherwise the phrases stay unassigned and descriptionAssigned
                    // stays false.
                    if (descriptionStartOffset > -1
                        && descriptionEndOffset - descriptionStartOffset > 0
                        && descriptionEndOffset <= GetTextLength(textContent))
                    {
                        SetRawJobDescription(GetWorkExpInfo(model),
                            ExtractSubstring(textContent, descriptionStartOffset, descriptionEndOffset - descriptionStartOffset));

                        // Every phrase in the span is tagged 2326, including unassigned ignorable
                        // phrases the span ran over.
                        for (int k = descriptionStart; k <= descriptionEnd; k++)
                        {
                            SetAssigned(phraseList[k], true);
                            SetAssignedField(phraseList[k], GetResourceString(2326));
                            unassignedIndices.Remove(k);
                        }

                        descriptionAssigned = true;
                    }
                }
            }
            #endregion

            #region achievement after its key
            // Same steps as the description block, with the roles of the two keys swapped. The
            // phrases are tagged 2358, and descriptionAssigned is not touched.
            if (achievementKeyIndex > -1 && achievementKeyIndex < GetMaxIndex(range))
            {
                int achievementEnd = GetMaxIndex(range);
                for (int j = achievementKeyIndex + 1; j < GetMaxIndex(range); j++)
                {
                    if (IsPhraseAssigned(phraseList[j]) && !ignorableFields.Contains((string)GetFieldName(phraseList[j])))
                    {
                        achievementEnd = j - 1;
                        break;
                    }
                    if (achievementKeyIndex < descriptionKeyIndex && j == descriptionKeyIndex)
                    {
                        achievementEnd = j - 1;
                        break;
                    }
                }

                int achievementStart = achievementKeyIndex + 1;
                if (achievementStart <= achievementEnd)
                {
                    int achievementStartOffset = GetLineStartIndex(parsedText.Lines[GetPhraseLineIndex(phraseList[achievementStart])])
                        + GetPhraseStartIndex(phraseList[achievementStart]);
                    int achievementEndOffset = GetLineStartIndex(parsedText.Lines[GetPhraseLineIndex(phraseList[achievementEnd])])
                        + GetPhraseStartIndex(phraseList[achievementEnd])
                        + GetTextLength(GetPhraseContent(phraseList[achievementEnd]));

                    if (achievementEndOffset < GetTextLength(textContent)
                        && (GetCharAt(textContent, achievementEndOffset) == '.' || GetCharAt(textContent, achievementEndOffset) == '。'))
                    {
                        achievementEndOffset++;
                    }

                    if (achievementStartOffset > -1
                        && achievementEndOffset - achievementStartOffset > 0
                        && achievementEndOffset <= GetTextLength(textContent))
                    {
                        SetRawAchievement(GetWorkExpInfo(model),
                            ExtractSubstring(textContent, achievementStartOffset, achievementEndOffset - achievementStartOffset));

                        for (int k = achievementStart; k <= achievementEnd; k++)
                        {
                            SetAssigned(phraseList[k], true);
                            SetAssignedField(phraseList[k], GetResourceString(2358));
                            unassignedIndices.Remove(k);
                        }
                    }
                }
            }
            #endregion

            // The search without a key below runs only when no description was taken after a key.
            if (descriptionAssigned)
            {
                return;
            }

            #region job description without a key
            int runStart = GetMaxIndex(range) + 1;
            int runLength = 0;
            int longestRun = 0;
            int position = GetMaxIndex(range);

            for (; position >= GetMinIndex(range); position--)
            {
                if (!IsPhraseAssigned(phraseList[position]) && ignorableFields.Contains((string)GetFieldName(phraseList[position])))
                {
                    runLength++;
                    continue;
                }
                // A run is recorded when a phrase outside the run ends it. The comparison is
                // strict, so among equal-length runs the one nearest the end of the range is kept.
                // For example, in range 0 to 9 with phrases 6 to 8 in a run and 5 assigned,
                // position 5 gives runStart 6 and longestRun 3.
                if (runLength > longestRun)
                {
                    runStart = position + 1;
                    longestRun = runLength;
                }
                runLength = 0;
            }
            // Handles a run that reaches the range minimum. Here position has become minimum - 1,
            // so runStart becomes the minimum.
            if (runLength > longestRun)
            {
                runStart = position + 1;
                longestRun = runLength;
            }

            int fallbackEnd;
            if (runStart > GetMaxIndex(range))
            {
                do
                {
                    runStart--;
                }
                while (runStart >= GetMinIndex(range) && !IsPhraseAssigned(phraseList[runStart]));
                runStart++;

                fallbackEnd = GetMaxIndex(range);
            }
            else
            {
                // With a run found, the span starts as the run and is widened in both directions
                // over neighbouring unassigned phrases of any field. Each walk goes one step too
                // far and then steps back.
                fallbackEnd = runStart + longestRun - 1;

                do
                {
                    runStart--;
                }
                while (runStart >= GetMinIndex(range) && !IsPhraseAssigned(phraseList[runStart]));
                runStart++;

                do
                {
                    fallbackEnd++;
                }
                while (fallbackEnd <= GetMaxIndex(range) && !IsPhraseAssigned(phraseList[fallbackEnd]));
                fallbackEnd--;
            }

            // An empty span leaves the description unset.
            if (runStart > fallbackEnd)
            {
                return;
            }

            int fallbackStartOffset = GetLineStartIndex(parsedText.Lines[GetPhraseLineIndex(phraseList[runStart])])
                + GetPhraseStartIndex(phraseList[runStart]);
            int fallbackEndOffset = GetLineStartIndex(parsedText.Lines[GetPhraseLineIndex(phraseList[fallbackEnd])])
                + GetPhraseStartIndex(phraseList[fallbackEnd])
                + GetTextLength(GetPhraseContent(phraseList[fallbackEnd]));

            if (fallbackEndOffset < GetTextLength(textContent)
                && (GetCharAt(textContent, fallbackEndOffset) == '.' || GetCharAt(textContent, fallbackEndOffset) == '。'))
            {
                fallbackEndOffset++;
            }

            // Same bounds rule as the keyed blocks: the span must be non-empty and lie inside the
            // text, or nothing is stored.
            if (fallbackStartOffset <= -1
                || fallbackEndOffset - fallbackStartOffset <= 0
                || fallbackEndOffset > GetTextLength(textContent))
            {
                return;
            }

            SetRawJobDescription(GetWorkExpInfo(model),
                ExtractSubstring(textContent, fallbackStartOffset, fallbackEndOffset - fallbackStartOffset));

            // The phrases of the fallback span get the same 2326 tag as a keyed description.
            for (int k = runStart; k <= fallbackEnd; k++)
            {
                SetAssigned(phraseList[k], true);
                SetAssignedField(phraseList[k], GetResourceString(2326));
            }
            #endregion
        }
    }
}
