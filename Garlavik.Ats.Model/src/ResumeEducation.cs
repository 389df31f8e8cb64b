/*
 * One education entry of a résumé, with dates, school, major and degree. Only members marked
 * DataMember take part in data-contract serialization. ToHtml encodes the text fields in place
 * once, and a private flag records that this has been done.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 教育经历
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeEducation
    {
        /// <summary>
        /// Id and ResumeId have no DataMember attribute, so data-contract serialization leaves them
        /// out. Binary serialization still includes them.
        /// </summary>
        public int Id { get; set; }

        public int ResumeId { get; set; }

        /// <summary>
        /// 起始日期
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 终止日期
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 学校Id
        /// </summary>
        [DataMember]
        public int SchoolId { get; set; }

        /// <summary>
        /// 学校名称
        /// </summary>
        [DataMember]
        public string SchoolName { get; set; }

        /// <summary>
        /// 学校英文名称
        /// </summary>
        [DataMember]
        public string SchoolNameEn { get; set; }

        /// <summary>
        /// 专业Id
        /// </summary>
        [DataMember]
        public int MajorId { get; set; }

        /// <summary>
        /// 专业名称
        /// </summary>
        [DataMember]
        public string MajorName { get; set; }

        /// <summary>
        /// 专业英文名称
        /// </summary>
        [DataMember]
        public string MajorNameEn { get; set; }

        /// <summary>
        /// 学历Id
        /// </summary>
        [DataMember]
        public int DegreeId { get; set; } 

        /// <summary>
        /// 学历名称
        /// </summary>
        [DataMember]
        public string DegreeName { get; set; } 


        /// <summary>
        /// Private, yet marked DataMember, so the encoded state travels with a serialized copy. A
        /// deserialized, already encoded entry is then not encoded again.
        /// </summary>
        [DataMember]
        private bool IsHtml { get; set; }
        /// <summary>
        /// 转到html格式
        /// </summary>
        public void ToHtml()
        {
            // Returns early so that a second call does not turn "&amp;" into "&amp;amp;".
            if (IsHtml)
            {
                return;
            }

            // Only the five text fields are encoded, and null or empty ones are skipped. For
            // example, "R&D" becomes "R&amp;D". Ids, DegreeId and the dates stay as they are.
            if (!string.IsNullOrEmpty(DegreeName))
            {
                DegreeName = HttpUtility.HtmlEncode(DegreeName);
            }

            if (!string.IsNullOrEmpty(MajorName))
            {
                MajorName = HttpUtility.HtmlEncode(MajorName);
            }

            if (!string.IsNullOrEmpty(MajorNameEn))
            {
                MajorNameEn = HttpUtility.HtmlEncode(MajorNameEn);
            }

            if (!string.IsNullOrEmpty(SchoolName))
            {
                SchoolName = HttpUtility.HtmlEncode(SchoolName);
            }

            if (!string.IsNullOrEmpty(SchoolNameEn))
            {
                SchoolNameEn = HttpUtility.HtmlEncode(SchoolNameEn);
            }

            // Set only after every field is encoded, so the flag marks the whole entry as
            // HTML-ready.
            IsHtml = true;
        }
         
    }
}
