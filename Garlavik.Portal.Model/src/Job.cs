using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Flat job record. Id is the source's own key as a string, while JobId is the integer key.
    /// Salary text is kept as strings, not numbers, so no arithmetic is done on them here.
    /// </summary>
    public class Job
    {
        #region 职位实体属性

        /// <summary>
        /// 职位ID
        /// </summary>
        /// <value></value>
        public int JobId { get; set; }
        /// <summary>
        /// 职位来源内码
        /// </summary>
        /// <value></value>
        public string Id { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        /// <value></value>
        public string Email { get; set; }
        /// <summary>
        /// 职位名称
        /// </summary>
        /// <value></value>
        public string Title { get; set; }
        /// <summary>
        /// 职位URL地址
        /// </summary>
        /// <value></value>
        public string Url { get; set; }
        /// <summary>
        /// 职位描述
        /// </summary>
        /// <value></value>
        public string Detail { get; set; }
        /// <summary>
        /// 职位发布时间
        /// </summary>
        /// <value></value>
        public DateTime? Pubdate { get; set; }
        /// <summary>
        /// 职位发布地点
        /// </summary>
        /// <value></value>
        public string Location { get; set; }
        /// <summary>
        /// 工资金额
        /// </summary>
        /// <value></value>
        public string Amount { get; set; }
        /// <summary>
        /// 工作经验
        /// </summary>
        /// <value></value>
        public string Experience { get; set; }
        /// <summary>
        /// 要求掌握的语言
        /// </summary>
        /// <value></value>
        public string Language { get; set; }
        /// <summary>
        /// 学历
        /// </summary>
        /// <value></value>
        public string Degree { get; set; }
        /// <summary>
        /// 职位类型
        /// </summary>
        /// <value></value>
        public string Type { get; set; }
        /// <summary>
        /// 专业
        /// </summary>
        /// <value></value>
        public string Major { get; set; }
        /// <summary>
        /// 薪资
        /// </summary>
        /// <value></value>
        public string Salary { get; set; }
        /// <summary>
        /// 年龄
        /// </summary>
        /// <value></value>
        public string Age { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        /// <value></value>
        public string Company { get; set; }
        /// <summary>
        /// 公司行业属性
        /// </summary>
        /// <value></value>
        public string Industry { get; set; }

        /// <summary>
        /// 公司文档来源 现在将公司文档和职务文档区分开了，一个职位有多个公司
        /// 字段在job表里面，.因为在脚本里面没有修改.做了一个临时的修改
        /// 地方,公司的行业没有在这里面
        /// </summary>
        public string Type_c { get; set; }
        /// <summary>
        /// The fields ending in _c carry company details held on the job record itself; the
        /// company's industry is not among them and stays in Industry.
        /// </summary>
        public string Size_c { get; set; }
        public string Website_c { get; set; }
        public string Address_c { get; set; }
        public string Postalcode_c { get; set; }
        public string Email_c { get; set; }
        public string Phone_c { get; set; }
        public string Contact_c { get; set; }
        public string Fax_c { get; set; }
        public string Introduction_c { get; set; }
        /// <summary>
        /// Source has no company suffix and is not paired with Type_c.
        /// </summary>
        public string Source { get; set; }
        #endregion
    }
}
