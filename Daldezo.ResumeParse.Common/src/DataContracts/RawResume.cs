/*
 * Holds one parsed resume as a data contract: a resume id plus nested sections, each either a
 * single object or a list of per-entry objects. Members not declared here survive a round trip
 * through ExtensionData.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 原始简历对象
    /// </summary>
    [DataContract]
    public sealed class RawResume: IExtensibleDataObject
    {
        /// <summary>
        /// Not required: if its element is absent, reading gives 0. Absent optional members below
        /// read as null, so their lists must be null-checked.
        /// </summary>
        [Description("简历ID")]
        [DataMember]
        public int Resume_Id { get; set; }

        /// <summary>
        /// IsRequired makes DataContractSerializer throw when reading input that has no element for
        /// this member. The education, work experience and career objective members below behave
        /// the same way.
        /// </summary>
        [Description("基本信息")]
        [DataMember(IsRequired = true)]
        public RawPersonalInformation PersonalInfomation { get; set; }

        [Description("教育信息")]
        [DataMember(IsRequired = true)]
        public List<RawEducation> Educations { get; set; }

        [Description("工作经验")]
        [DataMember(IsRequired = true)]
        public List<RawWorkExperience> WorkExperiences { get; set; }

        [Description("求职意向")]
        [DataMember(IsRequired = true)]
        public RawCareerIntension CareerObjective { get; set; }

        [Description("附加信息")]
        [DataMember]
        public RawAdditionalInformation AdditionalInformation { get; set; }

        [Description("其他信息")]
        [DataMember]
        public RawOtherInfomation OtherInfomation { get; set; }

        [Description("语言技能")]
        [DataMember]
        public List<RawLanguageSkill> LanguageSkill { get; set; }

        [Description("IT技能")]
        [DataMember]
        public RawSkill ITSkill { get; set; }

        [Description("证书")]
        [DataMember]
        public List<RawCertification> Certifications { get; set; }

        [Description("培训信息")]
        [DataMember]
        public List<RawTraining> TraingInfo { get; set; }

        [Description("项目经验")]
        [DataMember]
        public List<RawProjectExperience> ProjectExperience { get; set; }

        [Description("其他信息")]
        [DataMember]
        public string OtherInfo { get; set; }

        /// <summary>
        /// Filled by the serializer with elements this contract does not declare, and written back
        /// on reserialization.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
