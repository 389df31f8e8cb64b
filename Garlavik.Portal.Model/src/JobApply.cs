using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// One application of a resume to a job. JobInfoId and ResumeId are strings and match Job.Id
    /// rather than Job.JobId.
    /// </summary>
    public class JobApply
    {
        /// <summary>
        /// 自增ID
        /// </summary>
        /// <value></value>
        public int Id { get; set; }
        /// <summary>
        /// 发送人ID
        /// </summary>
        /// <value></value>
        public int UserId { get; set; }
        /// <summary>
        /// 职位ID
        /// </summary>
        /// <value></value>
        public string JobInfoId { get; set; }
        /// <summary>
        /// 申请时间
        /// </summary>
        /// <value></value>
        public DateTime SendToDate { get; set; }
        /// <summary>
        /// 被申请的简历ID
        /// </summary>
        /// <value></value>
        public string ResumeId { get; set; }
        /// <summary>
        /// 发送是否成功
        /// </summary>
        /// <value></value>
        public int IsSendSucced { get; set; }
    }
}
