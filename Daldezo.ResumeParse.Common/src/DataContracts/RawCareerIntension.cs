/*
 * Holds the job-seeking preferences read from a resume. ResumeId carries no tag, so it stays out
 * of the field lists. Where ResumeField gives a name, that name, not the property name, is the one
 * the keyword side's MatchFields must use.
 */
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 简历求职意向对象; the field names match KeyCareerIntension's MatchFields.
    /// </summary>
    [DataContract]
    public sealed class RawCareerIntension : IExtensibleDataObject
    {
        [DataMember]
        public int ResumeId { get; set; }

        [ResumeField]
        [DataMember]
        [Description("期望行业")]
        public string Industry { get; set; }

        [ResumeField]
        [DataMember]
        [Description("期望工作地点")]
        public string Location { get; set; }

        /// <summary>
        /// JobTitle and Salary are also the field names on RawCurrentWorkInfo. Those names alone do
        /// not tell the two sections apart; the CareerObjective and CurrentJob sub-paragraph tags
        /// on AnalyseRawResume differ.
        /// </summary>
        [ResumeField("JobTitle")]
        [DataMember]
        [Description("期望职位")]
        public string Position { get; set; }

        [ResumeField("Salary")]
        [DataMember]
        [Description("期望薪资")]
        public string DesiredSalary { get; set; }

        [ResumeField("Currency")]
        [DataMember]
        [Description("期望薪资币种")]
        public string DesiredSalaryCurrency { get; set; }

        [ResumeField]
        [DataMember]
        [Description("工作类型")]
        public string TypeOfEmployment { get; set; }

        [ResumeField]
        [DataMember]
        [Description("到岗时间")]
        public string Availability { get; set; }

        /// <summary>
        /// CareerIntensionOtherInfo is a field name of its own.
        /// </summary>
        [ResumeField("CareerIntensionOtherInfo")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
