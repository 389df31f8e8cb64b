using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 代表元数据载体单位的证书数据对象。
    /// </summary>
    [DataContract]
    public sealed class RawCertification : IExtensibleDataObject
    {
        /// <summary>
        /// 获取或设置证书的名称。
        /// </summary>
        /// <value>证书的名称。</value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 获取或设置获证时间。
        /// </summary>
        /// <value>获证的时间。</value>
        [DataMember]
        public DateTime ReceivingDate { get; set; }

        /// <summary>
        /// 获取或设置证书上的评分。
        /// </summary>
        /// <value>证书上的评分。值为 0 表示没有设定评分。默认值为 0</value>
        [DataMember]
        public int Score { get; set; }

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
