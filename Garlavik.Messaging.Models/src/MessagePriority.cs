using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 消息优先级


    /// </summary>

    [DataContract(Namespace = StringHelper.DataContractNamespace)]
    public enum MessagePriority : byte
    {
        /// <summary>
        /// 正常消息，符合一般的时效性


        /// </summary>

        [EnumMember]
        Normal = 0,
        /// <summary>
        /// 低优先级，时效性一般要求不高


        /// </summary>
        [EnumMember]
        Low = 1,
        /// <summary>
        /// 高优先级，时效性一般要求较高


        /// </summary>

        [EnumMember]
        High =2
    }
}
