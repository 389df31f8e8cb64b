using System;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    /// <summary>
    /// 消息体内容的类型
    /// </summary>
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    [Obsolete("使用BodyStyle替代")]
    enum MessageBodyContentType : byte {
        /// <summary>
        /// 文本
        /// </summary>
        [EnumMember]
        Text = 0,
        /// <summary>
        /// 模板
        /// </summary>
        [EnumMember]
        Template
    }
}
