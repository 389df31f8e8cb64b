/*
 * Holds one education entry read from a resume; EduInfoViewModel pairs it with KeyEducation. Id
 * and ResumeId carry no tags. School, Major and Degree take the ResumeField default and are
 * matched by KeyEducation's MatchFields of the same names.
 */
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 简历教育经历对象
    /// </summary>
    [DataContract]
    public sealed class RawEducation : IExtensibleDataObject
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ResumeId { get; set; }

        [ResumeField]
        [DataMember]
        [Description("学校")]
        public string School { get; set; }

        [ResumeField]
        [DataMember]
        [Description("专业")]
        public string Major { get; set; }

        [ResumeField]
        [DataMember]
        [Description("学历")]
        public string Degree { get; set; }

        /// <summary>
        /// StartingDate and EndingDate carry identical tags, field name Date and paragraph Date.
        /// Only the property tells start from end.
        /// </summary>
        [ResumeField("Date")]
        [ResumeFieldParagraph("Date")]
        [DataMember]
        [Description("入学时间")]
        public string StartingDate { get; set; }

        [ResumeField("Date")]
        [ResumeFieldParagraph("Date")]
        [DataMember]
        [Description("毕业时间")]
        public string EndingDate { get; set; }

        /// <summary>
        /// EducationOtherInfo is a field name of its own.
        /// </summary>
        [ResumeField("EducationOtherInfo")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
