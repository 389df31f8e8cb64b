/*
 * Holds the keywords that labelled an IT-skill entry. ITSkillViewModel pairs it with RawSkill, and
 * the MatchFields values Skill, Level and Experience name the value fields each keyword belongs
 * to. Info_Id and Resume_Id carry no tags.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// IT技能关键字
    /// </summary>
    [DataContract]
    public sealed class KeySkill
    {
        [DataMember]
        public int Info_Id { get; set; }

        [DataMember]
        public int Resume_Id { get; set; }

        [DataMember]
        [Description("技能名称关键字")]
        [ResumeField, MatchFields("Skill")]
        public string KeySkillName { get; set; }

        [DataMember]
        [Description("技能水平关键字")]
        [ResumeField, MatchFields("Level")]
        public string KeyLevel { get; set; }

        [DataMember]
        [Description("使用经验关键字")]
        [ResumeField, MatchFields("Experience")]
        public string KeyExperience { get; set; }

        /// <summary>
        /// ITSkillKeyOther is a field name of its own, with no MatchFields.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("ITSkillKeyOther")]
        public string KeyOther { get; set; }
    }
}
