/*
 * Maps still-unassigned phrases of a parsed resume onto the fields of one paragraph. It works from
 * groups of consecutive ParagraphRange nodes that carry that paragraph's name.
 * BuildParagraphTreeMatch builds those groups, and the constructor points each group's Parent back
 * at the new instance. The matching methods walk each group's MinIndex..MaxIndex span as indices
 * into the caller's phrase list and return dictionaries from field name to phrase index. The
 * personal-info paragraph takes its own path through PersonalInfoMatch, which ends by calling
 * PersonalInfoMatch_ImportantExpand; that call sorts rangeGroupList in place by MinIndex, so later
 * calls and Pattern see the new order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using Daldezo.ResumeParse.PhraseMarker;
using System.Configuration;
using Daldezo.ResumeParse.Common.Util;

namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    /// <summary>
    /// 保存匹配树
    /// </summary>
    class ParagraphTreeMatch
    {
        #region member and property
        /// <summary>
        /// Groups owned by this instance. Each group's MinIndex..MaxIndex span, inclusive, is used
        /// as a range of indices into the phrase list passed to the matching methods.
        /// PersonalInfoMatch_ImportantExpand re-sorts this list in place by MinIndex.
        /// </summary>
        private List<ParagraphRangeGroup> rangeGroupList;
        /// <summary>
        /// Held as object but only written through the constructor and the ParagraphName setter,
        /// which both take a string, so the (string) casts every method applies before keying
        /// ParagraphFieldHelper lookups get back a string.
        /// </summary>
        private object paragraphName;
        /// <summary>
        /// Held as object but only written through Parent, whose setter takes a ResumeTreeMatch, so
        /// the getter's cast returns what was stored; nothing in this class sets it.
        /// </summary>
        private object parent;
        public string ParagraphName
        {
            get { return (string)paragraphName; }
            set { paragraphName = value; }
        }

        public ResumeTreeMatch Parent
        {
            set { parent = value; }
            get { return (ResumeTreeMatch)parent; }
        }

        #endregion

        /// <summary>
        /// Stores the given list itself, not a copy, so changes made through either reference are
        /// seen by both, including the in-place sort done by PersonalInfoMatch_ImportantExpand.
        /// Every group's Parent is set to this instance so a group can reach its owner.
        /// </summary>
        internal ParagraphTreeMatch(string paragraphName, List<ParagraphRangeGroup> rangeGroupList)
        {
            this.paragraphName = paragraphName;
            this.rangeGroupList = rangeGroupList;

            foreach (var rangeGroup in this.rangeGroupList)
            {
                rangeGroup.Parent = this;
            }
        }

        /// <summary>
        /// Returns a map from key phrase index to the index of its value phrase for the phrases
        /// inside this paragraph's groups. Only keys whose KeyValuePairMappedValue is non-negative
        /// and whose FieldName appears in the paragraph's sub-field list are kept. Example: if
        /// phrase 6 has a listed FieldName and KeyValuePairMappedValue 7, the entry 6 -&gt; 7 is
        /// added. For the personal-info paragraph, the map is then pruned by PersonalInfo_CheckKey.
        /// </summary>
        internal Dictionary<int, int> GetKeyValuePairs(IList<Phrase> phraseList)
        {

            // Every index in the groups, assigned or not, in group order. If two groups covered
            // the same index, it would appear twice and Dictionary.Add below would throw
            // ArgumentException.
            IList<int> phraseIndexList = GetAllPhraseIndexList();

            IList<string> subParagraphFieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)paragraphName];
            Dictionary<int, int> indexKeyValuePairMappedValueDic = new Dictionary<int, int>();
            for (int index = 0; index < phraseIndexList.Count; index++)
            {
                // A negative mapped value marks a phrase with no value partner, so it cannot act
                // as a key here.
                if (phraseList[phraseIndexList[index]].KeyValuePairMappedValue >= 0)
                {
                    if (subParagraphFieldList.Contains(phraseList[phraseIndexList[index]].FieldName))
                    {
                        indexKeyValuePairMappedValueDic.Add(phraseIndexList[index],
                            phraseList[phraseIndexList[index]].KeyValuePairMappedValue);
                    }
                }
            }
            // Only personal info gets the duplicate-key pruning; other paragraphs return every
            // qualifying pair.
            if ((string)paragraphName == ParagraphNames.PersonalInfo)
            {
                PersonalInfo_CheckKey(phraseList, indexKeyValuePairMappedValueDic);
            }
            return indexKeyValuePairMappedValueDic;
        }

        /// <summary>
        /// Prunes needCheckList in place so at most one "姓名" key survives and, when a usable number
        /// exists, one "手机" key. The "姓名" key kept is the one whose value phrase has the longest
        /// Content; the strict comparison keeps the earlier-enumerated key on a tie. Example: 3
        /// -&gt; 4 with value text of length 2 and 10 -&gt; 11 with length 3 keep 10 and drop 3.
        /// For "手机", the first key whose value passes ISMobilePhone is kept and every other "手机"
        /// key is dropped; if none passes, all stay.
        /// </summary>
        internal void PersonalInfo_CheckKey(IList<Phrase> phraseList, Dictionary<int, int> needCheckList)
        {
            int name_contentValue = -1;
            int name_key = -1;
            List<int> otherNameCheck = new List<int>();
            List<int> mobilePhoneCheck = new List<int>();
            List<int> mobilePhoneCheck2 = new List<int>();
            // Keys to drop are only collected during this loop and removed after it, so the
            // dictionary is not changed while it is being enumerated.
            foreach (var keyvaluepair in needCheckList)
            {
                if (phraseList[keyvaluepair.Key].FieldName.Equals("姓名"))
                {
                    if (name_contentValue < phraseList[keyvaluepair.Value].Content.Length)
                    {
                        name_contentValue = phraseList[keyvaluepair.Value].Content.Length;
                        name_key = keyvaluepair.Key;
                    }
                    otherNameCheck.Add(keyvaluepair.Key);
                }
                else if (phraseList[keyvaluepair.Key].FieldName.Equals("手机"))
                {
                    mobilePhoneCheck.Add(keyvaluepair.Key);
                    if (RegexHelper.ISMobilePhone(phraseList[keyvaluepair.Value].Content))
                    {
                        mobilePhoneCheck2.Add(keyvaluepair.Key);
                    }
                }
            }
            // With no "姓名" keys, name_key is still -1 and this Remove does nothing. Otherwise the
            // kept key is taken out of the list of keys to delete.
            otherNameCheck.Remove(name_key);
            foreach (var index in otherNameCheck)
            {
                needCheckList.Remove(index);
            }

            // Phone keys are pruned only when at least one value looked like a mobile number. A
            // paragraph whose phone values all fail that check keeps every candidate.
            if (mobilePhoneCheck2.Count != 0)
            {
                mobilePhoneCheck.Remove(mobilePhoneCheck2[0]);
                foreach (var index in mobilePhoneCheck)
                {
                    needCheckList.Remove(index);
                }
            }
        }

        /// <summary>
        /// Resolves personal-info fields for phrases in this paragraph that are still unassigned,
        /// returning field name to phrase index. It runs in stages. First comes a name-key
        /// shortcut, then a pass over candidates at or above probabilityThreshold with a content
        /// check per field. A looser 0.05 pass limited to ParagraphFieldHelper.ParserFieldDic
        /// fields follows, and finally PersonalInfoMatch_ImportantExpand handles important fields
        /// still missing. Each stage removes the fields it resolved from the working set before the
        /// next, so a field resolved in one stage is not offered again.
        /// </summary>
        internal Dictionary<string, int> PersonalInfoMatch(IList<Phrase> phraseList,
            double probabilityThreshold = 0.5)
        {
            Dictionary<string, int> resultDic = new Dictionary<string, int>();

            // Declared outside the look-ahead loop so that, after the loop, its final value tells
            // whether the loop ended by break or ran through all four positions.
            int tempInt = 0;

            //得到尚未匹配的域
            List<int> unAssignedPhraseIndexList = new List<int>();
            // Collects the field of every already-assigned phrase; those fields are treated as
            // taken and are not offered to the unassigned phrases.
            HashSet<string> uselessFieldSet = new HashSet<string>();
            foreach (var rangeGroup in rangeGroupList)
            {
                for (int phraseIndex = rangeGroup.MinIndex; phraseIndex <= rangeGroup.MaxIndex; phraseIndex++)
                {
                    if (phraseList[phraseIndex].Assigned == false)
                    {
                        unAssignedPhraseIndexList.Add(phraseIndex);
                    }
                    else
                    {
                        // AssignedField is split on every character of
                        // SpecialChar.AssignSeperator, and only the final segment is kept as the
                        // field name.
                        uselessFieldSet.Add(phraseList[phraseIndex].AssignedField.Split(SpecialChar.AssignSeperator.ToCharArray()).ToList().Last());
                    }
                }
            }

            // Candidate fields as a set, minus the taken ones; duplicates in the configured list
            // collapse to one entry.
            List<string> fieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)paragraphName];
            HashSet<string> fieldSet = new HashSet<string>();
            foreach (var field in fieldList)
            {
                if (fieldSet.Contains(field) == false && uselessFieldSet.Contains(field) == false)
                {
                    fieldSet.Add(field);
                }
            }

            // Nothing is left to fill, so an empty result is returned before any bucketing.
            if (fieldSet.Count == 0)
            {
                return resultDic;
            }

            Dictionary<string, List<KeyValuePair<int, double>>> fieldPhraseIndex2PrbDic
                = new Dictionary<string, List<KeyValuePair<int, double>>>();
 
            //得到每个Phrase匹配出的最高概率的域及对应的概率
            foreach (var index in unAssignedPhraseIndexList)
            {
                // The first entry, in the dictionary's enumeration order, whose field is still a
                // candidate becomes the phrase's field, so the result depends on that order. First
                // throws InvalidOperationException if none of the phrase's fields is a candidate.
                // Each phrase lands in exactly one bucket.
                var sortedDic = phraseList[index].FieldProbabilityDic;
                var matchedField = sortedDic.Where(pair => fieldSet.Contains(pair.Key)).First().Key;

                if (!fieldPhraseIndex2PrbDic.ContainsKey(matchedField))
                {
                    fieldPhraseIndex2PrbDic.Add(matchedField, new List<KeyValuePair<int, double>>());
                }
                // The bucket stores the phrase index together with its probability for that field.
                // Later passes compare this probability against thresholds and sort on it.
                fieldPhraseIndex2PrbDic[matchedField].Add(new KeyValuePair<int, double>(index,
                    phraseList[index].FieldProbabilityDic[matchedField]));
            }

            List<KeyValuePair<int, double>> matchedPhraseList = new List<KeyValuePair<int, double>>();

            // The name-key shortcut is tried only under three conditions: both the key and value
            // name fields are candidates, some phrase was bucketed as a name key, and no name
            // candidate reaches the threshold with non-blacklisted text.
            if (fieldSet.Contains(ResumeFieldNames.PersonNameKey) && fieldSet.Contains(ResumeFieldNames.PersonName)
                && fieldPhraseIndex2PrbDic.ContainsKey(ResumeFieldNames.PersonNameKey))
            {
                if (!fieldPhraseIndex2PrbDic.ContainsKey(ResumeFieldNames.PersonName) ||
                    fieldPhraseIndex2PrbDic[ResumeFieldNames.PersonName].Count(p => (p.Value >= probabilityThreshold &&
                        !TextPhraseMarker.IsBlackName(phraseList[p.Key].TrimContent))) <= 0)
                {
                    // Name-key candidates at or above threshold, highest probability first; only
                    // the best one is tried.
                    matchedPhraseList = fieldPhraseIndex2PrbDic[ResumeFieldNames.PersonNameKey].Where(p => p.Value >= probabilityThreshold).ToList();
                    if (matchedPhraseList.Count > 1)
                    {
                        matchedPhraseList.Sort((a, b) => b.Value.CompareTo(a.Value));
                    }
                    // The key must sit early in the phrase list: its index has to be below the
                    // larger of 60% of the phrase count and 50. With 200 phrases the limit is 120.
                    // With 40 phrases it is 50, so any position passes.
                    if (matchedPhraseList.Count > 0 && matchedPhraseList[0].Key < Math.Max(phraseList.Count * 0.6, 50))
                    {
                        List<int> tempMatchList = new List<int>();
                        var nameKey = matchedPhraseList[0];
                        // Looks at the four phrases after the key; for a key at 10, that is 11
                        // through 14. A phrase counts only if it is an unassigned phrase of this
                        // paragraph and is not blacklisted.
                        for (tempInt = nameKey.Key + 1; tempInt < nameKey.Key + 5; tempInt++)
                        {
                            if (unAssignedPhraseIndexList.Contains(tempInt) &&
                                !TextPhraseMarker.IsBlackName(phraseList[tempInt].TrimContent))
                            {
                                tempMatchList.Add(tempInt);
                                // The first candidate that looks like a Chinese family name or an
                                // English name is paired with the key at once, and the loop stops.
                                if (TextPhraseMarker.IsChineseFamilyNameRelated(phraseList[tempInt].TrimContent) ||
                                    TextPhraseMarker.IsEnglishNameRelated(phraseList[tempInt].TrimContent))
                                {
                                    resultDic.Add(ResumeFieldNames.PersonNameKey, nameKey.Key);
                                    resultDic.Add(ResumeFieldNames.PersonName, tempInt);
                                    // Dropping both buckets keeps the generic pass below from
                                    // adding these fields again, which would make resultDic.Add
                                    // throw.
                                    fieldPhraseIndex2PrbDic.Remove(ResumeFieldNames.PersonNameKey);
                                    fieldPhraseIndex2PrbDic.Remove(ResumeFieldNames.PersonName);
                                    break;
                                }
                            }
                        }

                        // Reached only when the loop ran all four steps without a break, leaving
                        // tempInt at key + 5. If some candidate was seen but none looked like a
                        // name, the nearest one is used. After a break tempInt is smaller, so this
                        // cannot add the same fields a second time.
                        if (tempInt == nameKey.Key + 5 && tempMatchList.Count > 0)
                        {
                            resultDic.Add(ResumeFieldNames.PersonNameKey, nameKey.Key);
                            resultDic.Add(ResumeFieldNames.PersonName, tempMatchList[0]);
                            fieldPhraseIndex2PrbDic.Remove(ResumeFieldNames.PersonNameKey);
                            fieldPhraseIndex2PrbDic.Remove(ResumeFieldNames.PersonName);
                        }
                    }
                }
            }
            // Fields and phrases claimed by the shortcut leave the working sets before the generic
            // pass.
            foreach (var pair in resultDic)
            {
                fieldSet.Remove(pair.Key);
                unAssignedPhraseIndexList.Remove(pair.Value);
            }

            // Generic pass: for each bucketed field, candidates below probabilityThreshold are
            // dropped and the rest are tried in descending probability. A field whose check
            // rejects every candidate stays unresolved for the later stages.
            foreach (var fieldName in fieldPhraseIndex2PrbDic.Keys)
            {
                matchedPhraseList = fieldPhraseIndex2PrbDic[fieldName].Where(p => p.Value >= probabilityThreshold).ToList();
                if (matchedPhraseList.Count == 0)
                {
                    continue;
                }
                if (matchedPhraseList.Count > 1)
                {
                    matchedPhraseList.Sort((a, b) => b.Value.CompareTo(a.Value));
                }
                switch (fieldName)
                {
                    case ResumeFieldNames.PersonName:
                        // Blacklisted texts are dropped first. A single survivor is taken as is.
                        // With several, the first that looks like a Chinese family name or an
                        // English name wins; if none does, the loop ends with i equal to the count
                        // and the top-probability survivor is used.
                        var possibleNameList = matchedPhraseList.Where(p =>
                                !TextPhraseMarker.IsBlackName(phraseList[p.Key].TrimContent))
                                .ToList();
                        if (possibleNameList.Count < 2)
                        {
                            if (possibleNameList.Count == 1)
                            {
                                resultDic.Add(fieldName, possibleNameList[0].Key);
                            }
                            break;
                        }
                        int i;
                        for (i = 0; i < possibleNameList.Count; i++)
                        {
                            if (TextPhraseMarker.IsChineseFamilyNameRelated(phraseList[possibleNameList[i].Key].TrimContent) ||
                                TextPhraseMarker.IsEnglishNameRelated(phraseList[possibleNameList[i].Key].TrimContent))
                            {
                                resultDic.Add(fieldName, possibleNameList[i].Key);
                                break;
                            }
                        }
                        if (possibleNameList.Count == i)
                        {
                            resultDic.Add(fieldName, possibleNameList[0].Key);
                        }
                        break;
                    // The first candidate whose trimmed text passes ISEmail wins; if none passes,
                    // Email gets no entry in this pass.
                    case ResumeFieldNames.Email:
                        foreach (var item in matchedPhraseList)
                        {
                            if (RegexHelper.ISEmail(phraseList[item.Key].TrimContent))
                            {
                                resultDic.Add(fieldName, item.Key);
                                break;
                            }
                        }
                        break;
                    // Mobile numbers are preferred: ISFamilyPhone is consulted only when no
                    // candidate passed ISMobilePhone.
                    case ResumeFieldNames.TelePhone:
                        foreach (var item in matchedPhraseList)
                        {
                            if (RegexHelper.ISMobilePhone(phraseList[item.Key].TrimContent))
                            {
                                resultDic.Add(fieldName, item.Key);
                                break;
                            }
                        }
                        if(!resultDic.ContainsKey(fieldName))
                        {
                            foreach (var item in matchedPhraseList)
                            {
                                if (RegexHelper.ISFamilyPhone(phraseList[item.Key].TrimContent))
                                {
                                    resultDic.Add(fieldName, item.Key);
                                    break;
                                }
                            }
                        }
                        break;
                    // A candidate is accepted only when its text contains one of four fixed
                    // substrings. The last two are compared after ToLower, so their case does not
                    // matter.
                    case ResumeFieldNames.Gender:
                        foreach (var item in matchedPhraseList)
                        {
                            string phraseText = phraseList[item.Key].TrimContent;
                            if (phraseText.Contains("007")
                                || phraseText.Contains("996")
                                || phraseText.ToLower().Contains("led")
                                || phraseText.ToLower().Contains("ped"))
                            {
                                resultDic.Add(fieldName, item.Key);
                                break;
                            }
                        }
                        break;
                    // The first candidate that passes ISPostalcode is taken.
                    case ResumeFieldNames.AddressPostalcode:
                        foreach (var item in matchedPhraseList)
                        {
                            if (RegexHelper.ISPostalcode(phraseList[item.Key].TrimContent))
                            {
                                resultDic.Add(fieldName, item.Key);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.AddressName:
                        foreach (var item in matchedPhraseList)
                        {
                            if (RegexHelper.ISPostalcode(phraseList[item.Key].TrimContent))
                            {
                                resultDic.Add(fieldName, item.Key);
                                break;
                            }
                        }
                        break;
                    // A candidate is accepted when TextPhraseMarker.ContainNum is true for its
                    // text or the text contains the full-width full stop (．).
                    case ResumeFieldNames.HireType:
                        foreach (var item in matchedPhraseList)
                        {
                            if (TextPhraseMarker.ContainNum(phraseList[item.Key].TrimContent) ||
                                phraseList[item.Key].TrimContent.Contains("．"))
                            {
                                resultDic.Add(fieldName, item.Key);
                                break;
                            }
                        }
                        break;
                    // The text must have more than two characters; shorter candidates are skipped.
                    case ResumeFieldNames.RegisteredResidenceType:
                        foreach (var item in matchedPhraseList)
                        {
                            if (phraseList[item.Key].TrimContent.Length > 2)
                            {
                                resultDic.Add(fieldName, item.Key);
                                break;
                            }
                        }
                        break;
                    // Neither field is assigned in this pass, and both are removed from fieldSet
                    // right after it.
                    case ResumeFieldNames.Major:
                    case ResumeFieldNames.Graduate:
                        break;
                    // Only phrases not mapped into a time range are tried, meaning both mapped
                    // ends are -1 or below. The parsed year must exceed 1940 and be more than 19
                    // below the current year, so with current year Y the accepted years are 1941
                    // through Y - 20.
                    case ResumeFieldNames.Birthday:
                        foreach (var item in matchedPhraseList)
                        {
                            if (phraseList[item.Key].TimeRangeMappedEnd <= -1 && phraseList[item.Key].TimeRangeMappedStart <= -1)
                            {
                                var tmpDate = DateTimeConverter.TryParseDateTime(phraseList[item.Key].TrimContent);
                                if (tmpDate.Year > 1940)
                                {
                                    if (tmpDate.Year + 19 < DateTime.Now.Year)
                                    {
                                        resultDic.Add(fieldName, item.Key);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    // Fields without their own check take the highest-probability candidate at or
                    // above threshold.
                    default:
                        resultDic.Add(fieldName, matchedPhraseList[0].Key);
                        break;
                }
            }

            // Graduate and Major are left out of every later stage in this method.
            fieldSet.Remove(ResumeFieldNames.Graduate);
            fieldSet.Remove(ResumeFieldNames.Major);

            // Fields and phrases resolved by the generic pass are removed, so the looser pass
            // below sees only what is left.
            if (resultDic.Count > 0)
            {
                foreach (var item in resultDic)
                {
                    fieldSet.Remove(item.Key);
                    unAssignedPhraseIndexList.Remove(item.Value);
                }
            }

            // The looser pass only considers fields listed for this paragraph in
            // ParagraphFieldHelper.ParserFieldDic. If none remain, the result so far is returned.
            fieldSet = new HashSet<string>(fieldSet.Where(field =>
                ParagraphFieldHelper.ParserFieldDic[(string)paragraphName].Contains(field)));
            if (fieldSet.Count == 0)
            {
                return resultDic;
            }

            Dictionary<string, List<KeyValuePair<int, double>>> remainingFieldPhraseIndex2PrbDic
                = new Dictionary<string, List<KeyValuePair<int, double>>>();
            // Remaining unassigned phrases are rebucketed against the narrowed field set, so a
            // phrase can now land on its best remaining field. First throws if the phrase has no
            // field in that set.
            foreach (var index in unAssignedPhraseIndexList)
            {
                var sortedDic = phraseList[index].FieldProbabilityDic;
                var matchedField = sortedDic.Where(pair => fieldSet.Contains(pair.Key)).First().Key;

                if (!remainingFieldPhraseIndex2PrbDic.ContainsKey(matchedField))
                {
                    remainingFieldPhraseIndex2PrbDic.Add(matchedField, new List<KeyValuePair<int, double>>());
                }
                remainingFieldPhraseIndex2PrbDic[matchedField].Add(new KeyValuePair<int, double>(index,
                    phraseList[index].FieldProbabilityDic[matchedField]));
            }

            // Starts as every remaining field and loses each field this pass resolves; what is
            // left decides the final expansion.
            var unResolvedFieldList = new List<string>();
            unResolvedFieldList.AddRange(fieldSet);
            var expandResultDic = new Dictionary<string, int>();

            foreach (var fieldName in remainingFieldPhraseIndex2PrbDic.Keys)
            {
                // A much lower bar of 0.05 replaces probabilityThreshold, so weak candidates are
                // accepted when their content passes the field's check.
                matchedPhraseList = remainingFieldPhraseIndex2PrbDic[fieldName].Where(p => p.Value >= 0.05).ToList();
                if (matchedPhraseList.Count == 0)
                {
                    continue;
                }
                if (matchedPhraseList.Count > 1)
                {
                    matchedPhraseList.Sort((a, b) => b.Value.CompareTo(a.Value));
                }
                switch (fieldName)
                {
                    // Unlike the first pass, there is no single-candidate or top-probability
                    // fallback: a name is accepted only if it looks like a Chinese family name or
                    // an English name.
                    case ResumeFieldNames.PersonName:
                        var possibleNameList = matchedPhraseList.Where(p =>
                                !TextPhraseMarker.IsBlackName(phraseList[p.Key].TrimContent))
                                .ToList();
                        for (int i = 0; i < possibleNameList.Count; i++)
                        {
                            if (TextPhraseMarker.IsChineseFamilyNameRelated(phraseList[possibleNameList[i].Key].TrimContent) ||
                                TextPhraseMarker.IsEnglishNameRelated(phraseList[possibleNameList[i].Key].TrimContent))
                            {
                                expandResultDic.Add(fieldName, possibleNameList[i].Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.Email:
                        foreach (var item in matchedPhraseList)
                        {
                            if (RegexHelper.ISEmail(phraseList[item.Key].TrimContent))
                            {
                                expandResultDic.Add(fieldName, item.Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        break;
                    // Same mobile-then-family-phone order as before; the second loop runs only
                    // while TelePhone is still unresolved.
                    case ResumeFieldNames.TelePhone:
                        foreach (var item in matchedPhraseList)
                        {
                            if (RegexHelper.ISMobilePhone(phraseList[item.Key].TrimContent))
                            {
                                expandResultDic.Add(fieldName, item.Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        if (!unResolvedFieldList.Contains(fieldName))
                        {
                            break;
                        }
                        foreach (var item in matchedPhraseList)
                        {
                            if (RegexHelper.ISFamilyPhone(phraseList[item.Key].TrimContent))
                            {
                                expandResultDic.Add(fieldName, item.Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.RegisteredResidenceType:
                        foreach (var item in matchedPhraseList)
                        {
                            if (phraseList[item.Key].TrimContent.Length > 2)
                            {
                                expandResultDic.Add(fieldName, item.Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.Gender:
                        foreach (var item in matchedPhraseList)
                        {
                            string phraseText = phraseList[item.Key].TrimContent;
                            if (phraseText.Contains("007")
                                || phraseText.Contains("996")
                                || phraseText.ToLower().Contains("led")
                                || phraseText.ToLower().Contains("ped"))
                            {
                                expandResultDic.Add(fieldName, item.Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.Birthday:
                        foreach (var item in matchedPhraseList)
                        {
                            if (phraseList[item.Key].TimeRangeMappedEnd <= -1 && phraseList[item.Key].TimeRangeMappedStart <= -1)
                            {
                                var tmpDate = DateTimeConverter.TryParseDateTime(phraseList[item.Key].TrimContent);
                                if (tmpDate.Year > 1940)
                                {
                                    if (tmpDate.Year + 19 < DateTime.Now.Year)
                                    {
                                        expandResultDic.Add(fieldName, item.Key);
                                        unResolvedFieldList.Remove(fieldName);
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    // A candidate is accepted when its text contains one of four fixed substrings,
                    // with the last two compared after ToLower.
                    case ResumeFieldNames.Nationality:
                        foreach (var item in matchedPhraseList)
                        {
                            string phraseText = phraseList[item.Key].TrimContent;
                            if (phraseText.Contains("族") || phraseText.Contains("鐏") ||
                                phraseText.ToLower().Contains("wu") || phraseText.ToLower().Contains("户"))
                            {
                                expandResultDic.Add(fieldName, item.Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.HireType:
                        foreach (var item in matchedPhraseList)
                        {
                            if (TextPhraseMarker.ContainNum(phraseList[item.Key].TrimContent) ||
                                phraseList[item.Key].TrimContent.Contains("．"))
                            {
                                expandResultDic.Add(fieldName, item.Key);
                                unResolvedFieldList.Remove(fieldName);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.Major:
                        break;
                    // Other fields take the top candidate at or above 0.05.
                    default:
                        expandResultDic.Add(fieldName, matchedPhraseList[0].Key);
                        unResolvedFieldList.Remove(fieldName);
                        break;
                }
            }

            // These fields were absent from resultDic, because fieldSet had already lost every
            // field resolved earlier, so Add does not collide.
            if (expandResultDic.Count > 0)
            {
                foreach (var item in expandResultDic)
                {
                    fieldSet.Remove(item.Key);
                    unAssignedPhraseIndexList.Remove(item.Value);
                    resultDic.Add(item.Key, item.Value);
                }
            }

            // Counts how many of six important fields are still unresolved; the count picks which
            // fields the head-area expansion will search.
            int rgcount = 0;
            if (unResolvedFieldList.Contains(ResumeFieldNames.PersonName))
            {
                rgcount++;
            }
            if (unResolvedFieldList.Contains(ResumeFieldNames.TelePhone))
            {
                rgcount++;
            }
            if (unResolvedFieldList.Contains(ResumeFieldNames.Email))
            {
                rgcount++;
            }
            if (unResolvedFieldList.Contains(ResumeFieldNames.Major))
            {
                rgcount++;
            }
            if (unResolvedFieldList.Contains(ResumeFieldNames.Gender))
            {
                rgcount++;
            }
            if (unResolvedFieldList.Contains(ResumeFieldNames.Nationality))
            {
                rgcount++;
            }

            expandResultDic.Clear();
            // Five or six missing fields pass the whole unresolved list, including less important
            // fields. Three or four narrow it to the six important fields. Two or fewer narrow it
            // to name, phone and email. Example: unresolved PersonName, Email and Birthday give
            // rgcount 2, so Birthday is dropped and only PersonName and Email are searched.
            if (rgcount > 4)
            {
                expandResultDic = PersonalInfoMatch_ImportantExpand(phraseList, unResolvedFieldList, unAssignedPhraseIndexList, probabilityThreshold);
            }
            else if (rgcount > 2)
            {
                // Intersect keeps the order of the fixed list, so PersonName comes first.
                unResolvedFieldList = new List<string> { ResumeFieldNames.PersonName, ResumeFieldNames.TelePhone, ResumeFieldNames.Email, ResumeFieldNames.Major, ResumeFieldNames.Gender, ResumeFieldNames.Nationality }
                    .Intersect(unResolvedFieldList).ToList();
                expandResultDic = PersonalInfoMatch_ImportantExpand(phraseList, unResolvedFieldList, unAssignedPhraseIndexList, probabilityThreshold);
            }
            else
            {
                unResolvedFieldList = new List<string> { ResumeFieldNames.PersonName, ResumeFieldNames.TelePhone, ResumeFieldNames.Email }
                    .Intersect(unResolvedFieldList).ToList();
                expandResultDic = PersonalInfoMatch_ImportantExpand(phraseList, unResolvedFieldList, unAssignedPhraseIndexList, probabilityThreshold);
            }

            // The expansion only returns fields from the list it was given, all unresolved so far,
            // so these Adds do not collide.
            foreach (var item in expandResultDic)
            {
                resultDic.Add(item.Key, item.Value);
            }

            return resultDic;

        }

        /// <summary>
        /// Alternative personal-info matching that gives low-probability candidates a chance.
        /// Fields and phrase indices in excludeSet are withheld. PersonName, Email, TelePhone and
        /// Gender each check their own bucket, and those not resolved go to
        /// PersonalInfoMatch_ImportantExpand. Every other bucketed field takes the first phrase in
        /// its bucket, which is the earliest unassigned index in group order rather than the most
        /// probable one.
        /// </summary>
        internal Dictionary<string, int> PersonalInfoMatch_LowProbability(IList<Phrase> phraseList, Dictionary<string, int> excludeSet = null,
            double probabilityThreshold = 0.5)
        {
            Dictionary<string, int> resultDic = new Dictionary<string, int>();

            //得到尚未匹配的域
            List<int> unAssignedPhraseIndexList = new List<int>();
            HashSet<string> uselessFieldSet = new HashSet<string>();
            foreach (var rangeGroup in rangeGroupList)
            {
                for (int phraseIndex = rangeGroup.MinIndex; phraseIndex <= rangeGroup.MaxIndex; phraseIndex++)
                {
                    if (phraseList[phraseIndex].Assigned == false)
                    {
                        unAssignedPhraseIndexList.Add(phraseIndex);
                    }
                    else
                    {
                        uselessFieldSet.Add(phraseList[phraseIndex].AssignedField.Split(SpecialChar.AssignSeperator.ToCharArray()).ToList().Last());
                    }
                }
            }

            List<string> fieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)paragraphName];
            HashSet<string> fieldSet = new HashSet<string>();
            foreach (var field in fieldList)
            {
                if (fieldSet.Contains(field) == false && uselessFieldSet.Contains(field) == false)
                {
                    fieldSet.Add(field);
                }
            }
            // Excluded fields leave the candidate set and their phrase indices leave the
            // unassigned list, so neither can be matched again here.
            if (excludeSet != null && excludeSet.Count > 0)
            {
                foreach (var item in excludeSet)
                {
                    fieldSet.Remove(item.Key);
                    unAssignedPhraseIndexList.Remove(item.Value);
                }
            }
            // Returns empty when there is nothing to fill or nothing left to fill it with.
            if (fieldSet.Count == 0 || unAssignedPhraseIndexList.Count == 0)
            {
                return resultDic;
            }

            Dictionary<string, List<KeyValuePair<int, double>>> phraseField2PrbDic = new Dictionary<string, List<KeyValuePair<int, double>>>();
            foreach (var index in unAssignedPhraseIndexList)
            {
                var sortedDic = phraseList[index].FieldProbabilityDic;
                // As elsewhere, the first candidate field in the dictionary's order wins, and
                // First throws if the phrase has none. Buckets are not sorted by probability in
                // this method.
                var matchedField = sortedDic.Where(pair => fieldSet.Contains(pair.Key)).First().Key;
                if (!phraseField2PrbDic.ContainsKey(matchedField))
                {
                    phraseField2PrbDic.Add(matchedField, new List<KeyValuePair<int, double>>());
                }
                phraseField2PrbDic[matchedField].Add(new KeyValuePair<int, double>(index, phraseList[index].FieldProbabilityDic[matchedField]));
            }
            var tmpChecklist = new List<string>();
            // A continue inside a case skips to the next field without queuing it. A break only
            // leaves the switch, after the field has been added to tmpChecklist for expansion.
            foreach (var field in fieldSet)
            {
                switch (field)
                {
                    case ResumeFieldNames.PersonName:
                        bool assigned = false;
                        if (phraseField2PrbDic.Keys.Contains(ResumeFieldNames.PersonName))
                        {
                            // Only candidates below probabilityThreshold are considered, the
                            // reverse of PersonalInfoMatch. The blacklist test here uses untrimmed
                            // Content, while the name checks use TrimContent.
                            var possibleNameList = phraseField2PrbDic[ResumeFieldNames.PersonName].Where(p => p.Value < probabilityThreshold && !TextPhraseMarker.IsBlackName(phraseList[p.Key].Content)).ToList();
                            for (var i = 0; i < possibleNameList.Count; i++)
                            {
                                if (TextPhraseMarker.IsChineseFamilyNameRelated(phraseList[possibleNameList[i].Key].TrimContent) ||
                                    TextPhraseMarker.IsEnglishNameRelated(phraseList[possibleNameList[i].Key].TrimContent))
                                {
                                    resultDic.Add(field, possibleNameList[i].Key);
                                    assigned = true;
                                    break;
                                }
                            }
                            // The bucket is removed whether or not a name was found, so the
                            // fallback loop at the end cannot assign PersonName from it.
                            phraseField2PrbDic.Remove(ResumeFieldNames.PersonName);
                        }
                        if (assigned)
                        {
                            continue;
                        }
                        tmpChecklist.Add(field);
                        break;
                    case ResumeFieldNames.Email:
                        assigned = false;
                        if (phraseField2PrbDic.Keys.Contains(ResumeFieldNames.Email))
                        {
                            // Candidates are tried in bucket order, which is ascending phrase
                            // index within group order, with no probability filter.
                            foreach (var item in phraseField2PrbDic[ResumeFieldNames.Email])
                            {
                                if (RegexHelper.ISEmail(phraseList[item.Key].Content.Trim()))
                                {
                                    resultDic.Add(field, item.Key);
                                    assigned = true;
                                    break;
                                }
                            }
                            phraseField2PrbDic.Remove(ResumeFieldNames.Email);
                        }
                        if (assigned)
                        {
                            continue;
                        }
                        tmpChecklist.Add(field);
                        break;
                    case ResumeFieldNames.TelePhone:
                        assigned = false;
                        if (phraseField2PrbDic.Keys.Contains(ResumeFieldNames.TelePhone))
                        {
                            foreach (var item in phraseField2PrbDic[ResumeFieldNames.TelePhone])
                            {
                                // ISPhone is the only check here; there is no separate mobile and
                                // family-phone order.
                                if (RegexHelper.ISPhone(phraseList[item.Key].Content.Trim()))
                                {
                                    resultDic.Add(field, item.Key);
                                    assigned = true;
                                    break;
                                }
                            }
                            phraseField2PrbDic.Remove(ResumeFieldNames.TelePhone);
                        }
                        if (assigned)
                        {
                            continue;
                        }
                        tmpChecklist.Add(field);
                        break;
                    case ResumeFieldNames.Gender:
                        assigned = false;
                        if (phraseField2PrbDic.Keys.Contains(ResumeFieldNames.Gender))
                        {
                            foreach (var item in phraseField2PrbDic[ResumeFieldNames.Gender])
                            {
                                // Same four-substring test as in PersonalInfoMatch, on the trimmed
                                // Content.
                                string phraseText = phraseList[item.Key].Content.Trim();
                                if (phraseText.Contains("007")
                                    || phraseText.Contains("996")
                                    || phraseText.ToLower().Contains("led")
                                    || phraseText.ToLower().Contains("ped"))
                                {
                                    resultDic.Add(field, item.Key);
                                    assigned = true;
                                    break;
                                }
                            }
                            phraseField2PrbDic.Remove(ResumeFieldNames.Gender);
                        }
                        if (assigned)
                        {
                            continue;
                        }
                        tmpChecklist.Add(field);
                        break;
                    // Other fields stay in their buckets for the fallback at the end of the
                    // method.
                    default:
                        break;
                }
            }

            // An empty tmpChecklist makes this call return an empty dictionary at once.
            var param = PersonalInfoMatch_ImportantExpand(phraseList, tmpChecklist, unAssignedPhraseIndexList, probabilityThreshold);
            foreach (var item in param)
            {
                resultDic.Add(item.Key, item.Value);
            }

            // Each remaining bucket contributes its first entry, with no probability check. The
            // four handled fields had their buckets removed above, so these keys do not collide
            // with earlier entries.
            foreach (var key in phraseField2PrbDic.Keys)
            {
                resultDic.Add(key, phraseField2PrbDic[key][0].Key);
            }

            return resultDic;
        }

        /// <summary>
        /// Searches a window of head phrases just outside the paragraph's first group for the
        /// fields in checkFieldList. It uses key-value pairs found in the window first, then
        /// probability buckets with per-field checks, then a last pattern scan over phraseIndexList
        /// plus any window phrase still unclaimed. checkFieldList is modified in place: each
        /// resolved field is removed, and PersonName is moved to the front if still missing. It
        /// requires at least one range group and a numeric HeadMaxCheckRange app setting.
        /// </summary>
        internal Dictionary<string, int> PersonalInfoMatch_ImportantExpand(IList<Phrase> phraseList, List<string> checkFieldList, List<int> phraseIndexList, double probabilityThreshold = 0.5)
        {
            Dictionary<string, int> resultDic = new Dictionary<string, int>();

            if (checkFieldList == null || checkFieldList.Count == 0)
            {
                return resultDic;
            }

            var checkPhraseList = new List<int>();
            // Sorts the instance's own list in place, so after this call every method that walks
            // rangeGroupList, and the Pattern property, sees groups in MinIndex order.
            if (rangeGroupList.Count > 1)//按rg的minindex升序
            {
                rangeGroupList.Sort((a, b) => a.MinIndex.CompareTo(b.MinIndex));
            }
            // Read from the application config on every call. int.Parse throws
            // ArgumentNullException when the setting is missing and FormatException when it is not
            // a number.
            int headMaxCheckRange = Int32.Parse(ConfigurationManager.AppSettings["HeadMaxCheckRange"]);
            int phraseStartIndex,phraseEndIndex;
            // Indexing throws ArgumentOutOfRangeException if there are no groups. When the first
            // group starts at phrase 0, the window runs from just after it up to the smallest of
            // HeadMaxCheckRange, the phrase count and the next group's MinIndex. Otherwise it runs
            // from 0 up to the smaller of HeadMaxCheckRange and the first group's MinIndex.
            // Example with HeadMaxCheckRange 30 and 100 phrases: groups 0..4 and 12..20 give the
            // window 5..11, and a single group 8..15 gives 0..7.
            if (rangeGroupList[0].MinIndex == 0)//如果第一个元素为头部pattern
            {
                phraseStartIndex = rangeGroupList[0].MaxIndex + 1;//从头部pattern后开始
                phraseEndIndex = headMaxCheckRange > phraseList.Count ?//选取不多余phraseList长度范围内checkrange个元素
                    phraseList.Count : headMaxCheckRange;
                if(rangeGroupList.Count > 1)
                {
                    phraseEndIndex = phraseEndIndex > rangeGroupList[1].MinIndex ? rangeGroupList[1].MinIndex : phraseEndIndex;
                }
            }
            else
            {
                phraseStartIndex = 0;
                phraseEndIndex = headMaxCheckRange > rangeGroupList[0].MinIndex ? 
                    rangeGroupList[0].MinIndex : headMaxCheckRange;
            }

            // The end index is exclusive. If start is not below end, the window is empty and the
            // later steps only see phraseIndexList.
            for (int phraseIndex = phraseStartIndex; phraseIndex < phraseEndIndex; phraseIndex++)
            {
                checkPhraseList.Add(phraseIndex);
            }

            // Key-value pass: a window phrase that maps to a value phrase fills the field tied to
            // its own FieldName. The value's index is taken out of checkPhraseList so the bucket
            // pass cannot reuse it; if the value lies outside the window, the Remove does nothing.
            // Some labels fill a differently named field, such as Graduate filling Major.
            for (int phraseIndex = phraseStartIndex; phraseIndex < phraseEndIndex; phraseIndex++)//检查头部前checkRange长度的元素
            {
                if (phraseList[phraseIndex].KeyValuePairMappedValue >= 0)
                {
                    var currentFieldName = phraseList[phraseIndex].FieldName;
                    switch (currentFieldName)
                    {
                        case ResumeFieldNames.PersonNameKey:
                            if (checkFieldList.Contains(ResumeFieldNames.PersonName))
                            {
                                resultDic.Add(ResumeFieldNames.PersonName, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.PersonName);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        case ResumeFieldNames.GenderKey:
                            if (checkFieldList.Contains(ResumeFieldNames.Gender))
                            {
                                resultDic.Add(ResumeFieldNames.Gender, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.Gender);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        // This label also checks the value text with ISPhone before accepting it.
                        case "手机":
                            if (checkFieldList.Contains(ResumeFieldNames.TelePhone) && RegexHelper.ISPhone(phraseList[phraseList[phraseIndex].KeyValuePairMappedValue].TrimContent))
                            {
                                resultDic.Add(ResumeFieldNames.TelePhone, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.TelePhone);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        case ResumeFieldNames.EmailKey:
                            if (checkFieldList.Contains(ResumeFieldNames.Email))
                            {
                                resultDic.Add(ResumeFieldNames.Email, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.Email);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        case ResumeFieldNames.NationalityKey:
                            if (checkFieldList.Contains(ResumeFieldNames.Nationality))
                            {
                                resultDic.Add(ResumeFieldNames.Nationality, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.Nationality);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        case ResumeFieldNames.BirthdayKey:
                            if (checkFieldList.Contains(ResumeFieldNames.Birthday))
                            {
                                resultDic.Add(ResumeFieldNames.Birthday, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.Birthday);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        case ResumeFieldNames.Graduate:
                            if (checkFieldList.Contains(ResumeFieldNames.Major))
                            {
                                resultDic.Add(ResumeFieldNames.Major, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.Major);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        case ResumeFieldNames.HireTypeKey:
                            if (checkFieldList.Contains(ResumeFieldNames.HireType))
                            {
                                resultDic.Add(ResumeFieldNames.HireType, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.HireType);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                        case "姓名":
                            if (checkFieldList.Contains(ResumeFieldNames.RegisteredResidenceType))
                            {
                                resultDic.Add(ResumeFieldNames.RegisteredResidenceType, phraseList[phraseIndex].KeyValuePairMappedValue);
                                checkFieldList.Remove(ResumeFieldNames.RegisteredResidenceType);
                                checkPhraseList.Remove(phraseList[phraseIndex].KeyValuePairMappedValue);
                            }
                            break;
                    }
                }
            }

            // Unlike the earlier methods, the full sub-field list is used here, including fields
            // that other phrases have already taken, so a window phrase's bucket reflects its own
            // best field.
            var fieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)paragraphName];
            HashSet<string> fieldSet = new HashSet<string>();
            foreach (var field in fieldList)
            {
                fieldSet.Add(field);
            }

            Dictionary<string, List<KeyValuePair<int, double>>> fieldPhraseIndex2PrbDic
                = new Dictionary<string, List<KeyValuePair<int, double>>>();

            // A phrase is bucketed only when its chosen field is still being searched for. First
            // throws if none of its fields is in the sub-field list.
            foreach (var checkPhraseIndex in checkPhraseList)
            {
                var sortedDic = phraseList[checkPhraseIndex].FieldProbabilityDic;
                var matchedField = sortedDic.Where(pair => fieldSet.Contains(pair.Key)).First().Key;

                if (checkFieldList.Contains(matchedField))
                {
                    if (!fieldPhraseIndex2PrbDic.ContainsKey(matchedField))
                    {
                        fieldPhraseIndex2PrbDic.Add(matchedField, new List<KeyValuePair<int, double>>());
                    }
                    fieldPhraseIndex2PrbDic[matchedField].Add(new KeyValuePair<int, double>(checkPhraseIndex,
                        phraseList[checkPhraseIndex].FieldProbabilityDic[matchedField]));
                }
            }

            // Sorting the list values while enumerating Keys is allowed, because the dictionary
            // itself is not modified.
            foreach (var field in fieldPhraseIndex2PrbDic.Keys)
            {
                if (fieldPhraseIndex2PrbDic[field].Count > 1)
                {
                    fieldPhraseIndex2PrbDic[field].Sort((a, b) => (b.Value.CompareTo(a.Value)));
                }
            }
            
            // PersonName, Email, TelePhone and Gender apply probabilityThreshold. Birthday,
            // Nationality, HireType and the default case do not, and Birthday here also skips the
            // time-range check.
            foreach (var fieldName in fieldPhraseIndex2PrbDic.Keys)
            {
                switch (fieldName)
                {
                    case ResumeFieldNames.PersonName:
                        // Same choice as in PersonalInfoMatch: a single survivor is taken,
                        // otherwise the first that looks like a name, otherwise the
                        // top-probability one.
                        var matchedNameList = fieldPhraseIndex2PrbDic[fieldName].Where(p => p.Value >= probabilityThreshold &&
                            !TextPhraseMarker.IsBlackName(phraseList[p.Key].TrimContent)).ToList();
                        if (matchedNameList.Count <= 0)
                        {
                            break;
                        }
                        if (matchedNameList.Count == 1)
                        {
                            resultDic.Add(fieldName, matchedNameList[0].Key);
                            checkFieldList.Remove(fieldName);
                            checkPhraseList.Remove(matchedNameList[0].Key);
                            break;
                        }
                        int i;
                        for (i = 0; i < matchedNameList.Count; i++)
                        {
                            if (TextPhraseMarker.IsChineseFamilyNameRelated(phraseList[matchedNameList[i].Key].TrimContent) ||
                                TextPhraseMarker.IsEnglishNameRelated(phraseList[matchedNameList[i].Key].TrimContent))
                            {
                                resultDic.Add(fieldName, matchedNameList[i].Key);
                                checkFieldList.Remove(fieldName);
                                checkPhraseList.Remove(matchedNameList[i].Key);
                                break;
                            }
                        }
                        if (matchedNameList.Count == i)
                        {
                            resultDic.Add(fieldName, matchedNameList[0].Key);
                            checkFieldList.Remove(fieldName);
                            checkPhraseList.Remove(matchedNameList[0].Key);
                        }
                        break;
                    case ResumeFieldNames.Email:
                        foreach (var item in fieldPhraseIndex2PrbDic[fieldName])
                        {
                            if (item.Value >= probabilityThreshold && RegexHelper.ISEmail(phraseList[item.Key].TrimContent))
                            {
                                resultDic.Add(fieldName, item.Key);
                                checkFieldList.Remove(fieldName);
                                checkPhraseList.Remove(item.Key);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.TelePhone:
                        foreach (var item in fieldPhraseIndex2PrbDic[fieldName])
                        {
                            if (item.Value >= probabilityThreshold && RegexHelper.ISMobilePhone(phraseList[item.Key].TrimContent))
                            {
                                resultDic.Add(fieldName, item.Key);
                                checkFieldList.Remove(fieldName);
                                checkPhraseList.Remove(item.Key);
                                break;
                            }
                        }
                        if (checkFieldList.Contains(ResumeFieldNames.TelePhone))
                        {
                            foreach (var item2 in fieldPhraseIndex2PrbDic[fieldName])
                            {
                                if (item2.Value >= probabilityThreshold && RegexHelper.ISFamilyPhone(phraseList[item2.Key].TrimContent))
                                {
                                    resultDic.Add(fieldName, item2.Key);
                                    checkFieldList.Remove(fieldName);
                                    checkPhraseList.Remove(item2.Key);
                                    break;
                                }
                            }
                        }
                        break;
                    case ResumeFieldNames.Gender:
                        foreach (var item in fieldPhraseIndex2PrbDic[fieldName])
                        {
                            if (item.Value >= probabilityThreshold)
                            {
                                string phraseText = phraseList[item.Key].TrimContent;
                                if (phraseText.Contains("007")
                                    || phraseText.Contains("996")
                                    || phraseText.ToLower().Contains("led")
                                    || phraseText.ToLower().Contains("ped"))
                                {
                                    resultDic.Add(fieldName, item.Key);
                                    checkFieldList.Remove(fieldName);
                                    checkPhraseList.Remove(item.Key);
                                    break;
                                }
                            }
                        }
                        break;
                    case ResumeFieldNames.Birthday:
                        foreach (var item in fieldPhraseIndex2PrbDic[fieldName])
                        {
                            // The parsed year must exceed 1940 and be more than 19 below the
                            // current year. The first entry, in descending probability, that
                            // passes wins.
                            var nowDate = DateTimeConverter.TryParseDateTime(phraseList[item.Key].TrimContent);
                            if (nowDate.Year > 1940)
                            {
                                if (nowDate.Year + 19 < DateTime.Now.Year)
                                {
                                    resultDic.Add(fieldName, item.Key);
                                    checkFieldList.Remove(fieldName);
                                    checkPhraseList.Remove(item.Key);
                                    break;
                                }
                            }
                        }
                        break;
                    // These two are never filled from buckets; they can only come from the
                    // key-value pass above.
                    case ResumeFieldNames.Major:
                    case ResumeFieldNames.RegisteredResidenceType:
                        break;
                    case ResumeFieldNames.Nationality:
                        foreach (var item in fieldPhraseIndex2PrbDic[fieldName])
                        {
                            string phraseText = phraseList[item.Key].TrimContent;
                            if (phraseText.Contains("族") || phraseText.Contains("鐏") ||
                                phraseText.ToLower().Contains("wu") || phraseText.ToLower().Contains("户"))
                            {
                                resultDic.Add(fieldName, item.Key);
                                checkFieldList.Remove(fieldName);
                                checkPhraseList.Remove(item.Key);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.HireType:
                        foreach (var item in fieldPhraseIndex2PrbDic[fieldName])
                        {
                            if (TextPhraseMarker.ContainNum(phraseList[item.Key].TrimContent) || 
                                phraseList[item.Key].TrimContent.Contains("．"))
                            {
                                resultDic.Add(fieldName, item.Key);
                                checkFieldList.Remove(fieldName);
                                checkPhraseList.Remove(item.Key);
                                break;
                            }
                        }
                        break;
                    // Any other field takes its highest-probability window phrase.
                    default:
                        resultDic.Add(fieldName, fieldPhraseIndex2PrbDic[fieldName][0].Key);
                        checkFieldList.Remove(fieldName);
                        checkPhraseList.Remove(fieldPhraseIndex2PrbDic[fieldName][0].Key);
                        break;
                }
            }

            // Last-resort pool: the caller's unassigned indices come first, then window phrases
            // not yet claimed, so earlier pool positions get first pick.
            var allCheckedPhraseList = new List<int>();
            allCheckedPhraseList.AddRange(phraseIndexList);
            allCheckedPhraseList.AddRange(checkPhraseList);
            // PersonName is moved to the front so it picks from the pool before phone and email
            // can remove phrases from it.
            if (checkFieldList.Contains(ResumeFieldNames.PersonName))
            {
                checkFieldList.Remove(ResumeFieldNames.PersonName);
                checkFieldList.Insert(0, ResumeFieldNames.PersonName);
            }

            // Only PersonName, TelePhone and Email have a last-resort check; any other field still
            // missing stays absent from the result.
            foreach (var fieldName in checkFieldList)
            {
                switch (fieldName)
                {
                    case ResumeFieldNames.PersonName:
                        // The first pooled phrase that is not blacklisted and looks like a Chinese
                        // family name or an English name wins, and it is removed from the pool.
                        for (int i = 0; i < allCheckedPhraseList.Count; i++)
                        {
                            string tmptxt = phraseList[allCheckedPhraseList[i]].TrimContent;
                            if (!TextPhraseMarker.IsBlackName(tmptxt)&&
                                (TextPhraseMarker.IsChineseFamilyNameRelated(tmptxt) ||
                                TextPhraseMarker.IsEnglishNameRelated(tmptxt)))
                            {
                                resultDic.Add(fieldName, allCheckedPhraseList[i]);
                                allCheckedPhraseList.RemoveAt(i);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.TelePhone:
                        // Removing from the list being enumerated works only because break follows
                        // at once; moving to the next element after the Remove would throw
                        // InvalidOperationException. ISPhone is the only test here.
                        foreach (var item in allCheckedPhraseList)
                        {
                            if (RegexHelper.ISPhone(phraseList[item].TrimContent))
                            {
                                resultDic.Add(fieldName, item);
                                allCheckedPhraseList.Remove(item);
                                break;
                            }
                        }
                        break;
                    case ResumeFieldNames.Email:
                        foreach (var item in allCheckedPhraseList)
                        {
                            if (RegexHelper.ISEmail(phraseList[item].TrimContent))
                            {
                                resultDic.Add(fieldName, item);
                                allCheckedPhraseList.Remove(item);
                                break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            return resultDic;
        }

        /// <summary>
        /// Picks one phrase per field for this paragraph's unassigned phrases. Personal info goes
        /// through PersonalInfoMatch. Any other paragraph gets a plain best-probability choice with
        /// no content checks and no threshold.
        /// </summary>
        internal Dictionary<string, int> GetUnAssignedGlobalBestMatchResolution(IList<Phrase> phraseList, double probabilityThreshold = 0.5)
        {

            Dictionary<string, int> keyValuePairPha = new Dictionary<string, int>();

            if (ParagraphName == ParagraphNames.PersonalInfo)
            {
                //PersonalBasicInfoPara 的字段基本都是私有的，涉及详细人力知识，所以单独写
                try
                {
                    // If this throws, the catch runs the same call once more. Because the first
                    // attempt may already have sorted rangeGroupList, the retry can walk the
                    // groups in a different order. An exception from the retry propagates.
                    keyValuePairPha = PersonalInfoMatch(phraseList, probabilityThreshold);
                }
                catch (Exception)
                {
                    keyValuePairPha = PersonalInfoMatch(phraseList, probabilityThreshold);
                }
            }
            else
            {
                IList<int> unAssignedPhraseIndexList = GetAllUnAssignedPhraseIndexList(phraseList);

                // The full sub-field list is used, so, unlike personal info, fields already taken
                // by assigned phrases remain candidates.
                var fieldList = ParagraphFieldHelper.SubParagraphFieldListDic[(string)paragraphName];
                HashSet<string> fieldSet = new HashSet<string>();
                foreach (var field in fieldList)
                {
                    if (fieldSet.Contains(field) == false)
                    {
                        fieldSet.Add(field);
                    }
                }

                Dictionary<string, List<KeyValuePair<int, double>>> phraseField2PrbDic
                    = new Dictionary<string, List<KeyValuePair<int, double>>>();

                //得到每个Phrase匹配出的最高概率的域及对应的概率
                foreach (var index in unAssignedPhraseIndexList)
                {
                    var sortedDic = phraseList[index].FieldProbabilityDic;
                    // First picks the earliest entry, in the dictionary's order, whose field
                    // belongs to the paragraph, and throws InvalidOperationException if there is
                    // none.
                    var matchedField = sortedDic.Where(pair => fieldSet.Contains(pair.Key)).First().Key;

                    if (phraseField2PrbDic.ContainsKey(matchedField) == false)
                    {
                        phraseField2PrbDic.Add(matchedField, new List<KeyValuePair<int, double>>());
                    }
                    phraseField2PrbDic[matchedField].Add(new KeyValuePair<int, double>(index, phraseList[index].FieldProbabilityDic[matchedField]));
                }

                // A single candidate is taken whatever its probability. With several, the first
                // entry holding the maximum wins. Example: (7, 0.4), (9, 0.8), (12, 0.8) gives
                // phrase 9.
                foreach (var fieldName in phraseField2PrbDic.Keys)
                {
                    if (phraseField2PrbDic[fieldName].Count == 1)
                    {
                        keyValuePairPha.Add(fieldName, phraseField2PrbDic[fieldName][0].Key);
                    }
                    else
                    {
                        var maxProb = phraseField2PrbDic[fieldName].Max(p => p.Value);
                        keyValuePairPha.Add(fieldName,
                            phraseField2PrbDic[fieldName].First(p => p.Value == maxProb).Key);
                    }
                }
            }
            return keyValuePairPha;
        }

        #region Pattern Group相关函数
        /// <summary>
        /// Collects the inclusive MinIndex..MaxIndex span of each group, in the list's current
        /// group order.
        /// </summary>
        private IList<int> GetAllPhraseIndexList()
        {
            IList<int> phraseIndexList = new List<int>();

            foreach (var rangeGroup in rangeGroupList)
            {
                for (int phraseIndex = rangeGroup.MinIndex; phraseIndex <= rangeGroup.MaxIndex; phraseIndex++)
                {
                    phraseIndexList.Add(phraseIndex);
                }
            }

            return phraseIndexList;
        }

        /// <summary>
        /// Same walk as GetAllPhraseIndexList, keeping only phrases whose Assigned flag is false.
        /// </summary>
        private IList<int> GetAllUnAssignedPhraseIndexList(IList<Phrase> phraseList)
        {
            IList<int> phraseIndexList = new List<int>();

            foreach (var rangeGroup in rangeGroupList)
            {
                for (int phraseIndex = rangeGroup.MinIndex; phraseIndex <= rangeGroup.MaxIndex; phraseIndex++)
                {
                    if (phraseList[phraseIndex].Assigned == false)
                    {
                        phraseIndexList.Add(phraseIndex);
                    }
                }
            }

            return phraseIndexList;

        }

        /// <summary>
        /// The pattern of the first group that has one, or null.
        /// </summary>
        internal IList<string> Pattern
        {
            // Which group counts as first depends on the current list order, which
            // PersonalInfoMatch_ImportantExpand may have changed to ascending MinIndex.
            get { return rangeGroupList.Select(g => g.ParagraphPattern).FirstOrDefault(p => p != null); }
        }

        internal IList<ParagraphRangeGroup> GetPatternRecognizedGroup(string paragraphName)
        {
            // Returns a new list of the groups that carry a pattern and whose name equals
            // paragraphName under ordinal, case-sensitive comparison.
            return (from @group in rangeGroupList
                    where @group.ParagraphName.Equals(paragraphName, StringComparison.Ordinal) && @group.ParagraphPattern != null
                    select @group).ToList();
        }

        internal IList<ParagraphRangeGroup> GetNonPatternRecognizedGroup(string paragraphName)
        {
            // Complement of GetPatternRecognizedGroup for the same name: the groups whose
            // ParagraphPattern is null.
            return (from @group in rangeGroupList
                    where @group.ParagraphName.Equals(paragraphName, StringComparison.Ordinal) && @group.ParagraphPattern == null
                    select @group).ToList();
        }

        internal IList<ParagraphRangeGroup> GetAllGroup(string paragraphName)
        {
            // Every group with the given name, regardless of pattern, as a new list in current
            // group order.
            return (from @group in rangeGroupList
                    where @group.ParagraphName.Equals(paragraphName, StringComparison.Ordinal)
                    select @group).ToList();
        }
        #endregion

        /// <summary>
        /// Splits the linked list into maximal runs of consecutive nodes whose ParagraphName equals
        /// paragraphName under ordinal comparison, and builds one group per run from its inclusive
        /// start and end positions. Example: names A, B, B, A, B with paragraphName B give groups
        /// 1..2 and 4..4. paragraphName must be a string, or the casts throw InvalidCastException.
        /// </summary>
        internal static ParagraphTreeMatch BuildParagraphTreeMatch(LinkedList<ParagraphRange> rangeList, object paragraphName)
        {
            List<ParagraphRangeGroup> rangeGroupList = new List<ParagraphRangeGroup>();

            LinkedListNode<ParagraphRange> currentNode = rangeList.First;

            // Counts nodes from the head. It advances with every node visited, in both branches,
            // so it stays equal to the current node's position.
            int currentIndex = 0;
            while (currentNode != null)
            {
                if (currentNode.Value.ParagraphName.Equals((string)paragraphName, StringComparison.Ordinal))
                {
                    int startIndex = currentIndex;
                    int endIndex = -1;
                    // The inner loop consumes the whole run and stops on the first non-matching
                    // node, or at the end of the list, without advancing past it. The outer loop
                    // then takes that node through the else branch.
                    for (; currentNode != null; currentNode = currentNode.Next)
                    {
                        if (currentNode.Value.ParagraphName.Equals((string)paragraphName, StringComparison.Ordinal) == false)
                        {
                            break;
                        }
                        endIndex = currentIndex++;
                    }
                    if (endIndex >= 0)
                    {
                        // startIndex and endIndex are positions in rangeList, not phrase indices;
                        // BuildParagraphRangeGroup receives the whole list along with them.
                        ParagraphRangeGroup paragraphRangeGrop = ParagraphRangeGroup.BuildParagraphRangeGroup(rangeList, startIndex, endIndex, paragraphName);

                        rangeGroupList.Add(paragraphRangeGrop);
                    }

                }
                else
                {
                    currentIndex++;
                    currentNode = currentNode.Next;
                }
            }

            // A name with no matching nodes still yields an instance, with an empty group list.
            return new ParagraphTreeMatch((string)paragraphName, rangeGroupList);
        }

    }
}
