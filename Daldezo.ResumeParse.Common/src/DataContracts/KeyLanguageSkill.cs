/*
 * Holds the keywords that labelled a language-skill entry. Each MatchFields value matches the
 * same-named property on RawLanguageSkill, which LanguageSkillViewModel pairs with this class.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 语言能力关键字
    /// </summary>
    [DataContract]
    public sealed class KeyLanguageSkill
    {
        [DataMember]
        public int Info_Id { get; set; }

        [DataMember]
        public int Resume_Id { get; set; }

        [DataMember]
        [Description("语言关键字")]
        [ResumeField, MatchFields("Language")]
        public string KeyLanguage { get; set; }

        [DataMember]
        [Description("语言等级关键字")]
        [ResumeField, MatchFields("LanguageLevel")]
        public string KeyLanguageLevel { get; set; }

        /// <summary>
        /// The property is spelled Keyo0alLevel, but ResumeField names it KeyOralLevel. Field
        /// lookups by ResumeField name see KeyOralLevel, while serialization uses the property
        /// name. MatchFields ties it to RawLanguageSkill.OralLevel.
        /// </summary>
        [DataMember]
        [Description("口语水平关键字")]
        [ResumeField("KeyOralLevel"), MatchFields("OralLevel")]
        public string Keyo0alLevel { get; set; }

        /// <summary>
        /// LanguageSkillKeyOther has no MatchFields, so it pairs with no single value field.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("LanguageSkillKeyOther")]
        public string KeyOther { get; set; }
    }
}
