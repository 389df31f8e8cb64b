/*
 * Pairs one IT skill, RawSkill, with its keywords, KeySkill, as an entry of
 * AnalyseRawResume.ITSkill. Both are null until set.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// IT技能：内容与关键字
    /// </summary>
    [DataContract]
    public class ITSkillViewModel
    {
        [DataMember]
        [Description("IT技能")]
        public RawSkill ITInfo { get; set; }

        [DataMember]
        [Description("IT技能关键字")]
        public KeySkill ITKey { get; set; }
    }
}
