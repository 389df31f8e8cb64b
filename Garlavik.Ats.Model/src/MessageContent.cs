namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 消息内容
    /// </summary>
    public class MessageContent
    {
        /// <summary>
        /// 短消息标题
        /// </summary>
        public string Title { get; set; }
        
        /// <summary>
        /// 短消息内容
        /// </summary>
        public string Body { get; set; }
    }
}
