/*
 * Pairs the personal-information values with their keywords, KeytPersonalInformation. Both are
 * null until set, and a resume holds one.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 基本信息：内容与关键字
    /// </summary>
    [DataContract]
    public class BaseInfoViewModel
    {
        [DataMember]
        [Description("基本信息")]
        public RawPersonalInformation BaseInfo { get; set; }

        [DataMember]
        [Description("基本信息关键字")]
        public KeytPersonalInformation KeyBase { get; set; }
    }
}
