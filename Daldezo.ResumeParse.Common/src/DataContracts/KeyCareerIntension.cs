/*
 * Holds the keywords for a resume's career-intention part: desired industry, location, position,
 * salary, employment type, currency, availability and other. They are kept as serialized string
 * properties tagged with custom attributes.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    [DataContract]
    public sealed class KeyCareerIntension
    {
        /// <summary>
        /// Same name and type as the Resume_Id on FileModel and on the other keyword contracts.
        /// </summary>
        [DataMember]
        public int Resume_Id { get; set; }

        /// <summary>
        /// ResumeField takes no argument here, while KeyOther passes an explicit name. Five
        /// properties (industry, location, position, salary, availability) also carry JobInfoType
        /// CareerObjective.
        /// </summary>
        [DataMember]
        [Description("意向行业关键字")]
        [ResumeField]
        [MatchFields("Industry")]
        [JobInfoType("CareerObjective")]
        public string KeyDesiredIndustry { get; set; }

        [DataMember]
        [Description("意向工作地点关键字")]
        [ResumeField]
        [MatchFields("Location")]
        [JobInfoType("CareerObjective")]
        public string KeyDesiredLocation { get; set; }

        [DataMember]
        [Description("意向岗位关键字")]
        [ResumeField]
        [MatchFields("JobTitle")]
        [JobInfoType("CareerObjective")]
        public string KeyDesiredPosition { get; set; }

        [DataMember]
        [Description("薪资描述关键字")]
        [ResumeField]
        [MatchFields("Salary")]
        [JobInfoType("CareerObjective")]
        public string KeyDesiredSalary { get; set; }

        /// <summary>
        /// Lacks the JobInfoType attribute that the industry, location, position, salary and
        /// availability keywords carry.
        /// </summary>
        [DataMember]
        [Description("有意向工作类型关键字")]
        [ResumeField]
        [MatchFields("TypeOfEmployment")]
        public string KeyDesiredTypeOfEmployment { get; set; }

        /// <summary>
        /// Its MatchFields name is Currency, and like the employment-type keyword it has no
        /// JobInfoType attribute.
        /// </summary>
        [DataMember]
        [Description("现在的薪资关键字")]
        [ResumeField]
        [MatchFields("Currency")]
        public string KeyDesiredSalaryCurrency { get; set; }

        [DataMember]
        [Description("到岗时间关键字")]
        [ResumeField]
        [MatchFields("Availability")]
        [JobInfoType("CareerObjective")]
        public string KeyDesiredAvailability { get; set; }

        /// <summary>
        /// Catch-all tagged only with the explicit ResumeField name CareerIntensionKeyOther.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("CareerIntensionKeyOther")]
        public string KeyOther { get; set; }
    }
}
