/*
 * Records one refresh attempt of a job on a site: whether it succeeded, why it failed, the job's
 * id on that site, and who ran it and when.
 */
using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位刷新历史记录
    /// </summary>
    public sealed class JobPostRefreshingHistory
    {
        public Int32 Id { get; set; }

        public Int32 JobId { get; set; }

        public String Site { get; set; }
        /// <summary>
        /// 成功或者失败
        /// </summary>
        public Boolean Result { get; set; }

        public String FailedReason { get; set; }

        public String TargetJobId { get; set; }

        public String CreatedUserName { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
