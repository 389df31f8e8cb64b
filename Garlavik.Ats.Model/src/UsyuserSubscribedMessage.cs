using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 用户订阅的短信
    /// </summary>
    public sealed class UsyuserSubscribedMessage
    {
        /// <summary>
        /// 用户 id
        /// </summary>
        public Int32 UserId { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        public String MessageType { get; set; }
        /// <summary>
        /// 雇主
        /// </summary>
        public Int32 EmployerId { get; set; }
    }
}
