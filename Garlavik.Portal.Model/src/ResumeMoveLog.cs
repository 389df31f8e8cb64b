namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Per-section text logs of moving a resume's data, one string for each resume section.
    /// </summary>
    public class ResumeMoveLog
    {

        /// <summary>
        /// 简历ID
        /// </summary>
        /// <value></value>
        public int ResumeId { get; set; }

        /// <summary>
        /// 基本资料移动日志
        /// </summary>
        /// <value></value>
        public string BasicInfo { get; set; }
        /// <summary>
        /// 教育经历移动日志
        /// </summary>
        /// <value></value>
        public string Education { get; set; }
        /// <summary>
        /// 工作经历移动日志
        /// </summary>
        /// <value></value>
        public string Experience { get; set; }
        /// <summary>
        /// 求职意向移动日志
        /// </summary>
        /// <value></value>
        public string Intention { get; set; }
        /// <summary>
        /// 语言能力与SKILL证书移动
        /// </summary>
        /// <value></value>
        public string Language { get; set; }
        /// <summary>
        /// 附加信息移动日志
        /// </summary>
        /// <value></value>
        public string AddittionalInfo { get; set; }
    }
}
