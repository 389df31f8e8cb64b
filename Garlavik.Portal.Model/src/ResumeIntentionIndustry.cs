namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Link row; one row per chosen industry for the resume given by ResumeId.
    /// </summary>
    public class ResumeIntentionIndustry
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
        /// 行业ID
        /// </summary>
        /// <value></value>
        public int IndustryId { get; set; }   
    }
}
