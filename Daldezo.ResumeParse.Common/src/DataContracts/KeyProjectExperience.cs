/*
 * Holds the keywords that labelled a project entry, paired through MatchFields with the value
 * fields of the project view model's proExpInfo. Info_Id, Resume_Id and work_experience_id carry
 * no tags, so they take no part in the field lists. Entries appear both in
 * AnalyseRawResume.ProjectExperience and in a work experience's ProjectViewModel list.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 项目经验关键字
    /// </summary>
    [DataContract]
    public sealed class KeyProjectExperience
    {
        [DataMember]
        public int Info_Id { get; set; }

        [DataMember]
        public int Resume_Id { get; set; }

        [DataMember]
        public int work_experience_id { get; set; }

        [DataMember]
        [Description("项目名称关键字")]
        [ResumeField, MatchFields("ProjectName")]
        public string KeyProjectName { get; set; }

        [DataMember]
        [Description("工作职责关键字")]
        [ResumeField, MatchFields("JobDuty")]
        public string KeyJobDuty { get; set; }

        [DataMember]
        [Description("项目描述关键字")]
        [ResumeField, MatchFields("Description")]
        public string KeyDescription { get; set; }

        /// <summary>
        /// The start and end keywords share the field name KeyDate and both match Date. The tags
        /// alone cannot tell them apart; only the property they sit on does.
        /// </summary>
        [DataMember]
        [Description("起始时间关键字")]
        [ResumeField("KeyDate"), MatchFields("Date")]
        public string KeyStartingDate { get; set; }

        [DataMember]
        [Description("截止时间关键字")]
        [ResumeField("KeyDate"), MatchFields("Date")]
        public string KeyEndingDate { get; set; }

        /// <summary>
        /// ProjectExperienceKeyOther has no MatchFields.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("ProjectExperienceKeyOther")]
        public string KeyOther { get; set; }
    }
}
