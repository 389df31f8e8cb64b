namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Link row; one row per chosen role for the resume given by ResumeId.
    /// </summary>
    public class ResumeIntentionRole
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
        /// 职位ID
        /// </summary>
        /// <value></value>
        public int RoleId { get; set; }

    }
}
