/*
 * Holds one certification read from a resume; CertificationViewModel pairs it with
 * KeyCertification. Id and ResumeId carry no tags.
 */
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;
using System.ComponentModel;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 简历证书对象
    /// </summary>
    [DataContract]
    public sealed class RawCertification : IExtensibleDataObject
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int ResumeId { get; set; }

        /// <summary>
        /// The field name CertificationName, not Name, is what KeyCertification.KeyName's
        /// MatchFields points at.
        /// </summary>
        [ResumeField("CertificationName")]
        [DataMember]
        [Description("证书名称")]
        public string Name { get; set; }

        /// <summary>
        /// Date is used both as the field name and as a paragraph tag. KeyReceiveDate matches it.
        /// </summary>
        [ResumeField("Date")]
        [ResumeFieldParagraph("Date")]
        [DataMember]
        [Description("获得时间")]
        public string ReceivingDate { get; set; }

        [ResumeField]
        [DataMember]
        [Description("成绩")]
        public string Score { get; set; }

        /// <summary>
        /// CertificationOtherInfo has no counterpart in KeyCertification.
        /// </summary>
        [ResumeField("CertificationOtherInfo")]
        [DataMember]
        [Description("其他信息")]
        public string OtherInfo { get; set; }

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
