using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// A saved job search with alert settings. The range fields are strings holding encoded ranges.
    /// IsBook and IsAlterToDate are int flags, not bools.
    /// </summary>
    public class PrivateSearch
    {

        #region 属性
        /// <summary>
        /// 自增id
        /// </summary>
        /// <value></value>
        public int Id { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        /// <value></value>
        public int UserId { get; set; }
        /// <summary>
        /// 查询名称
        /// </summary>
        /// <value></value>
        public string SearchName { get; set; }
        /// <summary>
        /// 发布时间范围
        /// </summary>
        /// <value></value>
        public string IssueTime { get; set; }
        /// <summary>
        /// 工作年限范围
        /// </summary>
        /// <value></value>
        public string ExperienceYear { get; set; }
        /// <summary>
        /// 职位行业
        /// </summary>
        /// <value></value>
        public string JobIndustry { get; set; }
        /// <summary>
        /// 地点
        /// </summary>
        /// <value></value>
        public string JobLocation { get; set; }
        /// <summary>
        /// 职位名称
        /// </summary>
        /// <value></value>
        public string JobTitle { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        /// <value></value>
        public string CompanyName { get; set; }
        /// <summary>
        /// 职位月薪范围
        /// </summary>
        /// <value></value>
        public string MonthlyPay { get; set; }
        /// <summary>
        /// 学历
        /// </summary>
        /// <value></value>
        public string Degree { get; set; }
        /// <summary>
        /// 公司规模
        /// </summary>
        /// <value></value>
        public string CompanySize { get; set; }
        /// <summary>
        /// 职位类别
        /// </summary>
        /// <value></value>
        public string JobType { get; set; }
        /// <summary>
        /// 公司类别
        /// </summary>
        /// <value></value>
        public string CompanyType { get; set; }
        /// <summary>
        /// 不包含的关键字
        /// </summary>
        /// <value></value>
        public string WithoutTheWords { get; set; }
        /// <summary>
        /// 任意关键字
        /// </summary>
        /// <value></value>
        public string LeastOneWord { get; set; }
        /// <summary>
        /// 精确查询关键字
        /// </summary>
        /// <value></value>
        public string ExactPhrase { get; set; }
        /// <summary>
        /// 全部关键字
        /// </summary>
        /// <value></value>
        public string AllTheWords { get; set; }

        /// <summary>
        /// 职位来源
        /// </summary>
        /// <value></value>
        public string JobSource { get; set; }
        /// <summary>
        /// 预定期限
        /// </summary>
        /// <value></value>
        public int BookPeriod { get; set; }
        /// <summary>
        /// 是否预定
        /// </summary>
        /// <value></value>
        public int IsBook { get; set; }
        /// <summary>
        /// 有效期
        /// </summary>
        /// <value></value>
        public int ValidTime { get; set; }
        /// <summary>
        /// 已发送数量
        /// </summary>
        /// <value></value>
        public int SendCount { get; set; }
        /// <summary>
        /// 预定到期日期
        /// </summary>
        /// <value></value>
        public DateTime? BookEndDate { get; set; }
        /// <summary>
        /// 最后发送日期
        /// </summary>
        /// <value></value>
        public DateTime? LastSendDate { get; set; }
        /// <summary>
        /// 是否设置为更新到当前时间
        /// </summary>
        /// <value></value>
        public int IsAlterToDate { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        /// <value></value>
        public DateTime UpdateDate { get; set; }

        #endregion

    }
}
