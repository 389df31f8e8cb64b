/*
 * One work-history entry of a résumé. It holds dates, company, role, location ids, pay, duties,
 * reporting line, team size and achievements, with English versions of the text fields. Only
 * DataMember members take part in data-contract serialization. ToHtml HTML-encodes the ten
 * free-text fields in place, and a private flag makes the encoding happen at most once per object,
 * including across serialized copies.
 */
using System;
using System.Web;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 工作经历
    /// </summary>
    [Serializable]
    [DataContract]
    public class ResumeExperience
    {
        /// <summary>
        /// Id and ResumeId carry no DataMember attribute, so data-contract serialization leaves
        /// them out. Binary serialization through Serializable still keeps them.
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
        /// 公司名
        /// </summary>
        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// 公司英文名
        /// </summary>
        [DataMember]
        public string CompanyEn { get; set; }

        /// <summary>
        /// A plain int, so a missing industry shows up as 0. This differs from CompanyTypeId and
        /// the location ids, which are nullable.
        /// </summary>
        [DataMember]
        public int IndustryId { get; set; }

        /// <summary>
        /// 公司性质Id
        /// </summary>
        [DataMember]
        public int? CompanyTypeId { get; set; }

        /// <summary>
        /// 职位名称
        /// </summary>
        [DataMember]
        public string RoleName { get; set; }

        /// <summary>
        /// 职位英文名称
        /// </summary>
        [DataMember]
        public string RoleNameEn { get; set; }

        /// <summary>
        /// Nullable, so "not given" is stored as null rather than 0. The same holds for ProvinceId
        /// and CityId.
        /// </summary>
        [DataMember]
        public int? CountryId { get; set; }

        [DataMember]
        public int? ProvinceId { get; set; }

        [DataMember]
        public int? CityId { get; set; }

        /// <summary>
        /// 货币类型
        /// </summary>
        [DataMember]
        public int? CurrencyType { get; set; }

        /// <summary>
        /// 年薪
        /// </summary>
        [DataMember]
        public int? Salary { get; set; }

        /// <summary>
        /// 主要工作内容
        /// </summary>
        [DataMember]
        public string Responsibility { get; set; }

        /// <summary>
        /// 主要工作内容 (英文)
        /// </summary>
        [DataMember]
        public string ResponsibilityEn { get; set; }

        /// <summary>
        /// 汇报对象(上级)
        /// </summary>
        [DataMember]
        public string ReportObject { get; set; }

        /// <summary>
        /// 汇报对象(上级) 英文
        /// </summary>
        [DataMember]        
        public string ReportObjectEn { get; set; }

        /// <summary>
        /// 下属人数
        /// </summary>
        [DataMember]
        public int? Subordinate { get; set; }

        /// <summary>
        /// 工作业绩
        /// </summary>
        [DataMember]
        public string Achievement { get; set; }

        /// <summary>
        /// 工作业绩 (英文）
        /// </summary>
        [DataMember]
        public string AchievementEn { get; set; }

       
        /// <summary>
        /// Private but marked DataMember, so the encoded flag is written and read with the data
        /// contract. A copy deserialized after ToHtml keeps its encoded text and skips a second
        /// pass.
        /// </summary>
        [DataMember]
        private bool IsHtml { get; set; }
        /// <summary>
        /// 转到html格式
        /// </summary>
        public void ToHtml()
        {
            // Returning here when IsHtml is set keeps a second call from encoding the text again
            // and producing "&amp;amp;".
            if (IsHtml)
            {
                return;
            }

            // Only the ten text fields are encoded, each skipped when null or empty. For example,
            // "Sales & Ops" becomes "Sales &amp; Ops". Dates, ids, Salary, CurrencyType and
            // Subordinate are not touched.
            if (!string.IsNullOrEmpty(Achievement))
            {
                Achievement = HttpUtility.HtmlEncode(Achievement);
            }

            if (!string.IsNullOrEmpty(AchievementEn))
            {
                AchievementEn = HttpUtility.HtmlEncode(AchievementEn);
            }

            if (!string.IsNullOrEmpty(Company))
            {
                Company = HttpUtility.HtmlEncode(Company);
            }

            if (!string.IsNullOrEmpty(CompanyEn))
            {
                CompanyEn = HttpUtility.HtmlEncode(CompanyEn);
            }

            if (!string.IsNullOrEmpty(ReportObject))
            {
                ReportObject = HttpUtility.HtmlEncode(ReportObject);
            }

            if (!string.IsNullOrEmpty(ReportObjectEn))
            {
                ReportObjectEn = HttpUtility.HtmlEncode(ReportObjectEn);
            }

            if (!string.IsNullOrEmpty(Responsibility))
            {
                Responsibility = HttpUtility.HtmlEncode(Responsibility);
            }

            if (!string.IsNullOrEmpty(ResponsibilityEn))
            {
                ResponsibilityEn = HttpUtility.HtmlEncode(ResponsibilityEn);
            }

            if (!string.IsNullOrEmpty(RoleName))
            {
                RoleName = HttpUtility.HtmlEncode(RoleName);
            }

            if (!string.IsNullOrEmpty(RoleNameEn))
            {
                RoleNameEn = HttpUtility.HtmlEncode(RoleNameEn);
            }

            // Set after every text field is processed. From then on, the object counts as
            // HTML-encoded for display.
            IsHtml = true;
        }  
    }
}
