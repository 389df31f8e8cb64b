using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 表示简历纯文本的数据对象。
    /// </summary>
    [DataContract, Serializable]
    public sealed class ResumeText : IExtensibleDataObject
    {
        /// <summary>
        /// 获取或设置简历的语种。
        /// </summary>
        /// <value>简历语种。默认值为 <see cref="ResumeLanguage.Unknown"/>。</value>
        [DataMember]
        public ResumeLanguage Language { get; set; }

        /// <summary>
        /// 获取或设置简历所属的源。
        /// </summary>
        /// <value>简历源。</value>
        [DataMember]
        public string Source { get; set; }

        /// <summary>
        /// 获取或设置简历的纯文本。
        /// </summary>
        /// <value>简历文本。</value>
        [Required]
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// 获取或设置一个数据结构，通过它可以往序列化后的数据载体内存储额外的信息。
        /// </summary>
        /// <value>一个存储额外信息的数据结构。</value>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
