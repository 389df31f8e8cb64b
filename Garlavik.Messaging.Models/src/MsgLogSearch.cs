using System;

namespace Garlavik.Messaging.Models
{
    /// <summary>
    /// 消息日志查询参数实体
    /// </summary>
    public class MsgLogSearch
    {
        /// <summary>
        /// 企业简称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 消息类型
        /// </summary>
        public MessageType? MsgType { get; set; }

        /// <summary>
        /// 发送状态
        /// </summary>
        public bool? State { get; set; }

        /// <summary>
        /// 接收账户
        /// </summary>
        public string SendTo { get; set; }

        /// <summary>
        /// 接收账户数量
        /// </summary>
        public int? SendToCount { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string MsgContent { get; set; }

        /// <summary>
        /// 创建时间开始时间
        /// </summary>
        public DateTime? SendTimeBegin { get; set; }

        /// <summary>
        /// 创建时间截止时间
        /// </summary>
        public DateTime? SendTimeEnd { get; set; }

        /// <summary>
        /// 最后一条状态更新晓时间开始时间
        /// </summary>
        public DateTime? SentTimeBegin { get; set; }

        /// <summary>
        /// 最后一条状态更新晓时间截止时间
        /// </summary>
        public DateTime? SentTimeEnd { get; set; }
    }
}
