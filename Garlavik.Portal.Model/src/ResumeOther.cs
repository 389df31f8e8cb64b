namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Self-evaluation and intention block. The string arrays are walked as collections by the
    /// language copy, so their En arrays are not filled by it.
    /// </summary>
    public class ResumeOther
    {
        /// <summary>
        /// 简历ID
        /// </summary>
        /// <value></value>
        public int ResumeId { get; set; }
        /// <summary>
        /// 求职类型ID
        /// </summary>
        /// <value></value>
        public int? IntendJobTypeId { get; set; }
        /// <summary>
        /// 报价ID
        /// </summary>
        /// <value></value>
        public int? IntendCurrenyTypeId { get; set; }

        /// <summary>
        /// 期望薪资
        /// </summary>
        /// <value></value>
        public int? IntendSalary { get; set; }
        /// <summary>
        /// 可到职ID
        /// </summary>
        /// <value></value>
        public int? StartWorkId { get; set; }
        /// <summary>
        /// 主要工作经验简介
        /// </summary>
        /// <value></value>
        public string SelfEvaluation { get; set; }
        /// <summary>
        /// 主要工作经验简介（英文）
        /// </summary>
        /// <value></value>
        public string SelfEvaluationEn { get; set; }
        /// <summary>
        /// 英语能力
        /// </summary>
        /// <value></value>
        public int? LanguageGradeId { get; set; }
        /// <summary>
        /// 期望细节
        /// </summary>
        /// <value></value>
        public string ExperienceDetail { get; set; }
        /// <summary>
        /// 期望细节（英文）
        /// </summary>
        /// <value></value>
        public string ExperienceDetailEn { get; set; }
        /// <summary>
        /// 雇主列表
        /// </summary>
        /// <value></value>
        public string[] EmployerList { get; set; }
        /// <summary>
        /// 雇主列表(英文)
        /// </summary>
        /// <value></value>
        public string[] EmployerListEn { get; set; }
        /// <summary>
        /// 职位列表
        /// </summary>
        public string[] TitleList { get; set; }
        /// <summary>
        /// 职位列表 En
        /// </summary>
        public string[] TitleListEn { get; set; }
    }
}
