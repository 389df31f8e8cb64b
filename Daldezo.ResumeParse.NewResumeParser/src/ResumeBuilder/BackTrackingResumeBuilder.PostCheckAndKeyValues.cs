/*
 * Cleans up a parsed resume and builds the shared regular expressions used by the builder. The
 * education check drops education entries whose school, major and raw degree are all empty or
 * whose info is missing. The personal-information check clears an alternative phone that matches
 * the personal phone and strips gender terms from the name. The two internal entry points pass the
 * resume, text and tree straight to the key-value pattern assignment routines.
 */
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.Common.Util;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    internal partial class BackTrackingResumeBuilder
    {
        #region Field

        private static void PostCheckEducation(AnalyseRawResume resume, Text text, ResumeTreeMatch tree) {

            if (resume.Educations != null) {
                // Keys are collected first and removed afterwards, because removing from the
                // dictionary while enumerating its Keys would throw.
                List<int> removeKeys = new List<int>();
                foreach (int key in resume.Educations.Keys)
                {
                    EduInfoViewModel eduExpress = resume.Educations[key];
                    // An entry is kept if any one of school, major or raw degree has text. It is
                    // removed only when the info is null or all three are empty.
                    if (GetEduInfo(eduExpress) == null
                        || (IsEmptyText(GetEducationSchool(GetEduInfo(eduExpress)))
                            && IsEmptyText(GetEducationMajor(GetEduInfo(eduExpress)))
                            && IsEmptyText(GetRawDegree(GetEduInfo(eduExpress))))) {
                        removeKeys.Add(key);
                    }
                }

                foreach (int key in removeKeys)
                {
                    resume.Educations.Remove(key);
                }
            }

        }

        private static void PostCheckPersonalInfomation(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
        {
            if (resume.PersonalInfomation == null)
            {
                return;
            }

            if (resume.PersonalInfomation.BaseInfo == null)
            {
                return;
            }

            // Both phones must be non-null before comparing. On a match, only the alternative is
            // cleared and the personal phone stays.
            if (GetAlternativePhone(resume.PersonalInfomation.BaseInfo) != null
                && GetPersonalPhone(resume.PersonalInfomation.BaseInfo) != null)
            {
                if (IsEqualString(GetAlternativePhone(resume.PersonalInfomation.BaseInfo), GetPersonalPhone(resume.PersonalInfomation.BaseInfo)))
                {
                    SetAlternativePhone(resume.PersonalInfomation.BaseInfo, null);
                }
            }

            if (!IsEmptyText(resume.PersonalInfomation.BaseInfo.Name))
            {
                // Replace strips every match, including a single 男 or 女 anywhere in the name.
                if (GenderRegex.IsMatch(resume.PersonalInfomation.BaseInfo.Name))
                {
                    resume.PersonalInfomation.BaseInfo.Name = GenderRegex.Replace(resume.PersonalInfomation.BaseInfo.Name, "");
                }
            }
        }

        #endregion

        #region Constructor

        public BackTrackingResumeBuilder()
        {
        }

        /// <summary>
        /// Runs once before the type is first used, so the static methods always see these regexes
        /// already built.
        /// </summary>
        static BackTrackingResumeBuilder()
        {
            PhoneRegex = new Regex(@"(1?[-.\s(]{0,3}[0-9]{2,4}[-.\-_\s\)]{1,3}[\d-_\s]{4,8}(-_\s?\d{1,8})?)|1\d{10}|\d{3,7}[-_ ー‐―-]\d{3,8}([-_ー‐―-]|[*#]\d)?\d{3,8}");
            GenderRegex = new Regex(@"(男性)|(女性)|(男.女)|(男|女)|性別", RegexOptions.IgnoreCase);
            // Captures the run of one or more digits at the very end of a string, for example "12"
            // in "Room12".
            bigNumberRegex = new Regex(@"(\d{1,})$");
        }

        #endregion

        #region Public Method

        internal static void AssignPersonalInfoFromKeyValues(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
        {
            AssignPersonalInfoByKeyValuePattern(resume, text, tree);
        }

        internal static void AssignCareerObjectiveFromKeyValues(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
        {
            AssignCareerObjectiveByKeyValuePattern(resume, text, tree);
        }
        #endregion
    }
}
