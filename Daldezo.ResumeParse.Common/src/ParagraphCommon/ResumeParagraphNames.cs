/*
 * Defines the fixed names of the 15 resume paragraph kinds and exposes them as a single set for
 * membership checks. AllParagraphNameSet is built from the constants on first read and reused
 * afterwards. ParagraphKeys uses the same constants as the keys of its heading map.
 */
using System.Collections.Generic;

namespace Daldezo.ResumeParse.Common.ParagraphCommon
{
    /// <summary>
    /// 简历段落名字
    /// </summary>
    public class ResumeParagraphNames
    {
        public const string CareerObjective_Paragraph = "CareerObjective";
        public const string CurrentJob_Paragraph = "CurrentJob";
        public const string WorkExperience_Paragraph = "WorkExperience";
        public const string ProjectExperience_Paragraph = "ProjectExperience";
        public const string AppliedPosition_Paragraph = "AppliedPosition";
        public const string Education_Paragraph = "Education";
        public const string PersonalInfomation_Paragraph = "PersonalInfomation";
        public const string LanguageSkill_Paragraph = "LanguageSkill";
        public const string SelfAssessment_Paragraph = "SelfAssessment";
        public const string TraingInfo_Paragraph = "TraingInfo";
        public const string Certification_Paragraph = "Certification";
        /// <summary>
        /// The value differs from the constant's name, so comparisons must use "ITSkill", not
        /// "Skill".
        /// </summary>
        public const string Skill_Paragraph = "ITSkill";
        public const string Rewards_Paragraph = "Rewards";
        /// <summary>
        /// The value "Hobbies" is also the value of PhraseLabel.Hobbies, so comparing strings alone
        /// cannot tell this paragraph name from that phrase label. The same holds for
        /// "SelfAssessment" and "Rewards".
        /// </summary>
        public const string Hobby_Paragraph = "Hobbies";
        public const string InternShipExperience_Paragraph = "InternShipExperience";

        /// <summary>
        /// Stays null until AllParagraphNameSet is first read.
        /// </summary>
        private static HashSet<string> allParagraphNameSet = null;

        public static HashSet<string> AllParagraphNameSet
        {
            get
            {
                if (allParagraphNameSet == null)
                {
                    // HashSet.Add ignores a repeated value instead of throwing, so the set has 15
                    // entries only because all 15 constants are different.
                    allParagraphNameSet = new HashSet<string>();
                    allParagraphNameSet.Add(ResumeParagraphNames.CareerObjective_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.CurrentJob_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.WorkExperience_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.ProjectExperience_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.AppliedPosition_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.Education_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.PersonalInfomation_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.LanguageSkill_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.SelfAssessment_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.TraingInfo_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.Certification_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.Skill_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.Rewards_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.Hobby_Paragraph);
                    allParagraphNameSet.Add(ResumeParagraphNames.InternShipExperience_Paragraph);
                }
                // As with ParagraphKeys.ParagraphKeyDic, every caller gets the same instance, so a
                // change made through one reference is seen by all callers.
                return allParagraphNameSet;
            }
        }
    }
}
