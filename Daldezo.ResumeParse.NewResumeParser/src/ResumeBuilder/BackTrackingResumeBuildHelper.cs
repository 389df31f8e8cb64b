/*
 * Writes text from parsed phrases into a resume view-model by reflection, matching target field
 * names against the object's properties. Two kinds of input drive it: maps from a key phrase's
 * index to its value phrase's index, and maps from a field name to a phrase index. Every write
 * goes through SetFieldContent, which searches the object graph for properties whose field name
 * matches. After a successful write, the phrase object is marked Assigned and its AssignedField is
 * recorded.
 */
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.Service.Common;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder {
    class BackTrackingResumeBuildHelper {
        /// <summary>
        /// The key phrase's FieldName must be listed in KeyMatchedFieldDic. The value phrase is
        /// tried only after the key's own content is written. If several matched fields accept the
        /// value, AssignedField ends as the last one that succeeded.
        /// </summary>
        internal static void SetValueByKeyValuePair(object obj, object text, Dictionary<int,int> keyValuePairDic) {
            IList<Phrase> phrases = ((Text)text).ToPhraseList();
            foreach (KeyValuePair<int, int> keyValuePair in keyValuePairDic) {
                if (KeyValuePairHelper.KeyMatchedFieldDic.ContainsKey(phrases[keyValuePair.Key].FieldName)) {
                    if (SetFieldContent(obj, phrases[keyValuePair.Key].FieldName, phrases[keyValuePair.Key].TrimContent, true)) {
                        phrases[keyValuePair.Key].Assigned = true;
                        phrases[keyValuePair.Key].AssignedField = phrases[keyValuePair.Key].FieldName;
                        foreach (string matchedField in KeyValuePairHelper.KeyMatchedFieldDic[phrases[keyValuePair.Key].FieldName]) {
                            if (SetFieldContent(obj, matchedField, phrases[keyValuePair.Value].TrimContent, true)) {
                                phrases[keyValuePair.Value].Assigned = true;
                                phrases[keyValuePair.Value].AssignedField = matchedField;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works like SetValueByKeyValuePair, but recorded field names carry a "WorkExperience:"
        /// prefix, and obj must be a WorkExperienceViewModel whenever a Position key occurs.
        /// </summary>
        internal static void SetWorkExperienceValueByKeyValuePair(object obj, object text, Dictionary<int, int> keyValuePairDic) {
            IList<Phrase> phrases = ((Text)text).ToPhraseList();
            foreach (KeyValuePair<int, int> keyValuePair in keyValuePairDic) {
                if (KeyValuePairHelper.KeyMatchedFieldDic.ContainsKey(phrases[keyValuePair.Key].FieldName)) {
                    if (SetFieldContent(obj, phrases[keyValuePair.Key].FieldName, phrases[keyValuePair.Key].TrimContent, true)) {
                        phrases[keyValuePair.Key].Assigned = true;
                        phrases[keyValuePair.Key].AssignedField = "WorkExperience:" + phrases[keyValuePair.Key].FieldName;
                        // For a Position key, the value phrase skips the matched-field lookup. Its
                        // untrimmed Content goes straight into workExpInfo.DirectReportTo.
                        if (phrases[keyValuePair.Key].FieldName.Equals("Position", StringComparison.Ordinal)) {
                            ((WorkExperienceViewModel)obj).workExpInfo.DirectReportTo = phrases[keyValuePair.Value].Content;
                            phrases[keyValuePair.Value].Assigned = true;
                            phrases[keyValuePair.Value].AssignedField = "WorkExperience:InfoNodeOneField";
                        } else {
                            foreach (string matchedField in KeyValuePairHelper.KeyMatchedFieldDic[phrases[keyValuePair.Key].FieldName]) {
                                if (SetFieldContent(obj, matchedField, phrases[keyValuePair.Value].TrimContent, true)) {
                                    phrases[keyValuePair.Value].Assigned = true;
                                    phrases[keyValuePair.Value].AssignedField = "WorkExperience:" + matchedField;
                                }
                            }
                        }
                    }
                } else if (phrases[keyValuePair.Key].FieldName.Contains("period") && phrases[keyValuePair.Key].FieldName.Contains("begin")) {
                    // Both phrases of a period begin/end pair are only marked as assigned here;
                    // nothing is written to obj on this branch.
                    phrases[keyValuePair.Key].Assigned = true;
                    phrases[keyValuePair.Key].AssignedField = "WorkExperience:PeriodBeginTime";

                    phrases[keyValuePair.Value].Assigned = true;
                    phrases[keyValuePair.Value].AssignedField = "WorkExperience:PeriodEndTime";
                }
            }
        }
        /// <summary>
        /// Does not stop at the first match, so every matching property at any depth is set.
        /// Returns true if at least one write happened anywhere in the graph. With overWrite false,
        /// only properties whose current value is null are filled.
        /// </summary>
        public static bool SetFieldContent(object obj, object targetField, object content, bool overWrite = false) {
            if (obj == null) {
                return false;
            }
            bool result = false;
            PropertyInfo[] props = obj.GetType().GetProperties();
            for (int i = 0; i < props.Length; i++) {
                PropertyInfo propInfo = props[i];
                // Properties accepted by ReflectHelper.IsField are compared by the name from
                // GetPropertyFieldName. Those with a blank name are skipped, and all other
                // properties are searched recursively.
                if (ReflectHelper.IsField(propInfo)) {
                    string fieldName = (string)ReflectHelper.GetPropertyFieldName(propInfo);
                    if (string.IsNullOrWhiteSpace(fieldName)) {
                        continue;
                    }
                    if (fieldName.Equals((string)targetField, StringComparison.Ordinal)) {
                        if (overWrite) {
                            propInfo.SetValue(obj, content, null);
                            result = true;
                        } else if (propInfo.GetValue(obj, null) == null) {
                            propInfo.SetValue(obj, content, null);
                            result = true;
                        }
                    }
                } else {
                    // Recursion into a non-field property passes overWrite on, so nested fields
                    // follow the caller's choice; a null nested object returns false at the guard
                    // above.
                    if (SetFieldContent(propInfo.GetValue(obj, null), targetField, content, overWrite)) {
                        result = true;
                    }
                }
            }
            // The flag is set by the first successful write and is never reset.
            return result;
        }
        /// <summary>
        /// Writes without overwriting, so a field already filled by an earlier pass, or by an
        /// earlier pair in this map, keeps its value and the phrase stays unmarked.
        /// </summary>
        internal static void SetValueByMatchResolution(object obj, object text, Dictionary<string, int> matchResolution) {
            IList<Phrase> phrases = ((Text)text).ToPhraseList();
            foreach (KeyValuePair<string, int> pair in matchResolution) {
                if (SetFieldContent(obj, pair.Key, phrases[pair.Value].TrimContent, false)) {
                    phrases[pair.Value].Assigned = true;
                    phrases[pair.Value].AssignedField = pair.Key;
                }
            }
        }
        /// <summary>
        /// Each phrase's FieldProbabilityDic must contain the pair's field name. A pair is skipped
        /// only when the probability is strictly below threshhold: with 0.5, a probability of 0.4
        /// is skipped and 0.5 is written.
        /// </summary>
        internal static void SetValueByMatchResolution(object obj, object text, Dictionary<string, int> matchResolution, double threshhold) {
            IList<Phrase> phrases = ((Text)text).ToPhraseList();
            foreach (KeyValuePair<string, int> pair in matchResolution) {
                if (phrases[pair.Value].FieldProbabilityDic[pair.Key] < threshhold) {
                    continue;
                }
                if (SetFieldContent(obj, pair.Key, phrases[pair.Value].TrimContent, false)) {
                    phrases[pair.Value].Assigned = true;
                    phrases[pair.Value].AssignedField = pair.Key;
                }
            }
        }
    }
}
