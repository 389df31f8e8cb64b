/*
 * Maps resume paragraph names to the key strings that stand for each paragraph type, and holds two
 * probability thresholds. ParagraphKeyDic builds its table from the ResumeParagraphNames fields on
 * first access and returns that same instance afterwards. Lookups compare the stored string
 * values, not the field names.
 */
using System.Collections.Generic;

namespace Daldezo.ResumeParse.NewResumeParser.ParagraphCommon
{
    class ParagraphKeys
    {
        /// <summary>
        /// These are public static fields rather than constants, so any code can reassign them at
        /// run time. The low threshold (0.2) sits below the default one (0.7).
        /// </summary>
        public static double ParagraphKey_DefaultProbabilityThreshold = 0.7;
        public static double ParagraphKey_DefaultProbabilityLowThreshold = 0.2;

        /// <summary>
        /// 职务经验
        /// </summary>
        public static string Key_WorkExperience = "KeyWorkExperience";

        /// <summary>
        /// 现在的工作
        /// </summary>
        public static string Key_CurrentJob = "KeyCurrentWorkInfo";

        /// <summary>
        /// 求职意向
        /// </summary>
        public static string Key_CareerObjective = "KeyCareerObjective";

        /// <summary>
        /// 项目经验
        /// </summary>
        public static string Key_ProjectExperience = "KeyProjectExperience";

        /// <summary>
        /// 应聘职位
        /// </summary>
        public static string Key_AppliedPosition = "KeyAppliedPositionTitle";

        /// <summary>
        /// 学历
        /// </summary>
        public static string Key_Education = "KeyEducation";

        public static string Key_Training = "KeyTraining";

        public static string Key_LanguageSkill = "KeyLanguageSkill";

        /// <summary>
        /// Several key values differ from their field names: this one is "KeyPersonInfo", and
        /// Key_CurrentJob is "KeyCurrentWorkInfo". Code matching stored keys sees those strings,
        /// not the field names.
        /// </summary>
        public static string Key_PersonalInfomation = "KeyPersonInfo";

        public static string Key_SelfAssessment = "KeySelfAssessment";

        public static string Key_Skill = "KeySkill";

        public static string Key_Certification = "KeyCertification";

        public static string Key_Rewards = "KeyRewards";

        public static string Key_Hobby = "KeyHobbies";

        public static string Key_InternExperience = "KeyInternExperience";

        /// <summary>
        /// Stays null until the first read of ParagraphKeyDic fills it.
        /// </summary>
        private static Dictionary<string, string> paragraphKeyDic;
        public static Dictionary<string, string> ParagraphKeyDic
        {
            get
            {
                // Built only once. Every later caller gets the same dictionary object, so an entry
                // one caller adds or removes is seen by all later callers.
                if (paragraphKeyDic == null)
                {
                    paragraphKeyDic = new Dictionary<string, string>();
                    // Dictionary.Add throws ArgumentException on a repeated key, so every
                    // paragraph name added here must be distinct. The fourteen local names are
                    // distinct.
                    paragraphKeyDic.Add(ResumeParagraphNames.CareerObjective_Paragraph, ParagraphKeys.Key_CareerObjective);
                    paragraphKeyDic.Add(ResumeParagraphNames.CurrentJob_Paragraph, ParagraphKeys.Key_CurrentJob);
                    paragraphKeyDic.Add(ResumeParagraphNames.WorkExperience_Paragraph, ParagraphKeys.Key_WorkExperience);
                    paragraphKeyDic.Add(ResumeParagraphNames.ProjectExperience_Paragraph, ParagraphKeys.Key_ProjectExperience);
                    paragraphKeyDic.Add(ResumeParagraphNames.AppliedPosition_Paragraph, ParagraphKeys.Key_AppliedPosition);
                    paragraphKeyDic.Add(ResumeParagraphNames.PersonalInfomation_Paragraph, ParagraphKeys.Key_PersonalInfomation);
                    paragraphKeyDic.Add(ResumeParagraphNames.Education_Paragraph, ParagraphKeys.Key_Education);
                    paragraphKeyDic.Add(ResumeParagraphNames.Certification_Paragraph, ParagraphKeys.Key_Certification);
                    paragraphKeyDic.Add(ResumeParagraphNames.TraingInfo_Paragraph, ParagraphKeys.Key_Training);
                    paragraphKeyDic.Add(ResumeParagraphNames.Skill_Paragraph, ParagraphKeys.Key_Skill);
                    paragraphKeyDic.Add(ResumeParagraphNames.LanguageSkill_Paragraph, ParagraphKeys.Key_LanguageSkill);
                    paragraphKeyDic.Add(ResumeParagraphNames.SelfAssessment_Paragraph, ParagraphKeys.Key_SelfAssessment);
                    paragraphKeyDic.Add(ResumeParagraphNames.Rewards_Paragraph, ParagraphKeys.Key_Rewards);
                    paragraphKeyDic.Add(ResumeParagraphNames.Hobby_Paragraph, ParagraphKeys.Key_Hobby);
                    // The internship name comes from the Common namespace's ResumeParagraphNames
                    // because the local class has no such field. Add would throw if its value
                    // equalled one of the fourteen names above, leaving the backing field set but
                    // partly filled.
                    paragraphKeyDic.Add(Daldezo.ResumeParse.Common.ParagraphCommon.ResumeParagraphNames.InternShipExperience_Paragraph, ParagraphKeys.Key_InternExperience);
                }
                return paragraphKeyDic;
            }
        }
    }
}
