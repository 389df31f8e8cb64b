/*
 * Maps each paragraph name from ResumeParagraph to the key tag string that marks that paragraph.
 * The Key_ fields are public static and not read-only, but the dictionary copies their values when
 * it is first built, so later changes to a field do not reach it. Callers are expected to read
 * ParagraphKeyDic rather than build their own mapping.
 */
using System.Collections.Generic;

namespace Daldezo.ResumeParse.ResumeParser.ParagraphCommon
{
    /// <summary>
    /// paragraph and keys for pattern
    /// </summary>
    internal class ParagraphKeys
    {
        //key列表

        public static string Key_WorkExperience = "KeyWorkExperience";
        public static string Key_CurrentJob = "KeyCurrentWorkInfo";
        public static string Key_CareerObjective = "KeyCareerObjective";
        public static string Key_ProjectExperience = "KeyProjectExperience";
        public static string Key_AppliedPosition = "KeyAppliedPositionTitle";
        public static string Key_Education = "KeyEducation";
        public static string Key_Training = "KeyTraining";
        public static string Key_LanguageSkill = "KeyLanguageSkill";

        public static string Key_PersonalInfomation = "KeyPersonInfo";
        public static string Key_SelfAssessment = "KeySelfAssessment";
        public static string Key_Skill = "KeySkill";
        public static string Key_Certification = "KeyCertification";
        public static string Key_Rewards = "KeyRewards";
        public static string Key_Hobby = "KeyHobbies";

        /// <summary>
        /// Stays null until ParagraphKeyDic is first read.
        /// </summary>
        private static Dictionary<string, string> paragraphKeyDic;
        public static Dictionary<string, string> ParagraphKeyDic
        {
            get
            {
                // No lock is taken, so two threads reading at the same time for the first time may
                // each build a dictionary, though both will hold the same entries.
                if (paragraphKeyDic == null)
                {
                    // Holds 14 entries, one for each Key_ field; the collection initializer throws
                    // if two paragraph names are equal strings.
                    paragraphKeyDic = new Dictionary<string, string>
                    {
                        {ResumeParagraph.CareerObjective_Paragraph, Key_CareerObjective},
                        {ResumeParagraph.CurrentJob_Paragraph, Key_CurrentJob},
                        {ResumeParagraph.WorkExperience_Paragraph, Key_WorkExperience},
                        {ResumeParagraph.ProjectExperience_Paragraph, Key_ProjectExperience},
                        {ResumeParagraph.AppliedPosition_Paragraph, Key_AppliedPosition},
                        {ResumeParagraph.PersonalInfomation_Paragraph,Key_PersonalInfomation},
                        {ResumeParagraph.Education_Paragraph, Key_Education},
                        {ResumeParagraph.Certification_Paragraph, Key_Certification},
                        {ResumeParagraph.TraingInfo_Paragraph, Key_Training},
                        {ResumeParagraph.Skill_Paragraph, Key_Skill},
                        {ResumeParagraph.LanguageSkill_Paragraph, Key_LanguageSkill},
                        {ResumeParagraph.SelfAssessment_Paragraph, Key_SelfAssessment},
                        {ResumeParagraph.Rewards_Paragraph, Key_Rewards},
                        {ResumeParagraph.Hobby_Paragraph, Key_Hobby}
                    };
                }
                // The same instance is returned on every call, so a caller that changes it changes
                // it for all callers.
                return paragraphKeyDic;
            }
        }
    }
}
