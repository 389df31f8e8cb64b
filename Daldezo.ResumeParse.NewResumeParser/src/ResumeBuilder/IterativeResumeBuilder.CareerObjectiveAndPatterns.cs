/*
 * Extracts career-objective details from a range of classified phrases into the resume's
 * CareerObjective.CareerInfo. SetCareerObjective runs the probability helper over the range and
 * then tests sub-field labels with a ratio check. FindCareerObjective tests top field labels
 * against an absolute count of at least three. Both tests use the same per-phrase counting rule.
 * When a test passes, each key phrase in the range goes to GetCareerObjectiveKeyMappedValue, which
 * tries the known keys in a fixed order and stores the phrases that follow the key on the same
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    /// <summary>
    /// Iterative ResumeBuilder
    /// </summary>
    public partial class IterativeResumeBuilder
    {
        #region AnalyseRawResume
        /// <summary>
        /// Assign values to AnalyseRawResume
        /// 
        /// AnalyseRawResume is the entity of original classfication result
        /// </summary>
        /// <param name="resume">AnalyseRawResume entity</param>
        /// <param name="range">ParagraphRange entity</param>
        /// <param name="phraseList">Phrase List in range</param>
        /// <param name="paragraphName">Paragraph(section) name</param>
        /// <param name="threshHold">Minimum probability of Phrase that can be set</param>
        internal static void SetCareerObjective(AnalyseRawResume resume, ParagraphRange range, List<Phrase> phraseList, string paragraphName, double threshHold)
        {
            // Runs the probability helper over every phrase in the inclusive range before
            // IsKeyValuePattern reads SubFieldProbabilityDic for those same phrases.
            for (var i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                var phrase = phraseList[i];
                ResumeBuilderHelper.GetParagraphFieldProbability(phrase, paragraphName);
            }

            // Sub-field labels are tested here (bySubField true), and the check passes only when
            // more than half of the range's phrases fit the key/value pattern.
            if (IsKeyValuePattern(range, phraseList, true))
            {
                // A fresh RawCareerIntension replaces any earlier one, so values found before are
                // dropped; it must exist before GetCareerObjectiveKeyMappedValue writes into it.
                resume.CareerObjective.CareerInfo = new RawCareerIntension();
                // The bound is exclusive, so the phrase at MaxIndex is never tried as a key,
                // though GetKeyMappedValue can still read it as a value because its scan runs to
                // MaxIndex inclusive.
                for (var i = range.MinIndex; i < range.MaxIndex; i++)
                {
                    // The first dictionary entry's key is taken as the phrase's label; First
                    // throws on an empty dictionary, so every phrase in the range needs at least
                    // one entry.
                    var subField = phraseList[i].SubFieldProbabilityDic.First().Key;
                    // Only labels starting with the shared key prefix are resolved as keys, and
                    // one specific key label is left out.
                    if (subField.StartsWith(ResourceStrings.StringLookup.Lookup(542)) && !subField.Equals(ResourceStrings.StringLookup.Lookup(3594), StringComparison.Ordinal))
                    {
                        GetCareerObjectiveKeyMappedValue(resume, i, range, phraseList, true);
                    }
                }
            }
        }

        /// <summary>
        /// Find career objective by field key/value patterns
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="range"></param>
        /// <param name="phraseList"></param>
        /// <param name="paragraphName"></param>
        /// <param name="threshHold"></param>
        internal static void FindCareerObjective(AnalyseRawResume resume, ParagraphRange range, List<Phrase> phraseList, string paragraphName, double threshHold)
        {
            // Ranges whose paragraph name equals this lookup value are left untouched, so
            // CareerInfo is neither replaced nor filled.
            if (range.ParagraphName.Equals(ResourceStrings.StringLookup.Lookup(2838), StringComparison.Ordinal))
            {
                return;
            }

            // Unlike SetCareerObjective, this uses top field labels and an absolute count, so
            // three matching phrases are enough whatever the range size; for example, 3 matches in
            // a 40-phrase range still pass.
            if (GetCareerObjectiveKeyValuePatternCount(range, phraseList, false) >= 3)
            {
                // As in SetCareerObjective, any existing CareerInfo is replaced before the key
                // phrases are resolved.
                resume.CareerObjective.CareerInfo = new RawCareerIntension();
                for (var i = range.MinIndex; i < range.MaxIndex; i++)
                {
                    // Reads FieldProbabilityDic rather than the sub-field dictionary, matching the
                    // bySubField false passed to the resolver below.
                    var field = phraseList[i].FieldProbabilityDic.First().Key;
                    if (field.StartsWith(ResourceStrings.StringLookup.Lookup(542)) && !field.Equals(ResourceStrings.StringLookup.Lookup(3594), StringComparison.Ordinal))
                    {
                        GetCareerObjectiveKeyMappedValue(resume, i, range, phraseList, false);
                    }
                }
            }
        }


        /// <summary>
        /// Get Value by Pattern Key
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="keyPhraseIndex"></param>
        /// <param name="range"></param>
        /// <param name="phraseList"></param>
        /// <param name="bySubField"></param>
        private static void GetCareerObjectiveKeyMappedValue(AnalyseRawResume resume, int keyPhraseIndex, ParagraphRange range, List<Phrase> phraseList, bool bySubField)
        {
            // Keys are tried in a fixed order, and each branch returns on success, so at most one
            // property is set per call; a later key phrase with the same label overwrites the
            // value set by an earlier one.
            string value = GetKeyMappedValue(ResourceStrings.StringLookup.Lookup(3634), keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(value))
            {
                resume.CareerObjective.CareerInfo.Industry = value;
                return;
            }

            // If the key matched but no value phrases followed it on the same line, the previous
            // call returned an empty string and the search falls through to the remaining keys.
            value = GetKeyMappedValue(ResourceStrings.StringLookup.Lookup(3674), keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(value))
            {
                resume.CareerObjective.CareerInfo.Location = value;
                return;
            }

            value = GetKeyMappedValue(ResourceStrings.StringLookup.Lookup(3714), keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(value))
            {
                resume.CareerObjective.CareerInfo.Position = value;
                return;
            }

            value = GetKeyMappedValue(ResourceStrings.StringLookup.Lookup(3754), keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(value))
            {
                resume.CareerObjective.CareerInfo.DesiredSalary = value;
                return;
            }

            value = GetKeyMappedValue(ResourceStrings.StringLookup.Lookup(3790), keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(value))
            {
                resume.CareerObjective.CareerInfo.TypeOfEmployment = value;
                return;
            }

            value = GetKeyMappedValue(ResourceStrings.StringLookup.Lookup(3846), keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(value))
            {
                resume.CareerObjective.CareerInfo.DesiredSalaryCurrency = value;
                return;
            }

            value = GetKeyMappedValue(ResourceStrings.StringLookup.Lookup(3898), keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(value))
            {
                resume.CareerObjective.CareerInfo.Availability = value;
                return;
            }
        }



        /// <summary>
        /// Get Mapped Value
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="keyPhraseIndex"></param>
        /// <param name="range"></param>
        /// <param name="phraseList"></param>
        /// <param name="bySubField"></param>
        /// <returns></returns>
        private static string GetKeyMappedValue(string keyName, int keyPhraseIndex, ParagraphRange range, List<Phrase> phraseList, bool bySubField)
        {
            // Returns null unless the key phrase's label, taken from the sub-field or field
            // dictionary as bySubField selects, equals keyName exactly.
            if ((bySubField ? phraseList[keyPhraseIndex].SubFieldProbabilityDic.First().Key : phraseList[keyPhraseIndex].FieldProbabilityDic.First().Key).Equals(keyName, StringComparison.Ordinal))
            {
                var values = new List<Phrase>();
                for (var j = keyPhraseIndex + 1; j <= range.MaxIndex; j++)
                {
                    if ((bySubField ? phraseList[j].SubFieldProbabilityDic.First().Key : phraseList[j].FieldProbabilityDic.First().Key).Contains(ResourceStrings.StringLookup.Lookup(542)) || phraseList[j].LineIndex != phraseList[keyPhraseIndex].LineIndex)
                    {
                        break;
                    }

                    values.Add(phraseList[j]);
                }

                // The raw text of the collected phrases is joined with the lookup separator; with
                // nothing collected the result is an empty string, not null.
                return string.Join(ResourceStrings.StringLookup.Lookup(3946), values.Select(v => v.RawData));
            }

            return null;
        }



        /// <summary>
        /// Returns true when the share of matching phrases in the inclusive range is above one
        /// half, using the same counting rule as GetCareerObjectiveKeyValuePatternCount.
        /// </summary>
        private static bool IsKeyValuePattern(ParagraphRange range, List<Phrase> phraseList, bool bySubField)
        {
            // lastKey starts empty, so value-like phrases before the first key never count; it
            // also persists across non-matching phrases, so several values after one key each
            // count.
            var lastKey = string.Empty;
            var matchedCount = 0;
            for (var i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                var phrase = phraseList[i];
                var key = bySubField ? phrase.SubFieldProbabilityDic.First().Key : phrase.FieldProbabilityDic.First().Key;
                // Every key phrase counts and becomes the context for the branches below, each of
                // which accepts only the value label or labels paired with that most recent key;
                // the key mapped to Location accepts two.
                if (key.StartsWith(ResourceStrings.StringLookup.Lookup(542)))
                {
                    lastKey = key;
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3634), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(2436), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3674), StringComparison.Ordinal) && (key.Equals(ResourceStrings.StringLookup.Lookup(1998), StringComparison.Ordinal) || key.Equals(ResourceStrings.StringLookup.Lookup(1240), StringComparison.Ordinal)))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3714), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(1832), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3754), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(660), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3790), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(2276), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3846), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(3952), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3898), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(3988), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
            }

            // Multiplying by 1.0 forces floating division. Example: MinIndex 10 and MaxIndex 15
            // give 6 phrases; 4 matches gives 0.67 and passes, while 3 matches gives exactly 0.5
            // and fails.
            return 1.0 * matchedCount / (range.MaxIndex - range.MinIndex + 1) > 0.5;
        }

        /// <summary>
        /// Performs the same counting walk as IsKeyValuePattern but returns the raw count, so
        /// FindCareerObjective can apply an absolute threshold. Example: the key mapped to
        /// Industry, two accepted Industry values and then an unrelated label give a count of 3.
        /// </summary>
        private static int GetCareerObjectiveKeyValuePatternCount(ParagraphRange range, List<Phrase> phraseList, bool bySubField)
        {
            var lastKey = string.Empty;
            var matchedCount = 0;
            for (var i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                var phrase = phraseList[i];
                var key = bySubField ? phrase.SubFieldProbabilityDic.First().Key : phrase.FieldProbabilityDic.First().Key;
                if (key.StartsWith(ResourceStrings.StringLookup.Lookup(542)))
                {
                    lastKey = key;
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3634), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(2436), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3674), StringComparison.Ordinal) && (key.Equals(ResourceStrings.StringLookup.Lookup(1998), StringComparison.Ordinal) || key.Equals(ResourceStrings.StringLookup.Lookup(1240), StringComparison.Ordinal)))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3714), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(1832), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3754), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(660), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3790), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(2276), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3846), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(3952), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
                else if (lastKey.Equals(ResourceStrings.StringLookup.Lookup(3898), StringComparison.Ordinal) && key.Equals(ResourceStrings.StringLookup.Lookup(3988), StringComparison.Ordinal))
                {
                    ++matchedCount;
                }
            }

            return matchedCount;
        }

        #endregion AnalyseRawResume

        #region Education Patterns
        /// <summary>
        /// Builds a list of five field-label lookups and a one-entry ignore set as locals of this
        /// method.
        /// </summary>
        private static void FindEducationPattern(List<ParagraphRange> rangeList, List<Phrase> phraseList)
        {
            var fieldList = new List<string>
            {
                ResourceStrings.StringLookup.Lookup(634),
                ResourceStrings.StringLookup.Lookup(634),
                ResourceStrings.StringLookup.Lookup(1982),
                ResourceStrings.StringLookup.Lookup(2406),
                ResourceStrings.StringLookup.Lookup(2420)
            };

            var ignoreSet = new HashSet<string>
            {
                ResourceStrings.StringLookup.Lookup(4016)
            };
        }

        private static List<List<string>> FindRangePatterns(ParagraphRange range, List<Phrase> phraseList, List<string> fieldList, HashSet<string> ignoreSet)
        {
            return null;
        }

        #endregion
    }
}
