/*
 * Holds the current-job values read from a resume; CurrentJobViewModel pairs it with
 * KeyCurrentWorkInfo. The ResumeField names Company, JobTitle and Salary are what that class's
 * MatchFields point at.
 */
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 目前工作对象
    /// </summary>
    [DataContract]
    public sealed class RawCurrentWorkInfo : IExtensibleDataObject
    {
        [ResumeField("Company")]
        [DataMember]
        [Description("目前公司")]
        public string CurrentCompany { get; set; }

        [ResumeField("JobTitle")]
        [DataMember]
        [Description("目前职位")]
        public string CurrentTitle { get; set; }

        [ResumeField("Salary")]
        [DataMember]
        [Description("目前薪资")]
        public string CurrentSalary { get; set; }

        /// <summary>
        /// The field name CurrentJobOther differs from the keyword side's KeyCurrentJobOther.
        /// </summary>
        [ResumeField("CurrentJobOther")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
