using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 培训经历
    /// </summary>
    public sealed class ResumeTrainingView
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
        /// 机构
        /// </summary>        
        public string Organization { get; set; }

        /// <summary>
        /// 机构英文
        /// </summary>
        public string OrganizationEn { get; set; }

        /// <summary>
        /// 地点
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// 地点英文
        /// </summary>
        public string LocationEn { get; set; }

        /// <summary>
        /// 课程
        /// </summary>
        public string Course { get; set; }

        /// <summary>
        /// 课程英文
        /// </summary>
        public string CourseEn { get; set; }

        /// <summary>
        /// 证书
        /// </summary>
        public string Certification { get; set; }

        /// <summary>
        /// 证书英文
        /// </summary>
        public string CeritificationEn { get; set; }
    }
}
