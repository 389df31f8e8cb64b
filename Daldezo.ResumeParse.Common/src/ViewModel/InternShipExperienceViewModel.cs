/*
 * Pairs one internship with its keywords. It uses the same RawWorkExperience and KeyWorkExperience
 * types as WorkExperienceViewModel, but has no project list.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 实习经历：内容与关键字
    /// </summary>
    [DataContract]
    public class InternShipExperienceViewModel
    {
        [DataMember]
        [Description("实习经历")]
        public RawWorkExperience workExpInfo { get; set; }

        [DataMember]
        [Description("实习经历关键字")]
        public KeyWorkExperience workExpKey { get; set; }
    }
}
