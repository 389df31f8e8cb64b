using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts.Seeking
{
    /// <summary>
    /// 简历的语种。
    /// </summary>
    [DataContract]
    public enum ResumeLanguage : byte
    {
        /// <summary>
        /// 未知的。
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// 英语。
        /// </summary>
        [EnumMember]
        English,

        /// <summary>
        /// 简体中文。
        /// </summary>
        [EnumMember]
        SimplifiedChinese,
    }
}
