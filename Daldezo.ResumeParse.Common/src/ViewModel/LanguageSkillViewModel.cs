/*
 * Pairs one language skill with its keywords, as an entry of AnalyseRawResume.LanguageSkill. Both
 * properties are null until set.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 语言能力：内容与关键字
    /// </summary>
    [DataContract]
    public class LanguageSkillViewModel
    {
        [DataMember]
        [Description("语言能力")]
        public RawLanguageSkill LanguageList { get; set; }

        [DataMember]
        [Description("语言能力关键字")]
        public KeyLanguageSkill LanguageKey { get; set; }
    }
}
