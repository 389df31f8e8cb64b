using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 教育信息
    /// </summary>
    public sealed class ResumeEducationView
    {
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 学校
        /// </summary>
        public string SchoolName { get; set; }

        /// <summary>
        /// 学校英文
        /// </summary>
        public string SchoolNameEn { get; set; }

        /// <summary>
        /// 专业
        /// </summary>
        public string MajorName { get; set; }

        /// <summary>
        /// 专业英文
        /// </summary>
        public string MajorNameEn { get; set; }

        /// <summary>
        /// 学位
        /// </summary>
        public string DegreeName { get; set; }
    }
}
