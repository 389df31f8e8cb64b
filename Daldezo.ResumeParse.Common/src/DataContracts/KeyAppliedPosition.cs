/*
 * Carries the keywords for the position a resume applies to: company, job title and date, plus a
 * catch-all. Each is serialized as a data member.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    [DataContract]
    public sealed class KeyAppliedPosition
    {
        [DataMember]
        public int Resume_Id { get; set; }


        /// <summary>
        /// The three specific keywords each give their ResumeField name explicitly, pair it with a
        /// MatchFields name, and share the JobInfoType value AppliedPosition.
        /// </summary>
        [DataMember]
        [Description("应聘公司关键字")]
        [ResumeField("KeyAppliedCompany")]
        [MatchFields("Company")]
        [JobInfoType("AppliedPosition")]
        public string KeyAppliedCompany { get; set; }

        [DataMember]
        [Description("应聘职位关键字")]
        [ResumeField("KeyAppliedPositionTitle")]
        [MatchFields("JobTitle")]
        [JobInfoType("AppliedPosition")]
        public string KeyAppliedPositionTitle { get; set; }

        [DataMember]
        [Description("应聘时间关键字")]
        [ResumeField("KeyAppliedDate")]
        [MatchFields("Date")]
        [JobInfoType("AppliedPosition")]
        public string KeyAppliedDate { get; set; }

        /// <summary>
        /// Catch-all with only an explicit ResumeField name, and no MatchFields or JobInfoType.
        /// </summary>
        [DataMember]
        [Description("应聘职位其他信息关键字")]
        [ResumeField("KeyAppliedPostionOther")]
        public string KeyOther { get; set; }

    }
}
