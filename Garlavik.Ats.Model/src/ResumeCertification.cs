using System;
using System.Runtime.Serialization;
using System.Web;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 简历资证书
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeCertification
    {
        /// <summary>
        /// Id and ResumeId have no DataMember attribute, so data contract serialization leaves them
        /// out.
        /// </summary>
        public int Id { get; set; }

        public int ResumeId { get; set; }

        /// <summary>
        /// 取得日期
        /// </summary>
        [DataMember]
        public DateTime ObtainedDate { get; set; }

        /// <summary>
        /// 资格证书名称
        /// </summary>
        [DataMember]
        public string Certification { get; set; }

        /// <summary>
        /// 资格证书英文名称
        /// </summary>
        [DataMember]
        public string CertificationEn { get; set; }

        /// <summary>
        /// 分数
        /// </summary>
        [DataMember]
        public int? Mark { get; set; }

        /// <summary>
        /// IsHtml is serialized, so the encoded state survives a round trip and the text is not
        /// encoded again after deserializing.
        /// </summary>
        [DataMember]
        private bool IsHtml { get; set; }
        /// <summary>
        /// 转到html格式
        /// </summary>
        public void ToHtml()
        {
            // ToHtml encodes each field only once. Calling it again would turn "&amp;" into
            // "&amp;amp;", so this flag stops a second pass.
            if (IsHtml)
            {
                return;
            }

            // Null and empty values are left as they are.
            if (!string.IsNullOrEmpty(Certification))
            {
                Certification = HttpUtility.HtmlEncode(Certification);
            }

            if (!string.IsNullOrEmpty(CertificationEn))
            {
                CertificationEn = HttpUtility.HtmlEncode(CertificationEn);
            }

            IsHtml = true;
        }
         
    }
}
