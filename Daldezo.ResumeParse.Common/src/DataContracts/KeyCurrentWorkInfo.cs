/*
 * Holds the keywords that labelled the current-job fields; each MatchFields value names a value
 * field. Company, JobTitle and Salary are the ResumeField names RawCurrentWorkInfo carries. There
 * is no Info_Id or Resume_Id, and AnalyseRawResume reaches this through a single
 * CurrentJobViewModel.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 目前工作关键字
    /// </summary>
    [DataContract]
    public sealed class KeyCurrentWorkInfo
    {
        [DataMember]
        [Description("目前公司关键字")]
        [ResumeField, MatchFields("Company")]
        public string KeyCurrentCompany { get; set; }

        [DataMember]
        [Description("目前职位关键字")]
        [ResumeField, MatchFields("JobTitle")]
        public string KeyCurrentTitle { get; set; }

        [DataMember]
        [Description("目前薪资关键字")]
        [ResumeField, MatchFields("Salary")]
        public string KeyCurrentSalary { get; set; }

        [DataMember]
        [Description("目前行业关键字")]
        [ResumeField, MatchFields("Industry")]
        public string KeyCurrentIndustry { get; set; }

        [DataMember]
        [Description("目前工作开始时间关键字")]
        [ResumeField, MatchFields("Date")]
        public string KeyCurrentJobStartDate { get; set; }

        /// <summary>
        /// The field name KeyCurrentJobOther differs from the value side's CurrentJobOther. It has
        /// no MatchFields, so it pairs with no single value field.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("KeyCurrentJobOther")]
        public string KeyOther { get; set; }
    }
}
