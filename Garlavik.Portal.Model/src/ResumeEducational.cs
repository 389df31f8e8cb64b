using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// One education entry. Major and School have En partners; DegreeId has none, so the language
    /// copy leaves it.
    /// </summary>
    public class ResumeEducational
    {

        /// <summary>
        /// 标识
        /// </summary>
        /// <value></value>
        public int Id { get; set; }
        /// <summary>
        /// 简历ID
        /// </summary>
        /// <value></value>
        public int ResumeId { get; set; }
        /// <summary>
        /// 学历
        /// </summary>
        /// <value></value>
        public int DegreeId { get; set; }

        /// <summary>
        /// 专业ID
        /// </summary>
        /// <value></value>
        public int MajorId { get; set; }
        /// <summary>
        /// 专业
        /// </summary>
        /// <value></value>
        public string Major { get; set; }

        /// <summary>
        /// 专业（英文）
        /// </summary>
        /// <value></value>
        public string MajorEn { get; set; }

        /// <summary>
        /// 学校ID
        /// </summary>
        /// <value></value>
        public int SchoolId { get; set; }
        /// <summary>
        /// 学校
        /// </summary>
        /// <value></value>
        public string School { get; set; }
        /// <summary>
        /// 学校（英文）
        /// </summary>
        /// <value></value>
        public string SchoolEn { get; set; }
        /// <summary>
        /// 教育开始时间
        /// </summary>
        /// <value></value>       
        public DateTime StartDate { get; set; }
        /// <summary>
        /// 教育结束时间
        /// </summary>
        /// <value></value>
        public DateTime EndDate { get; set; }
    }

}
