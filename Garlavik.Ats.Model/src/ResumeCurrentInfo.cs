/*
 * Holds a resume's current job details as free text for data contract serialization. ToHtml
 * encodes them in place, and the private IsHtml flag limits this to once per object.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace Garlavik.Ats.Model
{
    [Serializable]
    [DataContract]
    public class ResumeCurrentInfo
    {
        /// <summary>
        /// Not a DataMember, so data contract serialization leaves it out.
        /// </summary>
        public int ResumeId { get; set; }
        /// <summary>
        /// 当前公司
        /// </summary>
        [DataMember]
        public string CurrentCompany { get; set; }

        /// <summary>
        /// 当前职位
        /// </summary>
        [DataMember]
        public string CurrentTitle { get; set; }

        /// <summary>
        /// 当前薪水
        /// </summary>
        [DataMember]
        public string CurrentSalary { get; set; }

        /// <summary>
        /// 当前行业
        /// </summary>
        [DataMember]
        public string CurrentIndustry { get; set; }

        /// <summary>
        /// 入职时间
        /// </summary>
        [DataMember]
        public string CurrentJobStartDate { get; set; }

        /// <summary>
        /// 其他
        /// </summary>
        [DataMember]
        public string Other { get; set; }

        /// <summary>
        /// A private DataMember, so the encoded state travels with serialized copies and a
        /// deserialized, already encoded object is not encoded again.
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
            // Encodes company, industry, salary, title and Other; CurrentJobStartDate keeps its
            // raw text. Null or empty values are skipped.
            if (!String.IsNullOrEmpty(CurrentCompany))
            {
                CurrentCompany = HttpUtility.HtmlEncode(CurrentCompany);
            }
            if (!String.IsNullOrEmpty(CurrentIndustry))
            {
                CurrentIndustry = HttpUtility.HtmlEncode(CurrentIndustry);
            }
            if (!String.IsNullOrEmpty(CurrentSalary))
            {
                CurrentSalary = HttpUtility.HtmlEncode(CurrentSalary);
            }
            if (!String.IsNullOrEmpty(CurrentTitle))
            {
                CurrentTitle = HttpUtility.HtmlEncode(CurrentTitle);
            }
            if (!String.IsNullOrEmpty(Other))
            {
                Other = HttpUtility.HtmlEncode(Other);
            }
            // Set only after encoding, so later calls change nothing: "<b>" becomes "&lt;b&gt;"
            // once and never "&amp;lt;b&amp;gt;".
            IsHtml = true;
        }
    }
}
