/*
 * Fills gaps in a parsed resume after the main build pass and adjusts some of its fields.
 * GetKVPair groups phrases that carry a key-value mapping under a combined key. BackTrack uses
 * that table to copy the trimmed text of a mapped phrase into personal base-info fields that are
 * still null, and into education fields when the resume has exactly one education entry.
 * CheckFieldFormat cuts the phone number down to its regex match. AssignSelfAssessmentText gathers
 * the lines of one named paragraph into the self-assessment text and marks those phrases as
 * assigned. PostCheckResume runs the education check before the personal-information check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.Helper;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    partial class BackTrackingResumeBuilder
    {
        /// <summary>
        /// Maps each phrase field name to the indices of the phrases that carry it, in ascending
        /// order. For example, fields A, B, A at indices 0 to 2 give A → [0, 2] and B → [1]. An
        /// empty phrase list gives an empty dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, List<int>> GetBackTrackDic(Text text)
        {
            var result = new Dictionary<string, List<int>>();
            var phrases = text.ToPhraseList();
            for (var i = 0; i < phrases.Count; i++)
            {
                if (result.ContainsKey(phrases[i].FieldName))
                {
                    result[phrases[i].FieldName].Add(i);
                }
                else
                {
                    result.Add(phrases[i].FieldName, new List<int> { i });
                }
            }
            return result;
        }


        /// <summary>
        /// Builds a table from a combined key to (phrase index, mapped index) pairs. Only phrases
        /// with a non-negative mapped value whose field name is listed in KeyMatchedFieldDic are
        /// included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, List<KeyValuePair<int, int>>> GetKVPair(Text text)
        {
            var phrases = text.ToPhraseList();
            var result = new Dictionary<string, List<KeyValuePair<int, int>>>();
            for (var i = 0; i < phrases.Count; i++)
            {
                if (phrases[i].KeyValuePairMappedValue >= 0 && KeyValuePairHelper.KeyMatchedFieldDic.ContainsKey(phrases[i].FieldName))
                {
                    // The key joins the field name with the first entry listed for it. A phrase at
                    // index 3 with field F, mapped value 7 and list [G, H] is stored under "FG" as
                    // (3, 7). The lookup keys in BackTrack must have this same form to be found.
                    var tmpKey = phrases[i].FieldName + KeyValuePairHelper.KeyMatchedFieldDic[phrases[i].FieldName].First();
                    if (result.ContainsKey(tmpKey))
                    {
                        result[tmpKey].Add(new KeyValuePair<int, int>(i, phrases[i].KeyValuePairMappedValue));
                    }
                    else
                    {
                        result.Add(tmpKey, new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(i, phrases[i].KeyValuePairMappedValue) });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fills only fields that are still null, so values found by the main pass are kept. Each
        /// fill takes the first pair stored for the key and reads the phrase at the pair's Value,
        /// the mapped index, not the phrase that carried the key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BackTrack(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
        {
            // A null resume leaves nothing to fill, so the table is never built.
            if (resume == null)
                return;
            Dictionary<string, List<KeyValuePair<int, int>>> kvPair = GetKVPair(text);
            IList<Phrase> lines = text.ToPhraseList();
            string key;

            if (GetPersonalInfo(resume) != null && GetBaseInfo(GetPersonalInfo(resume)) != null)
            {
                var baseInfo = GetBaseInfo(GetPersonalInfo(resume));
                if (GetPersonalPhone(baseInfo) == null)
                {
                    // Every block below follows the same pattern: when the key is absent from the
                    // table, the field stays null.
                    key = (string)GetResourceString(2456);
                    if (kvPair.ContainsKey(key))
                        SetRawPhone(baseInfo, GetTrimContent(lines[kvPair[key].First().Value]));
                }
                if (GetPersonalEmail(baseInfo) == null)
                {
                    key = (string)GetResourceString(2486);
                    if (kvPair.ContainsKey(key))
                        SetRawEmail(baseInfo, GetTrimContent(lines[kvPair[key].First().Value]));
                }
                if (GetPersonalAge(baseInfo) == null)
                {
                    key = (string)GetResourceString(2516);
                    if (kvPair.ContainsKey(key))
                        SetRawAge(baseInfo, GetTrimContent(lines[kvPair[key].First().Value]));
                }
                if (GetPersonalGender(baseInfo) == null)
                {
                    key = (string)GetResourceString(2538);
                    if (kvPair.ContainsKey(key))
                        SetRawGender(baseInfo, GetTrimContent(lines[kvPair[key].First().Value]));
                }
                if (GetPersonalBirthDate(baseInfo) == null)
                {
                    key = (string)GetResourceString(2572);
                    if (kvPair.ContainsKey(key))
                        SetRawDateOfBirth(baseInfo, GetTrimContent(lines[kvPair[key].First().Value]));
                }
                if (GetPersonalHuKou(baseInfo) == null)
                {
                    key = (string)GetResourceString(2606);
                    if (kvPair.ContainsKey(key))
                        SetRawHuKou(baseInfo, GetTrimContent(lines[kvPair[key].First().Value]));
                }
                if (GetPersonalName(baseInfo) == null)
                {
                    key = (string)GetResourceString(2636);
                    if (kvPair.ContainsKey(key))
                        SetRawName(baseInfo, GetTrimContent(lines[kvPair[key].First().Value]));
                }
            }

            // Together with the next check, education backfill runs only when there is exactly one
            // education entry. A null collection, no entries, or two or more entries all return
            // before any education field is touched.
            if (resume.Educations != null && GetEduInfoCount(resume.Educations) >= 2)
                return;
            if (resume.Educations == null || GetEduInfoCount(resume.Educations) != 1)
                return;

            KeyValuePair<int, EduInfoViewModel> edu = resume.Educations.First();
            var eduInfo = GetEduInfo(edu.Value);
            // The three education fields are filled independently, each only when it is still
            // null.
            if (GetRawDegree(eduInfo) == null)
            {
                key = (string)GetResourceString(2700);
                if (kvPair.ContainsKey(key))
                    SetEducationDegree(eduInfo, GetTrimContent(lines[kvPair[key].First().Value]));
            }
            if (GetEducationMajor(eduInfo) == null)
            {
                key = (string)GetResourceString(2734);
                if (kvPair.ContainsKey(key))
                    SetEducationMajor(eduInfo, GetTrimContent(lines[kvPair[key].First().Value]));
            }
            if (GetEducationSchool(eduInfo) == null)
            {
                key = (string)GetResourceString(2764);
                if (kvPair.ContainsKey(key))
                    SetEducationSchool(eduInfo, GetTrimContent(lines[kvPair[key].First().Value]));
            }
        }


        /// <summary>
        /// Only the phone format is checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckFieldFormat(AnalyseRawResume resume)
        {
            CheckPhoneFormat(resume);
        }

        /// <summary>
        /// An empty phone, or one that does not match PhoneRegex, is left as it is. Otherwise the
        /// phone is replaced with the value of the group at index 0 of the match, which drops any
        /// text around it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckPhoneFormat(AnalyseRawResume resume)
        {
            var baseInfo = GetBaseInfo(GetPersonalInfo(resume));
            var phone = GetPersonalPhone(baseInfo);
            if (IsEmptyText(phone))
                return;
            if (!IsMatch2(PhoneRegex, phone))
                return;
            var m = MatchRegex(PhoneRegex, phone);
            SetRawPhone(baseInfo, GetCaptureValue(GetGroupAt(GetMatchGroups(m), 0)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssignSelfAssessmentText(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
        {
            // Creates the additional-information model and its raw and key parts when they are
            // absent, so the later GetAddInfo call has an object to write into.
            if (GetAdditionalInformation(resume) == null)
            {
                SetAdditionalInformation(resume, new AditionalInfomationViewModel());
                SetAddInfo(GetAdditionalInformation(resume), new RawAdditionalInformation());
                SetAddKey(GetAdditionalInformation(resume), new KeyAdditionalInformation());
            }
            IEnumerable<ParagraphTreeMatch> pList = tree.paragraphTreeMatchList.Where(pTree => string.Equals(pTree.ParagraphName, (string)GetResourceString(2244), StringComparison.Ordinal));
            // Continues only when exactly one paragraph has this name. Zero or several give
            // no text, although the containers above are still created.
            if (pList == null || pList.Count() != 1)
                return;

            var lines = text.ToPhraseList();
            var paragraph = pList.First();
            foreach (var group in paragraph.GetAllGroup((string)GetParagraphName(paragraph)))
            {
                foreach (ParagraphRange r in group.GetRangeList())
                {
                    if (!IsRelatedToParagraphKey(r))
                        continue;
                    // Converts the range's first and last phrase indices into the line indices
                    // that hold those phrases.
                    int startLine = GetPhraseLineIndex(lines[GetMinIndex(r)]);
                    int endLine = GetPhraseLineIndex(lines[GetMaxIndex(r)]);
                    if (GetPhraseCount(text.Lines[startLine].Phreses) < 2)
                        startLine++;

                    var sb = new StringBuilder();
                    for (var k = startLine; k <= endLine; k++)
                    {
                        AppendTextLine(sb, GetLineContent(text.Lines[k]));
                    }

                    // Text from several ranges builds up in the same field. A null value is first
                    // set to an empty string so the concatenation has something to start from.
                    var addInfo = GetAddInfo(GetAdditionalInformation(resume));
                    if (GetSelfAssessment(addInfo) == null)
                        SetSelfAssessment(addInfo, string.Empty);
                    SetSelfAssessment(addInfo, ConcatStrings(GetSelfAssessment(addInfo), sb.ToString()));

                    // Every phrase index in the range, including those on a skipped start line, is
                    // marked assigned and tagged with the field name that was used to select the
                    // paragraph.
                    for (var j = GetMinIndex(r); j <= GetMaxIndex(r); j++)
                    {
                        if (!IsPhraseAssigned(lines[j]))
                            SetAssigned(lines[j], true);
                        SetAssignedField(lines[j], GetResourceString(2244));
                    }
                }
            }
        }

        /// <summary>
        /// Runs the education post-check before the personal-information post-check, and both get
        /// the same resume, text and tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PostCheckResume(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
        {
            PostCheckEducation(resume, text, tree);
            PostCheckPersonalInfomation(resume, text, tree);
        }
    }
}
