/*
 * Pairs one training entry, RawTraining, with its keywords, KeyTraining, as an entry of
 * AnalyseRawResume.TraingInfo. Both are null until set.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 培训经历：内容与关键字
    /// </summary>
    [DataContract]
    public class TrainingViewModel
    {
        [DataMember]
        [Description("培训经历")]
        public RawTraining trainInfo { get; set; }

        [DataMember]
        [Description("培训经历关键字")]
        public KeyTraining trainKey { get; set; }
    }
}
