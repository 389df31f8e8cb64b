using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 消息体的样式
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public enum BodyStyle : byte {
        /// <summary>
        /// 纯文本
        /// </summary>
        [EnumMember]
        PlainText = 0,

        /// <summary>
        /// Html
        /// </summary>
        [EnumMember]
        Html = 1

    }
}
