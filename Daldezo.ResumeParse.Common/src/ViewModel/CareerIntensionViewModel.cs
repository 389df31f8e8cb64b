/*
 * Pairs the career-objective values with their keywords. Both are null until set, and
 * AnalyseRawResume.CareerObjective holds one.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 求职意向：内容与关键字
    /// </summary>
    [DataContract]
    public class CareerIntensionViewModel
    {
        [DataMember]
        [Description("求职意向")]
        public RawCareerIntension CareerInfo { get; set; }

        [DataMember]
        [Description("求职意向关键字")]
        public KeyCareerIntension CareerKey { get; set; }
    }
}
