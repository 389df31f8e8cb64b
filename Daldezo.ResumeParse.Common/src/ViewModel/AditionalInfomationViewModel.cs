/*
 * Pairs the additional-information text with its keywords. Both are null until set, and
 * AnalyseRawResume.AdditionalInformation holds one of these.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 附加信息：内容与关键字
    /// </summary>
    [DataContract]
    public class AditionalInfomationViewModel
    {
        [DataMember]
        [Description("附加信息")]
        public RawAdditionalInformation AddInfo { get; set; }

        [DataMember]
        [Description("附加信息关键字")]
        public KeyAdditionalInformation AddKey { get; set; }
    }
}
