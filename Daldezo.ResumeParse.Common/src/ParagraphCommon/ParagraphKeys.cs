/*
 * Supplies the Chinese heading text for each resume paragraph, keyed by the paragraph names in
 * ResumeParagraphNames, and holds two default probability thresholds. The headings are public
 * static fields. ParagraphKeyDic builds its map from them on first access and returns that same
 * dictionary on every later call.
 */
using System.Collections.Generic;

namespace Daldezo.ResumeParse.Common.ParagraphCommon
{
    /// <summary>
    ///  提取简历源文件之后，各段落的关键词列表
    /// </summary>
    public class ParagraphKeys
    {
        /// <summary>
        /// The paragraph key_ default probability threshold
        /// </summary>
        public static double ParagraphKey_DefaultProbabilityThreshold = 0.7;
        /// <summary>
        /// The paragraph key_ default probability low threshold
        /// </summary>
        public static double ParagraphKey_DefaultProbabilityLowThreshold = 0.2;
        /// <summary>
        /// The name of the intern-experience paragraph.
        /// </summary>
        public static string ParagraphKey_InternExperience = ResumeParagraphNames.InternShipExperience_Paragraph;
        /// <summary>
        /// The Key_ headings are copied into ParagraphKeyDic when it is first built. Changing one
        /// of them afterwards does not update the dictionary that already exists.
        /// </summary>
        public static string Key_WorkExperience = "工作经历";
        public static string Key_CurrentJob = "目前工作";
        public static string Key_CareerObjective = "求职意向";
        public static string Key_ProjectExperience = "项目经验";
        public static string Key_AppliedPosition = "应聘职位";
        public static string Key_Education = "学历程度";
        public static string Key_Training = "培训情况";
        public static string Key_LanguageSkill = "语言能力";
        public static string Key_PersonalInfomation = "个人信息";
        public static string Key_SelfAssessment = "自我评价";
        public static string Key_Skill = "IT技能";
        public static string Key_Certification = "专业证书";
        public static string Key_Rewards = "获得奖项";
        public static string Key_Hobby = "兴趣爱好";
        public static string Key_InternExperience = "实习经历";

        /// <summary>
        /// Stays null until ParagraphKeyDic is first read; after that it holds the shared map.
        /// </summary>
        private static Dictionary<string, string> paragraphKeyDic = null;

        /// <summary>
        /// Gets the paragraph key dic.
        /// </summary>
        /// <value>
        /// The paragraph key dic.
        /// </value>
        public static Dictionary<string, string> ParagraphKeyDic
        {
            get
            {
                if (paragraphKeyDic == null)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, so each paragraph
                    // name can be added only once; the 15 names used here are all different. For
                    // example, the key "ITSkill" maps to "IT技能", and "Hobbies" maps to "兴趣爱好".
                    paragraphKeyDic = new Dictionary<string, string>();
                    paragraphKeyDic.Add(ResumeParagraphNames.CareerObjective_Paragraph, Key_CareerObjective);
                    paragraphKeyDic.Add(ResumeParagraphNames.CurrentJob_Paragraph, Key_CurrentJob);
                    paragraphKeyDic.Add(ResumeParagraphNames.WorkExperience_Paragraph, Key_WorkExperience);
                    paragraphKeyDic.Add(ResumeParagraphNames.ProjectExperience_Paragraph, Key_ProjectExperience);
                    paragraphKeyDic.Add(ResumeParagraphNames.AppliedPosition_Paragraph, Key_AppliedPosition);
                    paragraphKeyDic.Add(ResumeParagraphNames.PersonalInfomation_Paragraph, Key_PersonalInfomation);
                    paragraphKeyDic.Add(ResumeParagraphNames.Education_Paragraph, Key_Education);
                    paragraphKeyDic.Add(ResumeParagraphNames.Certification_Paragraph, Key_Certification);
                    paragraphKeyDic.Add(ResumeParagraphNames.TraingInfo_Paragraph, Key_Training);
                    paragraphKeyDic.Add(ResumeParagraphNames.Skill_Paragraph, Key_Skill);
                    paragraphKeyDic.Add(ResumeParagraphNames.LanguageSkill_Paragraph, Key_LanguageSkill);
                    paragraphKeyDic.Add(ResumeParagraphNames.SelfAssessment_Paragraph, Key_SelfAssessment);
                    paragraphKeyDic.Add(ResumeParagraphNames.Rewards_Paragraph, Key_Rewards);
                    paragraphKeyDic.Add(ResumeParagraphNames.Hobby_Paragraph, Key_Hobby);
                    paragraphKeyDic.Add(ResumeParagraphNames.InternShipExperience_Paragraph, Key_InternExperience);
                }
                // Every caller gets the same instance, so an entry one caller adds or removes is
                // seen by all the others.
                return paragraphKeyDic;
            }
        }

    }
}
