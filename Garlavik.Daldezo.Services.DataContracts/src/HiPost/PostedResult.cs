/*
 * Base outcome for posting calls, extended by GeneralPostedResponse. Result and FailedReason are
 * required, so a message missing either fails to deserialize, while a missing ErrorCode stays 0.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.HiPost
{
    /// <summary>
    /// 发布结果,最典型的返回结果包括发布是否成功以及发生的错误消息
    /// </summary>
    [DataContract]
    [Serializable]
    public class PostedResult:IExtensibleDataObject
    {
        /// <summary>
        /// 发送是否成功
        /// </summary>
        [DataMember(IsRequired=true)]
        public bool Result { get; set; }

        /// <summary>
        /// 发送失败代码
        /// </summary>
        [DataMember]
        public int ErrorCode { get; set; }
        /// <summary>
        /// 发送失败原因
        /// </summary>
        [DataMember(IsRequired=true)]
        public string FailedReason { get; set; }
        /// <summary>
        /// 发送异常信息
        /// </summary>
        [DataMember]
        public string ExceptionMessage { get; set; }
        /// <summary>
        /// Has no [DataMember]. The serializer fills it with members this contract does not know
        /// and writes them back when the object is serialized again.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

    }
}
