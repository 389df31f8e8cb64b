using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 消息的类型
    /// </summary>
    [DataContract(Namespace = StringHelper.DataContractNamespace)]
     public enum MessageType : byte
    {
        /// <summary>
        /// 电子邮件


        /// </summary>


        [EnumMember]
        Email = 0,

        /// <summary>
        /// 短信


        /// </summary>

        [EnumMember]
        Sms = 1,


        /// <summary>
        /// EDM
        /// </summary>
        [EnumMember]
        EDM = 9
    }
}
