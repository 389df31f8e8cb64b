using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts
{
    /// <summary>
    /// 表示婚姻状态的枚举。
    /// </summary>
    [DataContract]
    public enum MaritalStatus : byte
    {
        /// <summary>
        /// 不公开。
        /// </summary>
        [EnumMember]
        Private,

        /// <summary>
        /// 未婚。
        /// </summary>
        [EnumMember]
        Unmarried,

        /// <summary>
        /// 已婚。
        /// </summary>
        [EnumMember]
        Married,
    }
}
