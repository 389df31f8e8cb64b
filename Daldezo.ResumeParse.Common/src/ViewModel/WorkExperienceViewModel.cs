/*
 * Pairs one job with its keywords and may also hold the projects done in it, each as a
 * ProjectExperienceViewModel. It uses the same value and keyword types as
 * InternShipExperienceViewModel; only the project list sets it apart.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 工作经历：内容与关键字
    /// </summary>
    [DataContract]
    public class WorkExperienceViewModel
    {
        [DataMember]
        [Description("工作经历")]
        public RawWorkExperience workExpInfo { get; set; }

        [DataMember]
        [Description("工作经历关键字")]
        public KeyWorkExperience workExpKey { get; set; }

        /// <summary>
        /// Projects done within this job; null unless set.
        /// </summary>
        [DataMember]
        [Description("项目经验")]
        public List<ProjectExperienceViewModel> ProjectViewModel { get; set; }
    }
}
