/*
 * Pairs one education entry with its keywords, as an entry of AnalyseRawResume.Educations. Both
 * are null until set.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 教育经历：内容与关键字
    /// </summary>
    [DataContract]
    public class EduInfoViewModel
    {
        [DataMember]
        [Description("教育经历")]
        public RawEducation EduInfo { get; set; }

        [DataMember]
        [Description("教育经历关键字")]
        public KeyEducation KeyEduInfo { get; set; }
    }
}
