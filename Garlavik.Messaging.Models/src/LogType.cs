using System;

namespace Garlavik.Messaging.Models
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// The value is 0 when passed to GetMsgLogFileList.
        /// </summary>
        Sent,

        /// <summary>
        /// 异常账户
        /// </summary>
        Exception
    }
}
