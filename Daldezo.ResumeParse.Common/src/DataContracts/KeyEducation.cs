/*
 * Holds the keywords that labelled an education entry. School, Major and Degree in MatchFields
 * match the same-named properties on RawEducation, which EduInfoViewModel pairs with this class.
 * Info_Id and Resume_Id carry no tags.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 教育经历关键字
    /// </summary>
    [DataContract]
    public sealed class KeyEducation
    {
        [DataMember]
        public int Info_Id { get; set; }

        [DataMember]
        public int Resume_Id { get; set; }

        [DataMember]
        [Description("学校关键字")]
        [ResumeField, MatchFields("School")]
        public string KeySchool { get; set; }

        [DataMember]
        [Description("专业关键字")]
        [ResumeField, MatchFields("Major")]
        public string KeyMajor { get; set; }

        [DataMember]
        [Description("学历关键字")]
        [ResumeField, MatchFields("Degree")]
        public string KeyDegree { get; set; }

        /// <summary>
        /// EducationKeyOther is a field name of its own, with no MatchFields.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("EducationKeyOther")]
        public string KeyOther { get; set; }
    }
}
