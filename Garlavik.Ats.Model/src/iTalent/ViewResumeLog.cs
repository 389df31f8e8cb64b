using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 查阅简历日志
    /// </summary>
    public sealed class ViewResumeLog
    {
        /// <summary>
        /// 查阅简历的UserId
        /// </summary>
        public int ViewUserId { get; set; }

        /// <summary>
        /// 简历Id
        /// </summary>
        public int ResumeId { get; set; }

        /// <summary>
        /// 最后查阅时间
        /// </summary>
        public DateTime LastViewDate { get; set; }
        /// <summary>
        /// Has no documentation; it sits beside the viewer and résumé ids, which appear to identify
        /// a view entry.
        /// </summary>
        public int EmployerId { get; set; }
    }
}
