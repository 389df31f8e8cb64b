using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts
{
    /// <summary>
    /// 表示性别的枚举。
    /// </summary>
    [DataContract]
    public enum Gender
    {
        /// <summary>
        /// 不公开。
        /// </summary>
        [EnumMember]
        Private,

        /// <summary>
        /// 男性。
        /// </summary>
        [EnumMember]
        Male,

        /// <summary>
        /// 女性。
        /// </summary>
        [EnumMember]
        Female,
    }
}
