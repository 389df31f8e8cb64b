/*
 * Pairs one certification with its keywords, as a single entry of AnalyseRawResume.Certifications.
 * Both properties are null until set.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;

namespace Daldezo.ResumeParse.Common.ViewModel
{
    /// <summary>
    /// 证书：内容与关键字
    /// </summary>
    [DataContract]
    public class CertificationViewModel
    {
        [DataMember]
        [Description("证书")]
        public RawCertification certificationInfo { get; set; }

        [DataMember]
        [Description("证书关键字")]
        public KeyCertification certificationKey { get; set; }
    }
}
