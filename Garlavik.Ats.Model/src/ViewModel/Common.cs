/*
 * Holds two status enums: a byte-sized flags set for posting state, and a data-contract enum for
 * how a resume appears in search.
 */
using System;
using System.Runtime.Serialization;
using Garlavik.Ats.Model.Permissions;

namespace Garlavik.Ats.Model.ViewModel
{
    /// <summary>
    /// hire
    /// </summary>
    [Flags]
    public enum HiPostStatus : byte
    {
        None = 0x0,
        PostedInSeveralDays = 0x1,
        Posting = 0x2,
        /// <summary>
        /// Equals PostedInSeveralDays | Posting, so a flag test for either of those also matches
        /// JustPosted.
        /// </summary>
        JustPosted = 0x3
    }
}

namespace Garlavik.Ats.Model
{
    [DataContract]
    public enum ResumeSearchStatus
    {
        /// <summary>
        /// 默认
        /// </summary>
        [EnumMember]
        Default = 0x0,
        /// <summary>
        /// 隐藏联系方式
        /// </summary>
        [EnumMember]
        HideContact = 0x1,
        /// <summary>
        /// 已删除
        /// </summary>
        Deleted = 0x2
    }
}
