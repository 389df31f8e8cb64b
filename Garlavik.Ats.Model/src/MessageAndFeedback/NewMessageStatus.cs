namespace Garlavik.Ats.Model.MessageAndFeedback
{
    /// <summary>
    /// 内部消息状态视图模型
    /// </summary>
    public sealed class NewMessageStatus
    {
        /// <summary>
        /// 消息类型名称
        /// </summary>
        public string MessageTypeName { get; set; }

        /// <summary>
        /// 消息类型
        /// </summary>
        public string MessageType { get; set; }
        
        /// <summary>
        /// 新消息数量
        /// </summary>
        public int NewMessageCount { get; set; }
    }
}
