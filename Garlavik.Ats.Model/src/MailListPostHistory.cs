using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 邮件列表邮件投递记录
    /// </summary>
    public sealed class MailListPostHistory
    {
        /// <summary>
        /// Identifier of one posting record; a single list can have many records, one per delivery
        /// task.
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// 用户企业Id
        /// </summary>
        public Int32 EmployerId { get; set; }

        /// <summary>
        /// 邮件列表Id
        /// </summary>
        public Int32 ListId { get; set; }

        /// <summary>
        /// 邮件投递时间
        /// </summary>
        public DateTime PostedDate { get; set; }

        /// <summary>
        /// 邮件投递任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 邮件投递数
        /// </summary>
        public Int32 SentCount { get; set; }
    }
}
