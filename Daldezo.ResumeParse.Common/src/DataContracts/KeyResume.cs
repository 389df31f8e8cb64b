/*
 * Holds the keyword strings pulled from one résumé, one string per section, tied to a résumé by
 * Resume_Id. Each keyword property carries attributes naming the résumé paragraph it comes from,
 * and job-related ones also name a sub-paragraph and job-info type. KeyAddInfo and KeyOther carry
 * only ResumeField, with no paragraph. The nested enum names the parts a builder looks for; its
 * member names do not always equal the paragraph strings used in the attributes.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    #region 简历关键字

    /// <summary>
    /// 简历关键字
    /// </summary>
    [DataContract]
    public sealed class KeyResume
    {
        /// <summary>
        /// 简历基本信息Id
        /// </summary>
        [DataMember]
        public int Resume_Id { get; set; }
        /// <summary>
        /// 基本信息关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("基本信息关键字")]
        [ResumeField, ResumeFieldParagraph("PersonalInfomation")]
        public string KeyPersonInfo { get; set; }
        /// <summary>
        /// 技能关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("技能关键字")]
        [ResumeField, ResumeFieldParagraph("ITSkill")]
        public string KeySkill { get; set; }
        /// <summary>
        /// 语言技能关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("语言技能关键字")]
        [ResumeField, ResumeFieldParagraph("LanguageSkill")]
        public string KeyLanguageSkill { get; set; }
        /// <summary>
        /// 自我介绍关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("自我介绍关键字")]
        [ResumeField, ResumeFieldParagraph("SelfAssessment")]
        public string KeySelfAssessment { get; set; }
        /// <summary>
        /// 培训关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("培训关键字")]
        [ResumeField, ResumeFieldParagraph("TraingInfo")]
        public string KeyTraining { get; set; }
        /// <summary>
        /// 求职意向关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("求职意向关键字")]
        [ResumeField, JobInfoType("CareerObjective"), ResumeFieldParagraph("JobInfo"),ResumeFieldSubParagraph("CareerObjective")]
        public string KeyCareerObjective { get; set; }
        /// <summary>
        /// 最近工作关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("最近工作关键字")]
        [ResumeField, JobInfoType("CurrentJob"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("CurrentJob")]
        public string KeyCurrentWorkInfo { get; set; }
        /// <summary>
        /// 最高学历关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("最高学历关键字")]
        [ResumeField("KeyHighestEducation"), ResumeFieldParagraph("Education"), MatchFields("Degree")]
        public string KeyHighestEducation { get; set; }
        /// <summary>
        /// 教育经历关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("教育经历关键字")]
        [ResumeField, ResumeFieldParagraph("Education")]
        public string KeyEducation { get; set; }
        /// <summary>
        /// 工作经历关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("工作经历关键字")]
        [ResumeField, JobInfoType("WorkExperience"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("WorkExperience")]
        public string KeyWorkExperience { get; set; }
         /// <summary>
        /// 项目经验关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("项目经验关键字")]
        [ResumeField, JobInfoType("ProjectExperience"), ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("ProjectExperience")]
        public string KeyProjectExperience { get; set; }
        /// <summary>
        /// 附加信息关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("附加信息关键字")]
        [ResumeField]
        public string KeyAddInfo { get; set; }
        /// <summary>
        /// 证书关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("证书关键字")]
        [ResumeField, ResumeFieldParagraph("Certification")]
        public string KeyCertification { get; set; }
        /// <summary>
        /// 联系方式关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("联系方式关键字")]
        [ResumeField, ResumeFieldParagraph("PersonalInfomation")]
        public string KeyContactInfo { get; set; }
        /// <summary>
        /// 实习经历关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("实习经历关键字")]
        [ResumeField, ResumeFieldParagraph("JobInfo"), ResumeFieldSubParagraph("InternShipExperience")]
        public string KeyInternExperience { get; set; }
        /// <summary>
        /// 其他关键字
        /// </summary>
        [DataMember]
        [System.ComponentModel.Description("其他关键字")]
        [ResumeField]
        public string KeyOther { get; set; }

        /// <summary>
        /// The résumé parts a builder looks for; callers pass each member's name on.
        /// </summary>
        public enum ParagraphKeyResume
        {
            /// <summary>
            /// Takes the implicit value 0, so an unset ParagraphKeyResume reads as Personal.
            /// KeyPersonInfo and KeyContactInfo both use the paragraph string "PersonalInfomation",
            /// which is different text from this name.
            /// </summary>
            Personal,
            /// <summary>
            /// Same text as the "Education" paragraph used by both KeyHighestEducation and
            /// KeyEducation.
            /// </summary>
            Education,
            /// <summary>
            /// Plural here, while KeyWorkExperience uses the singular "WorkExperience" for both its
            /// sub-paragraph and job-info type.
            /// </summary>
            WorkExperiences,
            /// <summary>
            /// Same text as the sub-paragraph and job-info type on KeyCareerObjective, under
            /// paragraph "JobInfo".
            /// </summary>
            CareerObjective,
            /// <summary>
            /// Same text as the sub-paragraph and job-info type on KeyCurrentWorkInfo, although the
            /// property name uses different wording.
            /// </summary>
            CurrentJob,
            /// <summary>
            /// Same text as the paragraph on KeySkill.
            /// </summary>
            ITSkill,
            /// <summary>
            /// Same text as the paragraph on KeyLanguageSkill.
            /// </summary>
            LanguageSkill,
            /// <summary>
            /// Same text as the paragraph on KeyCertification.
            /// </summary>
            Certification,
            /// <summary>
            /// KeyTraining uses the paragraph string "TraingInfo", which is different text from
            /// this name.
            /// </summary>
            TrainingRecord,
            /// <summary>
            /// Same text as the sub-paragraph and job-info type on KeyProjectExperience.
            /// </summary>
            ProjectExperience,
            /// <summary>
            /// KeySelfAssessment uses the paragraph string "SelfAssessment", not this name. As the
            /// last member it has the value 10, and inserting members above it renumbers it. No
            /// member exists for internship, additional information or other keywords.
            /// </summary>
            SelfDescription
        }
    }
    #endregion

}
