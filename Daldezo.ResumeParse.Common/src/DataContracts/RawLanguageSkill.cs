/*
 * Holds one language-skill entry read from a resume; LanguageSkillViewModel pairs it with
 * KeyLanguageSkill. Id and ResumeId carry no tags.
 */
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 简历语言能力对象
    /// </summary>
    [DataContract]
    public sealed class RawLanguageSkill : IExtensibleDataObject
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ResumeId { get; set; }

        [ResumeField]
        [DataMember]
        [Description("语言")]
        public string Language { get; set; }

        [ResumeField]
        [DataMember]
        [Description("语言等级")]
        public string LanguageLevel { get; set; }

        /// <summary>
        /// KeyLanguageSkill.Keyo0alLevel matches this property through MatchFields("OralLevel").
        /// </summary>
        [ResumeField]
        [DataMember]
        [Description("口语水平")]
        public string OralLevel { get; set; }

        /// <summary>
        /// LanguageSkillOtherInfo is a field name of its own.
        /// </summary>
        [ResumeField("LanguageSkillOtherInfo")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
