/*
 * Holds the keywords that labelled each certification field. It pairs with RawCertification
 * through MatchFields: each value names a ResumeField on that class, so KeyName's
 * CertificationName matches RawCertification.Name and KeyReceiveDate's Date matches ReceivingDate.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// 证书关键字
    /// </summary>
    [DataContract]
    public sealed class KeyCertification
    {
        [DataMember]
        public int Info_Id { get; set; }

        [DataMember]
        public int Resume_Id { get; set; }

        [DataMember]
        [Description("证书名称关键字")]
        [ResumeField("CertificationKeyName"), MatchFields("CertificationName")]
        public string KeyName { get; set; }

        [DataMember]
        [Description("获得时间关键字")]
        [ResumeField, MatchFields("Date")]
        public string KeyReceiveDate { get; set; }

        [DataMember]
        [Description("成绩关键字")]
        [ResumeField, MatchFields("Score")]
        public string KeyScore { get; set; }

        /// <summary>
        /// OtherInfo has a ResumeField name of its own but no MatchFields, so it pairs with no
        /// single value field.
        /// </summary>
        [DataMember]
        [Description("其他关键字")]
        [ResumeField("CertificationKeyOtherInfo")]
        public string OtherInfo { get; set; }
    }
}
