namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 外语信息
    /// </summary>
    public sealed class ResumeLanguageView
    {
        /// <summary>
        /// 语言
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 阅读等级
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// 口语等级
        /// </summary>
        public string OralLevel { get; set; }
    }
}
