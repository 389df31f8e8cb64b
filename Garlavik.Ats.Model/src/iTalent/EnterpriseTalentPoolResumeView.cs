namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 企业人才视图模型
    /// </summary>
    public sealed class EnterpriseTalentPoolResumeView
    {
        /// <summary>
        /// 简历ID
        /// </summary>
        public string ResumeId { get; set; }

        /// <summary>
        /// 候选人姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        public string Age { get; set; }

        /// <summary>
        /// 学历
        /// </summary>
        public string Degree { get; set; }

        /// <summary>
        /// 学校
        /// </summary>
        public string University { get; set; }

        /// <summary>
        /// 工作经验
        /// </summary>
        public string WorkExperience { get; set; }

        /// <summary>
        /// 当前职位
        /// </summary>
        public string CurrentTitle { get; set; }

        /// <summary>
        /// 最近公司
        /// </summary>
        public string RecentEmployer { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdatedDate { get; set; }

        /// <summary>
        /// 所在地
        /// </summary>
        public string CurrentLocation { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 全文
        /// </summary>
        public string FullText { get; set; }

        /// <summary>
        /// 入库渠道
        /// </summary>
        public string Channel { get; set; }

        /// <summary>
        /// 简历标签
        /// </summary>
        public string ResumeTags { get; set; }

        /// <summary>
        /// 当前简历是否能解析
        /// </summary>
        public bool IsCanView { get; set; }

        /// <summary>
        /// 期望薪资结构
        /// </summary>
        public string ExpectedSalary { get; set; }
    }
}
