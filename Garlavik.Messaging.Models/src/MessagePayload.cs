/*
 * Wraps a message for sending with a generated id, an optional channel, the last send time and a
 * retry count. The message and id are fixed at construction. RetryTimes starts at 0 and
 * LastestSendTime at null until callers update them.
 */
using System;
using System.Runtime.Serialization;


namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 消息的负载对象
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class MessagePayload : IExtensibleDataObject {
        public MessagePayload(Message message) {

            if(message == null)
                throw new ArgumentNullException("message");

            // Local time to the millisecond in fixed width, then a dash and a 32-digit hex GUID;
            // ids made in the same time zone sort as text by creation time, and the GUID keeps ids
            // from the same millisecond apart.
            Id = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N");
            Message = message;
        }

        public MessagePayload(Message message, MessageChannel channel) : this(message) {
            // The channel is not checked and may be null.
            Channel = channel;
        }

        /// <summary>
        /// 发送ID
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Id{ get; private set; }

        /// <summary>
        /// 最后发送时间
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime?  LastestSendTime{ get; set; }


        /// <summary>
        /// 失败重发次数
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte RetryTimes{ get; set; }

        [DataMember(IsRequired = true)]
        public Message Message{ get; private set; }

        [DataMember]
        public MessageChannel Channel{ get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }
}
