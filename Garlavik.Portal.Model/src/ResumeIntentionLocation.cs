namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Link row; one row per chosen area for the resume given by ResumeId.
    /// </summary>
    public class ResumeIntentionLocation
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
        /// 地区ID
        /// </summary>
        /// <value></value>
        public int AreaId { get; set; }

    }
}
