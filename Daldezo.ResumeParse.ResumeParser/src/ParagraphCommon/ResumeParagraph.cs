/*
 * Defines the paragraph names used as keys in ParagraphKeys.ParagraphKeyDic. Some values differ
 * from their field names, such as Skill_Paragraph holding "ITSkill" and Hobby_Paragraph holding
 * "Hobbies", so lookups must use the string values. These fields are mutable statics, and changing
 * one after ParagraphKeyDic has been built does not change that dictionary's keys.
 */
namespace Daldezo.ResumeParse.ResumeParser.ParagraphCommon
{
    /// <summary>
    /// not use General field changed into Paragraph field name
    /// </summary>
    internal class ResumeParagraph
    {
        public ResumeParagraph()
        {
     
        }
        //分块名称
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
        public static string Skill_Paragraph = "ITSkill";
        public static string Rewards_Paragraph = "Rewards";
        public static string Hobby_Paragraph = "Hobbies";
    }
}
