/*
 * Holds fourteen paragraph-name strings and gathers them into one set, built on the first read of
 * AllParagraphNameSet and reused afterwards. The internship name that ParagraphKeys maps is not in
 * this set.
 */
using System.Collections.Generic;

namespace Daldezo.ResumeParse.NewResumeParser.ParagraphCommon
{
    class ResumeParagraphNames
    {
        public static string CareerObjective_Paragraph = "CareerObjective";

        public static string CurrentJob_Paragraph = "CurrentJob";

        public static string WorkExperience_Paragraph = "WorkExperience";

        public static string ProjectExperience_Paragraph = "ProjectExperience";

        public static string AppliedPosition_Paragraph = "AppliedPosition";

        public static string Education_Paragraph = "Education";

        public static string PersonalInfomation_Paragraph = "PersonalInfomation";

        public static string LanguageSkill_Paragraph = "LanguageSkill";

        public static string SelfAssessment_Paragraph = "SelfAssessment";

        public static string TraingInfo_Paragraph = "TraingInfo";

        public static string Certification_Paragraph = "Certification";

        /// <summary>
        /// The stored value is "ITSkill", not "Skill", so a membership test or key lookup with
        /// "Skill" finds nothing.
        /// </summary>
        public static string Skill_Paragraph = "ITSkill";

        public static string Rewards_Paragraph = "Rewards";

        public static string Hobby_Paragraph = "Hobbies";

        /// <summary>
        /// Stays null until the first read of AllParagraphNameSet.
        /// </summary>
        private static HashSet<string> allParagraphNameSet;
        public static HashSet<string> AllParagraphNameSet
        {
            get
            {
                // Filled only once, and every later read returns this same set, so changes made
                // through the property last for all callers. The default string comparer is
                // case-sensitive, so "education" would not match "Education".
                if (allParagraphNameSet == null)
                {
                    allParagraphNameSet = new HashSet<string>();
                    // HashSet.Add returns false on a repeated value instead of throwing. A
                    // duplicate name here would leave the set with fewer than fourteen entries
                    // without any error.
                    allParagraphNameSet.Add(CareerObjective_Paragraph);
                    allParagraphNameSet.Add(CurrentJob_Paragraph);
                    allParagraphNameSet.Add(WorkExperience_Paragraph);
                    allParagraphNameSet.Add(ProjectExperience_Paragraph);
                    allParagraphNameSet.Add(AppliedPosition_Paragraph);
                    allParagraphNameSet.Add(Education_Paragraph);
                    allParagraphNameSet.Add(PersonalInfomation_Paragraph);
                    allParagraphNameSet.Add(LanguageSkill_Paragraph);
                    allParagraphNameSet.Add(SelfAssessment_Paragraph);
                    allParagraphNameSet.Add(TraingInfo_Paragraph);
                    allParagraphNameSet.Add(Certification_Paragraph);
                    allParagraphNameSet.Add(Skill_Paragraph);
                    allParagraphNameSet.Add(Rewards_Paragraph);
                    allParagraphNameSet.Add(Hobby_Paragraph);
                }
                return allParagraphNameSet;
            }
        }
    }
}
