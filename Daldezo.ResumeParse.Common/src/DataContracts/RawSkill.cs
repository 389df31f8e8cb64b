/*
 * Describes one IT skill entry of a resume as a data contract. Its four text fields carry
 * ResumeField and the two ids do not. Unknown members are kept in ExtensionData across a round
 * trip.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 简历技能对象
    /// </summary>
    [DataContract]
    public sealed class RawSkill:IExtensibleDataObject
    {
        /// <summary>
        /// Members without an Order are written in alphabetical name order, so Experience comes
        /// before Id whatever the declaration order.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ResumeId { get; set; }

        /// <summary>
        /// 技能名称
        /// </summary>
        [ResumeField]
        [DataMember]
        [Description("技能名称")]
        public string Skill { get; set; }

        /// <summary>
        /// 技能水平
        /// </summary>
        [ResumeField]
        [DataMember]
        [Description("技能水平")]
        public string Level { get; set; }

        /// <summary>
        /// 技能使用经验
        /// </summary>
        [ResumeField]
        [DataMember]
        [Description("技能使用经验")]
        public string Experience { get; set; }

        /// <summary>
        /// 其他信息
        /// </summary>
        [ResumeField("ITSkillOtherInfo")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
