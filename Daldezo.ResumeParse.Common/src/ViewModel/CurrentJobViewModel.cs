/*
 * Pairs the current-job values with their keywords. Both are null until set, and
 * AnalyseRawResume.CurrentJob holds a single one.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 目前工作：内容与关键字
    /// </summary>
    [DataContract]
    public class CurrentJobViewModel
    {
        [DataMember]
        [Description("目前工作")]
        public RawCurrentWorkInfo ValueInfo { get; set; }

        [DataMember]
        [Description("目前工作关键字")]
        public KeyCurrentWorkInfo KeyInfo { get; set; }
    }
}
