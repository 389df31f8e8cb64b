/*
 * Holds one training entry of a resume: dates, organization, location, course and certificate,
 * each text in a Chinese and an English form. Members marked DataMember take part in data-contract
 * serialization, while Id and ResumeId are not marked. ToHtml rewrites the text fields in place
 * with HTML-encoded values and records this in IsHtml, which is itself a DataMember, so an entry
 * encoded before serialization is still flagged when read back and is not encoded again.
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using Garlavik.Category.Model;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 简历拓展项  (受训经历)
    /// </summary>
    ///
    [Serializable, DataContract]
    public class ResumeTraining
    {
        /// <summary>
        /// 编号
        /// </summary>
        public Int32 Id { get; set; }
        /// <summary>
        /// 简历编号
        /// </summary>
        public Int32 ResumeId { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        /// <summary>
        /// 机构
        /// </summary>
        [DataMember]
        public String Organization { get; set; }
        /// <summary>
        /// 机构(英文)
        /// </summary>
        [DataMember]
        public String OrganizationEn { get; set; }
        /// <summary>
        /// 训练地点Id
        /// </summary>
        [DataMember]
        public int LocationId { get; set; }
        /// <summary>
        /// 训练地点
        /// </summary>
        /// 
        [DataMember]
        public string Location { get; set; }
        /// <summary>
        /// 训练地点(英文)
        /// </summary>
        [DataMember]
        public string LocationEn { get; set; }
        /// <summary>
        /// 受训课程
        /// </summary>
        [DataMember]
        public string Course { get; set; }
        /// <summary>
        /// 受训课程(英文)
        /// </summary>
        [DataMember]
        public string CourseEn { get; set; }
        /// <summary>
        /// 证书
        /// </summary>
        [DataMember]
        public string Certification { get; set; }
        /// <summary>
        /// 证书(英文)
        /// </summary>
        [DataMember]
        public string CeritificationEn { get; set; }
        /// <summary>
        /// HTML编码已经转换
        /// </summary>
        [DataMember]
        private bool IsHtml { get; set; }

        /// <summary>
        /// Encoding replaces the stored values, so after this call the properties hold encoded text
        /// rather than the raw input; read raw text before calling. Null and empty fields are left
        /// untouched, and LocationId is not text and is not changed.
        /// </summary>
        public void ToHtml()
        {
            // The guard keeps the call idempotent: without it a second call would encode again,
            // turning a&amp;b into a&amp;amp;b.
            if (IsHtml)
            {
                return;
            }
            if (!String.IsNullOrEmpty(CeritificationEn))
            {
                CeritificationEn = HttpUtility.HtmlEncode(CeritificationEn);
            }
            if (!String.IsNullOrEmpty(Certification))
            {
                Certification = HttpUtility.HtmlEncode(Certification);
            }
            if (!String.IsNullOrEmpty(Course))
            {
                Course = HttpUtility.HtmlEncode(Course);
            }
            if (!String.IsNullOrEmpty(CourseEn))
            {
                CourseEn = HttpUtility.HtmlEncode(CourseEn);
            }
            if (!String.IsNullOrEmpty(Location))
            {
                Location = HttpUtility.HtmlEncode(Location);
            }
            if (!String.IsNullOrEmpty(LocationEn))
            {
                LocationEn = HttpUtility.HtmlEncode(LocationEn);
            }
            if (!String.IsNullOrEmpty(Organization))
            {
                Organization = HttpUtility.HtmlEncode(Organization);
            }
            if (!String.IsNullOrEmpty(OrganizationEn))
            {
                OrganizationEn = HttpUtility.HtmlEncode(OrganizationEn);
            }
            // The flag is set even when every field was empty, so text assigned after this call is
            // not encoded by a later ToHtml.
            IsHtml = true;
        }
    }
}
