namespace Garlavik.Portal.Model
{
    /// <summary>
    /// One language of a resume, with its level and oral level (t_resume_language).
    /// </summary>
    public class ResumeLanguage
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
        /// 语言ID
        /// </summary>
        /// <value></value>
        public int LanguageId { get; set; }
        /// <summary>
        /// 语言等级ID
        /// </summary>
        /// <value></value>
        public int LevelId { get; set; }
        /// <summary>
        /// 口语等级ID
        /// </summary>
        /// <value></value>
        public int OralLevelId { get; set; }
    }
}
