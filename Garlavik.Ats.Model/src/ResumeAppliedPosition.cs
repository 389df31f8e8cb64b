/*
 * Holds a resume's applied companies, positions, time and notes as data contract text, and can
 * HTML-encode them in place once per object.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace Garlavik.Ats.Model
{
    [Serializable]
    [DataContract]
    public class ResumeAppliedPosition
    {
        /// <summary>
        /// Not a DataMember, so data contract serialization leaves it out.
        /// </summary>
        public int ResumeId { get; set; }

        /// <summary>
        /// 等应聘的公司列表
        /// </summary>
        [DataMember]
        public string AppliedCompany { get; set; }

        [DataMember]
        public string AppliedPosition { get; set; }

        [DataMember]
        public string AppliedTime { get; set; }

        [DataMember]
        public string Other { get; set; }

        /// <summary>
        /// Marked DataMember although private, so the encoded state is serialized with the object
        /// and an already encoded copy is not encoded again after deserialization.
        /// </summary>
        [DataMember]
        private bool IsHtml { get; set; }

        /// <summary>
        /// 根据数据类型对属性值进行Html编码
        /// </summary>
        public void ToHtml()
        {
            if (IsHtml)
            {
                return;
            }
            // Encodes AppliedCompany, AppliedPosition and Other; AppliedTime keeps its raw text.
            // Null or empty values are skipped.
            if (!String.IsNullOrEmpty(AppliedCompany))
            {
                AppliedCompany = HttpUtility.HtmlEncode(AppliedCompany);
            }
            if (!String.IsNullOrEmpty(AppliedPosition))
            {
                AppliedPosition = HttpUtility.HtmlEncode(AppliedPosition);
            }
            if (!String.IsNullOrEmpty(Other))
            {
                Other = HttpUtility.HtmlEncode(Other);
            }
            IsHtml = true;
        }
    }
}
