using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 工作经历
    /// </summary>
    public sealed class ResumeExperienceView
    {
        /// <summary>
        /// 开始工作时间
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 结束工作时间
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 公司
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// 公司英文
        /// </summary>
        public string CompanyEn { get; set; }

        /// <summary>
        /// 行业
        /// </summary>
        public string Industry { get; set; }

        /// <summary>
        /// 公司类型
        /// </summary>
        public string CompanyType { get; set; }

        /// <summary>
        /// 职位
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// 职位英文
        /// </summary>
        public string RoleNameEn { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 省份
        /// </summary>
        public string Province { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 薪资类型
        /// </summary>
        public string CurrencyType { get; set; }

        /// <summary>
        /// 薪资范围
        /// </summary>
        public int? Salary { get; set; }

        /// <summary>
        /// 职责描述
        /// </summary>
        public string Responsibility { get; set; }

        /// <summary>
        /// 职责描述英文
        /// </summary>
        public string ResponsibilityEn { get; set; }

        /// <summary>
        /// 汇报对象
        /// </summary>
        public string ReportObject { get; set; }

        /// <summary>
        /// 汇报对象英文
        /// </summary>
        public string ReportObjectEn { get; set; }

        /// <summary>
        /// 下属人数
        /// </summary>
        public int? Subordinate { get; set; }

        /// <summary>
        /// 工作业绩
        /// </summary>
        public string Achievement { get; set; }

        /// <summary>
        /// 工作业绩英文
        /// </summary>
        public string AchievementEn { get; set; }
    }
}
