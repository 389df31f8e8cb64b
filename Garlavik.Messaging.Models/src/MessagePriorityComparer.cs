using System.Collections;
using System.Collections.Generic;


namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 返回发送优先级倒序的比较器
    /// </summary>
    public class MessagePriorityComparer : IComparer<MessagePriority> {
        /// <summary>
        /// Single shared instance. The constructor is private, so Default is the only way to get
        /// one.
        /// </summary>
        private static MessagePriorityComparer _DefaultCompare = new MessagePriorityComparer();
        private MessagePriorityComparer(){}
        public static MessagePriorityComparer Default { get { return _DefaultCompare; } }
        /// <summary>
        /// The difference is taken in reverse, so the more urgent priority sorts first. Low(1) counts
        /// below Normal(0), so the order is High, Normal, Low.
        /// </summary>
        public int Compare(MessagePriority x, MessagePriority y) {
            return (y == MessagePriority.Low ? -1 : (byte)y) - (x == MessagePriority.Low ? -1 : (byte)x);
        }
    }
}
