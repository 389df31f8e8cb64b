/*
 * Pairs one project with its keywords. It is used in AnalyseRawResume.ProjectExperience and in
 * WorkExperienceViewModel's project list; both properties are null until set.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 项目经验：内容与关键字
    /// </summary>
    [DataContract]
    public class ProjectExperienceViewModel
    {
        [DataMember]
        [Description("项目经验")]
        public RawProjectExperience proExpInfo { get; set; }

        [DataMember]
        [Description("项目经验关键字")]
        public KeyProjectExperience proExpKey { get; set; }
    }
}
