namespace Garlavik.Portal.Model
{
    /// <summary>
    /// One work entry. Company, Role, Responsibility, ReportObject and Achievement are the fields
    /// whose En partners the language copy fills.
    /// </summary>
    public class ResumeExperience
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
        /// 开始时间
        /// </summary>
        /// <value></value>
        public System.DateTime StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        /// <value></value>
        public System.DateTime EndDate { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        /// <value></value>
        public string Company { get; set; }
        /// <summary>
        /// 公司名称（英文）
        /// </summary>
        /// <value></value>
        public string CompanyEn { get; set; }
        /// <summary>
        /// 所属行业
        /// </summary>
        /// <value></value>
        public int IndustryId { get; set; }
        /// <summary>
        /// 公司规模
        /// </summary>
        /// <value></value>
        public int? CompanyTypeId { get; set; }
        /// <summary>
        /// 职位
        /// </summary>
        /// <value></value>
        public string Role { get; set; }
        /// <summary>
        /// 职位（英文） 
        /// </summary>
        /// <value></value>
        public string RoleEn { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        /// <value></value>
        public int? CountryId { get; set; }
        /// <summary>
        /// 省份
        /// </summary>
        /// <value></value>
        public int? ProvinceId { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        /// <value></value>
        public int? CityId { get; set; }

        /// <summary>
        /// 薪资类型（货币单位）
        /// </summary>
        /// <value></value>
        public int? SalaryType { get; set; }

        /// <summary>
        /// 薪资
        /// </summary>
        /// <value></value>
        public int? Salary { get; set; }
        /// <summary>
        /// 工作职责
        /// </summary>
        /// <value></value>
        public string Responsibility { get; set; }
        /// <summary>
        /// 工作职责（英文）
        /// </summary>
        /// <value></value>
        public string ResponsibilityEn { get; set; }
        /// <summary>
        /// 汇报对象（老板）
        /// </summary>
        /// <value></value>
        public string ReportObject { get; set; }
        /// <summary>
        /// 汇报对象（老板）（英文）
        /// </summary>
        /// <value></value>
        public string ReportObjectEn { get; set; }
        /// <summary>
        /// 下属人数
        /// </summary>
        /// <value></value>
        public int? Subordinate { get; set; }
        /// <summary>
        /// 工作业绩
        /// </summary>
        /// <value></value>
        public string Achievement { get; set; }
        /// <summary>
        /// 工作业绩（英文）
        /// </summary>
        /// <value></value>
        public string AchievementEn { get; set; }

    }
}
